/*
 * A placed facility. AppData.Load sets model_ from modelId_ and the spec getters forward to it, so
 * every building of a type reports the same values.
 */
namespace game.farm
{
	using data;

	// 牧場に置かれた施設
	public class Building
	{
		public int modelId_;
		public int frame_;
		public int attractive_;
		// 入口から辿りつけるか
		public bool link_ = true;
		// 厩舎毎の馬 (-1:空き)
		public int[] horses_ = new int[0];
		public ChipModel model_;

		public int GetBonusSpec(int index)
		{
			return model_.GetBonusSpec(index);
		}

		public int GetSpec(int index)
		{
			return model_.GetSpec(index);
		}
	}
}
