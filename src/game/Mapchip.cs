/*
 * A farm map cell holding the building placed on it.
 */
namespace game
{
	using game.farm;

	// 牧場の一マス
	public class Mapchip
	{
		public Building building_;

		public Building GetBuilding()
		{
			return building_;
		}
	}
}
