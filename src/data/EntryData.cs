/*
 * Race record holding a name and its race months.
 */
namespace data
{
	// レースのデータ
	public class EntryData
	{
		public static readonly string[] GRADENAMES = { "G1", "G2", "G3", "OP", "条件" };

		public string name_;
		public int[] raceMonth_;
	}
}
