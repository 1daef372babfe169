/*
 * Sets up the SubForm screen: the constants for each type, the state fields, and a constructor
 * that fills that state from string arguments according to type. Every argument is also parsed as
 * a number, so each branch takes numbers from nums and text from args. The Open methods build the
 * lists that drawing reads later, and Step advances the per-frame counters.
 */
namespace form
{
	using System;
	using System.Collections.Generic;
	using bririlin.unity.ui;
	using data;
	using game;
	using main;
	using Building = game.farm.Building;

	// SubForm の定数・状態・開き方
	public partial class SubForm : MyFormBase
	{
		public const int TYPE_SORT_MENU = 45, TYPE_FACILITY_SELECT = 49;

		// 設定の項目
		public const int CONFIG_QUALITY = 0, CONFIG_FRAMESKIP = 1, CONFIG_SPEED = 2, CONFIG_BGM = 3, CONFIG_SE = 4, CONFIG_ORIENTATION = 5;
		public static readonly string[] CONFIG_NAMES = { "画質", "ｺﾏ飛ばし", "速度", "BGM音量", "SE音量", "画面方向" };
		public static readonly string[][] CONFIG_VALUE_NAMES = { new[] { "画質優先", "速度優先" }, new[] { "有効", "無効" }, new[] { "高速", "普通", "低速" }, new string[0], new string[0], new[] { "自動", "固定" } };
		// システムセーブの位置
		public static readonly int[] CONFIG_VALUES = { 3, 4, 5, 6, 7, 8 };
		public static readonly bool[] CONFIG_VALUE_REVERSE = { false, true, false, false, false, false };

		// クリアポイント: 頁毎の終わり (最後は合計), 二行の項目, セーブの位置, 一つ当たりの点
		public static readonly int[] POINT_PAGE = { 4, 8 };
		/// <summary>
		/// With POINT_PAGE {4, 8}, page 0 covers entries 0 to 3 and page 1 covers entries 4 to 7.
		/// Entries 3 and 7 are the totals, which is why their names are empty and their rates are
		/// zero.
		/// </summary>
		public static readonly int[] POINT_LINES = { 1, 1, 2, 0, 1, 1, 2, 0 };
		public static readonly string[] POINT_NAMES = { "G1勝利 <0>回", "重賞勝利 <0>回", "育てた競走馬 <0>頭", "", "建てた施設 <0>件", "見学者 <0>人", "覚えた技能 <0>個", "" };
		public static readonly int[] POINT_RATES = { 1000, 300, 100, 0, 50, 1, 200, 0 };
		public const int SAVE_POINTS = 50;

		public int type_;
		int wait_, waitArg_, saveState_, mode_;
		bool untilActiveHide_;
		int loopCounter_, frame_, frame2_, page_, pagesNum_;
		string text_;
		string[] selectButtons_;
		int talkType_, humanCharaIndex_ = -1;
		HorseData horse_;
		TextLayout textLay_;
		int[] eventIds_, eventAnim_;
		string[] eventTexts_;
		Res[] resEvents_;
		int[] list1_, list2_, list5_;
		string[] edItems_;
		int[] edEffectPoints_;
		int buildCategory_, buildFrame_;
		int[][][] buildList_;
		Building building_;
		Mapchip mapchip_;
		Mapchip[] mapchips_;
		int[] tabs_;
		ChipModel chipModel_;
		Human[] humans_;
		bool link_ = true;

		// 種類 type の画面を開く
		public SubForm(App app, int type, params string[] args) : base(app)
		{
			type_ = type;
			// A non-number becomes 0, so nums always has one entry for each argument.
			int[] nums = Array.ConvertAll(args, a => int.TryParse(a, out int n) ? n : 0);
			if (apdat_.menuLists_.TryGetValue(type, out int[] ids))
			{
				menus_ = Array.ConvertAll(ids, id => new int[] { id });
			}
			if (type == 0)
			{
				// 会話: 種類 (0:人 1,2:馬), 番号, 文
				talkType_ = nums[0];
				if (talkType_ == 0)
				{
					humanCharaIndex_ = nums[1];
				}
				else
				{
					// For talk types other than 0, the second number is a position in horseData_,
					// which follows the order of horses_.
					horse_ = (HorseData)apdat_.horseData_.ElementAt(nums[1]);
				}
				textLay_ = new TextLayout(LF("12"), args[2], 170, 4);
			}
			else if (type == 1 || type == 11 || type == 16)
			{
				// メッセージ: 文, ボタン…
				text_ = args[0];
				selectButtons_ = args.Length > 1 ? args[1..] : new[] { "OK" };
			}
			else if (type == 8)
			{
				// イベント: 番号と文の組
				eventIds_ = new int[args.Length / 2];
				eventTexts_ = new string[args.Length / 2];
				for (int i = 0; i < eventIds_.Length; i++)
				{
					eventIds_[i] = nums[i * 2];
					eventTexts_[i] = args[i * 2 + 1];
				}
				LoadEvents();
				eventAnim_ = new int[] { 0, -6, -12 };
			}
			else if (type == 24)
			{
				// 新しい馬 (0) か技能 (1) と番号
				list1_ = nums;
				list5_ = new int[4];
				eventIds_ = new int[] { 2 };
				LoadEvents();
			}
			else if (type == 9 || type == 29)
			{
				select_ = nums.Length > 0 ? nums[0] : 0;
			}
			else if (type == 10)
			{
				page_ = nums[0];
				textLay_ = new TextLayout(LF("12"), apdat_.manualTexts_[page_], 146, 10);
			}
			else if (type == 12)
			{
				// 新聞: 一行18字，6行で一頁
				textLay_ = new TextLayout(LF("8"), args[0], 144, 6);
				// Each page holds 108 visible characters, rounded up: 200 characters give (200 +
				// 107) / 108 = 2 pages, and an empty text gives 0.
				pagesNum_ = (textLay_.Length() + 18 * 6 - 1) / (18 * 6);
				page_ = nums.Length > 1 ? nums[1] : 0;
			}
			else if (type == 14)
			{
				page_ = nums.Length > 0 ? nums[0] : 0;
				OpenClearPoint();
			}
			else if (type == 27)
			{
				buildCategory_ = nums[0];
				OpenBuildMenu();
			}
			else if (type == 28)
			{
				// 施設情報: 施設の型, 頁
				chipModel_ = apdat_.chipModels_[nums[0]];
				page_ = nums.Length > 1 ? nums[1] : 0;
				OpenFacility();
			}
			else if (type == TYPE_FACILITY_SELECT)
			{
				// 今の施設 (-1:なし), 候補…
				chipModel_ = nums[0] == -1 ? null : apdat_.chipModels_[nums[0]];
				list1_ = nums[1..];
				tabs_ = new int[] { 0 };
				humans_ = new Human[0];
			}
			// Type 29 has already passed through the select_ branch above, so it gets both a
			// starting selection and the sale list.
			if (type == 29)
			{
				// 売っているのは研究の済んだ在庫のあるアイテム
				List<int> sale = new List<int>();
				foreach (ItemData item in apdat_.itemData_)
				{
					// The default saleNum_ of -1 passes this check; only an explicit 0 hides an
					// item that is priced and researched.
					if (item.price_ > 0 && item.saleNum_ != 0 && item.researchingTime_ >= item.researchingTimeMax_)
					{
						sale.Add(item.id_);
					}
				}
				list1_ = sale.ToArray();
				list2_ = new int[apdat_.itemData_.Length];
			}
			// メニューから開いた画面は，少し待ってから描く
			int index = formMan_.GetFormIndex(this);
			// The form just below this one on the stack is checked; if it is a menu, Step counts
			// wait_ down from 3 to 0, one per frame.
			if (!IsMenu() && index > 0 && ((MyFormBase)formMan_.GetForm(index - 1)).IsMenu())
			{
				wait_ = 3;
				waitArg_ = 1;
			}
		}

		// イベントの絵 (絵は無いので空)
		void LoadEvents()
		{
			int max = 0;
			foreach (int id in eventIds_)
			{
				max = Math.Max(max, id);
			}
			// The array is sized by the largest id, so ids {2, 5} give six slots with only 2 and 5
			// filled and the rest left null.
			resEvents_ = new Res[max + 1];
			foreach (int id in eventIds_)
			{
				resEvents_[id] = new Res(6, 16, 16, 4);
			}
		}

		// セーブの実績から各頁の項目と点，合計を求める
		void OpenClearPoint()
		{
			edItems_ = new string[POINT_NAMES.Length];
			edEffectPoints_ = new int[POINT_NAMES.Length];
			int k = 0;
			foreach (int end in POINT_PAGE)
			{
				int sum = 0;
				// k carries on across pages: the first pass fills entries 0 to 2 and the total at
				// 3, the second fills 4 to 6 and the total at 7.
				for (; k < end - 1; k++)
				{
					// Entry 5 reads save slot 55; the total positions 3 and 7 never read a slot.
					int count = apdat_.save_.ints[SAVE_POINTS + k];
					edItems_[k] = LT(POINT_NAMES[k], count);
					edEffectPoints_[k] = count * POINT_RATES[k];
					sum += edEffectPoints_[k];
				}
				edItems_[k] = LT("合計 <0>P", AppData.CommaSeparate(sum));
				edEffectPoints_[k++] = sum;
			}
			select_ = page_ > 0 ? POINT_PAGE[page_ - 1] : 0;
		}

		// 分類毎の建てられる施設 { 所有数, 型 } と撤去 (-1)，配置替え (-2)
		void OpenBuildMenu()
		{
			buildList_ = new int[3][][];
			for (int c = 0; c < 3; c++)
			{
				List<int[]> list = new List<int[]>();
				foreach (ChipModel model in apdat_.chipModels_)
				{
					if (model != null && model.category_ == c)
					{
						list.Add(new int[] { model.haveNum_, model.id_ });
					}
				}
				// These two rows are added to every category, so even an empty category has them;
				// null model slots are skipped.
				list.Add(new int[] { -1, 0 });
				list.Add(new int[] { -2, 0 });
				buildList_[c] = list.ToArray();
			}
		}

		// 置かれた最初の建物と，その厩舎の馬 (list1_ は厩舎毎の { 親, 子 }，list2_ は選べる位置)
		void OpenFacility()
		{
			// Only the first building of this type is read. With none, building_ stays null, the
			// model's default frame is used and every stable comes out empty.
			if (apdat_.stockFarm_.modelTable_[chipModel_.id_].Size() > 0)
			{
				building_ = (Building)apdat_.stockFarm_.modelTable_[chipModel_.id_].ElementAt(0);
				link_ = building_.link_;
				buildFrame_ = building_.frame_;
			}
			else
			{
				buildFrame_ = chipModel_.frame_;
			}
			int num = chipModel_.nodes_.Length;
			tabs_ = num > 0 ? new int[] { 0, 1 } : new int[] { 0 };
			humans_ = new Human[num];
			list1_ = new int[num * 2];
			List<int> sels = new List<int>();
			for (int i = 0; i < num; i++)
			{
				list1_[i * 2] = building_ != null && i < building_.horses_.Length ? building_.horses_[i] : -1;
				list1_[i * 2 + 1] = -1;
				sels.Add(i * 2);
				if (list1_[i * 2] != -1)
				{
					humans_[i] = new Human { horse_ = (HorseData)apdat_.horseData_.ElementAt(list1_[i * 2]) };
					HorseData foal = humans_[i].horse_.GetFoal();
					if (foal != null)
					{
						list1_[i * 2 + 1] = foal.id_;
						// list2_ gets every parent slot, even empty ones, and a foal slot only
						// where a foal exists: two stables with a foal in the first give {0, 1,
						// 2}.
						sels.Add(i * 2 + 1);
					}
				}
			}
			list2_ = sels.ToArray();
		}

		public override int GetId()
		{
			return 5;
		}

		public override void Draw(Graphics g)
		{
			_draw(g);
		}

		// フレーム毎のカウンタ (8, 24, 27 の frame_ は _draw が進める)
		public void Step()
		{
			loopCounter_++;
			if (wait_ > 0)
			{
				wait_--;
			}
			if (type_ == 10)
			{
				frame_++;
			}
			// クリアポイントは一項目ずつ出す
			if (type_ == 14 && loopCounter_ % 3 == 0 && select_ < POINT_PAGE[page_])
			{
				// On page 0, select_ climbs from 0 to 4 at counters 3, 6, 9 and 12.
				select_++;
			}
			// 出てからセーブして，終わったらボタンを出す
			if (type_ == 11 && wait_ == 0 && saveState_ < 2 && ++saveState_ == 2)
			{
				// This runs on the second frame with wait_ at 0, since wait_ was already
				// decremented above. Once saveState_ is 2, the short-circuit stops any further
				// increment, so the file is written once.
				apdat_.save_.Write("save.json");
			}
		}

		// このソースで描かない種類の画面
		private void _draw2(Graphics g)
		{
		}
	}
}
