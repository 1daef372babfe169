/*
 * Shop item record; SubForm's shop list and AppData's research list are both built from its price,
 * sale count and research fields.
 */
namespace data
{
	// アイテムのデータ
	public class ItemData
	{
		public int id_;
		public string name_;
		public string explain_;
		public int category_;
		public int flags_;
		public int icon_;
		public int price_;
		public int stock_;
		public int saleNum_ = -1;
		public bool new_;
		public int researchingTime_;
		public int researchingTimeMax_;
		public int[][] purchaseScript_;

		public bool Check(int flag)
		{
			return (flags_ & flag) != 0;
		}

		public int GetIcon()
		{
			return icon_;
		}

		// 研究中 (始まっていて，終わっていない)
		public bool IsResearching()
		{
			// A researchingTime_ of 0 counts as not started.
			return researchingTime_ > 0 && researchingTime_ < researchingTimeMax_;
		}
	}
}
