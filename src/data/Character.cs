namespace data
{
	// 人物のデータ
	public class Character
	{
		public int id_;
		public string name_;
		// 会話用の住人絵 (-1:なし)
		public int talk_ = -1;
		// 牧場の中にいる客
		public bool inside_;
	}
}
