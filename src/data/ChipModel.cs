/*
 * Facility type record loaded from the game data. It gives the footprint for each orientation,
 * spec values with a power-up bonus, flag bits and stable positions, and Building forwards its
 * spec queries here.
 */
namespace data
{
	// 施設の型のデータ
	public class ChipModel
	{
		// 性能の名前 (0:魅力)
		public static readonly string[] SPECNAMES = { "魅力", "効果", "収入" };

		public int id_;
		public string name_;
		public string explain_;
		public int category_;
		public int flags_;
		public int price_;
		public int upkeep_;
		public bool new_;
		public int haveNum_;
		public int frame_;
		public int viewOffset_;
		public int width_ = 1;
		public int height_ = 1;
		public int getType_;
		// 強化の段階 (1段階で基本値の1割)
		public int powerUp_;
		public int[] specs_ = new int[3];
		public bool[] specEnables_ = new bool[3];
		// 表に出す性能 { 数値, 金額 } (-1:なし)
		public int[] specTable_ = { -1, -1 };
		public int[][] useEffectList_ = new int[0][];
		// 厩舎の位置 { 親x, 親y, 子x, 子y }
		public int[][] nodes_ = new int[0][];

		public bool Check(int flag)
		{
			return (flags_ & flag) != 0;
		}

		// 向きが奇数の時は縦横が入れ替わる
		public int GetWidthNum(int frame)
		{
			// A 2×1 model is 2 wide at frames 0 and 2, and 1 wide at frames 1 and 3.
			return frame % 2 == 0 ? width_ : height_;
		}

		public int GetHeightNum(int frame)
		{
			return frame % 2 == 0 ? height_ : width_;
		}

		public int GetInitialSpec(int index)
		{
			return specs_[index];
		}

		public int GetBonusSpec(int index)
		{
			// Integer division truncates: a base of 25 at powerUp_ 3 gives 75 / 10 = 7, so GetSpec
			// returns 32.
			return specs_[index] * powerUp_ / 10;
		}

		public int GetSpec(int index)
		{
			return GetInitialSpec(index) + GetBonusSpec(index);
		}

		// 馬や客が利用する施設
		public bool CheckUse()
		{
			return Check(1);
		}

		// 魅力の他に性能を持つ
		public bool CheckEnableSpec()
		{
			return specEnables_[1] || specEnables_[2];
		}

		public int[] GetNode(int index, int side)
		{
			// Side 0 reads the first pair of the row and side 1 the second pair; an index past the
			// end of nodes_ throws.
			return new int[] { nodes_[index][side * 2], nodes_[index][side * 2 + 1] };
		}
	}
}
