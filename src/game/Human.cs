/*
 * Holds one horse; DrawChipModel draws each non-null one at a stable node.
 */
namespace game
{
	using data;

	// 厩舎で馬を世話する人
	public class Human
	{
		public HorseData horse_;
	}
}
