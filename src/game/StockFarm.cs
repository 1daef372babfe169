namespace game
{
	using Vector = java.util.Vector;

	// 牧場
	public class StockFarm
	{
		// 施設の型毎の建物の一覧
		public Vector[] modelTable_;
	}
}
