/*
 * Bloodline record holding only a name, read from the game data.
 */
namespace data
{
	// 血統のデータ
	public class BloodData
	{
		public string name_;
	}
}
