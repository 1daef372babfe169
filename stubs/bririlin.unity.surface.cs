// フレームワーク bririlin.unity.surface の代替実装（値を記録するだけ）
namespace bririlin.unity.surface
{
	// タッチ領域の設定
	public class TouchOption
	{
		public int type_, flag_, extendValue_;
		public int[] values_, margin_ = new int[4], drag_;

		public static TouchOption Create()
		{
			return new TouchOption();
		}

		public static TouchOption Create(int type)
		{
			return new TouchOption { type_ = type };
		}

		public static TouchOption Create(int[] values)
		{
			return new TouchOption { values_ = values };
		}

		public static TouchOption Drag(int x, int y, int w, int h, int steps, int dir)
		{
			return new TouchOption { drag_ = new[] { x, y, w, h, steps, dir } };
		}

		public TouchOption Margin(int left, int right, int top, int bottom)
		{
			margin_ = new[] { left, right, top, bottom };
			return this;
		}

		public TouchOption Flag(int flag)
		{
			flag_ = flag;
			return this;
		}

		public TouchOption ExtendValues(int value)
		{
			extendValue_ = value;
			return this;
		}
	}
}
