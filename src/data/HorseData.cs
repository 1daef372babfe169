/*
 * Horse record read from the game data. AppData.Load links foalData_ from foalId_, and the getters
 * read status and foal through these fields.
 */
namespace data
{
	// 馬のデータ
	public class HorseData
	{
		// 能力の略称
		public static readonly string[] STATUSNAME_OMIT = { "ｽﾋﾟｰﾄﾞ", "ｽﾀﾐﾅ", "根性", "健康", "気性" };
		// 能力毎の { 種類(1:少ない方が良い), アイコン }
		public static readonly int[][] STATUSPARAMS = { new int[] { 0, 0 }, new int[] { 0, 1 }, new int[] { 0, 2 }, new int[] { 0, 3 }, new int[] { 1, -1 } };
		// 子馬が独り立ちするまでの月数
		public const int GROWTH_MONTHS = 12;

		public int id_;
		public string name_;
		public int state_;
		public bool foal_;
		public int sex_;
		public int age_;
		public int grade_;
		public int growth_;
		public int foalId_ = -1;
		public int[] status_;
		public HorseData foalData_;

		public int GetStatus(int index)
		{
			return status_[index];
		}

		public HorseData GetFoal()
		{
			return foalData_;
		}

		// 種付けできるのは，子馬のいない3歳以上の牝馬
		public bool CheckMating()
		{
			return sex_ == 1 && !foal_ && age_ >= 3 && foalData_ == null;
		}

		public string GetGrowthTimeText()
		{
			// With growth_ 5 this reads 12 - 5 = 7 months; a growth_ above 12 gives a negative
			// count.
			return "独り立ちまであと" + (GROWTH_MONTHS - growth_) + "ヶ月";
		}

		public static int GetStatusIcon(int index)
		{
			// Reads column 1 of STATUSPARAMS, so index 4 returns -1.
			return STATUSPARAMS[index][1];
		}
	}
}
