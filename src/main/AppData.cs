/*
 * Game data read from one JSON file, plus drawing helpers shared by the screens. Load deserializes
 * the public fields, then builds the JsonIgnore lookups: the horseData_ Vector, chipModels_
 * indexed by model id, and the per-model building lists in stockFarm_. Screen constructors read
 * these lookups, so Load must finish before any screen is opened. The helpers paint windows,
 * boxes, scaled images, numbers as text, horses and facilities into a Graphics.
 */
namespace main
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Text.Json;
	using System.Text.Json.Serialization;
	using bririlin.unity.form;
	using bririlin.unity.ui;
	using data;
	using game;
	using game.farm;
	using SkiaSharp;
	using Vector = java.util.Vector;

	// ゲームのデータと共通の描画
	public class AppData
	{
		public const int COLOR_SELECT_TEXT = 0xFFFFFF;
		public const int COLOR_SELECT_BG = 0x5A78D2;
		public const int COLOR_RULED_LINE = 0x999999;
		// 所持金の位置
		public const int SAVE_MONEY = 2;

		public HorseData[] horses_;
		public ItemData[] itemData_;
		public EntryData[] entryData_;
		public BloodData[] bloodData_;
		public AbilityData[] abilityData_;
		public Character[] characters_;
		public ChipModel[] models_;
		public Building[] buildings_;
		public Dictionary<int, string> menuNames_;
		public Dictionary<int, int[]> menuLists_;
		public string[] manualTexts_;
		public Save save_;
		public Save sysSave_;

		[JsonIgnore] public Vector horseData_ = new Vector();
		[JsonIgnore] public ChipModel[] chipModels_;
		[JsonIgnore] public StockFarm stockFarm_ = new StockFarm();
		[JsonIgnore] public FormManager formMan_;
		// 絵は無いので空の画像
		[JsonIgnore] public Res resCom_ = new Res(71, 16, 16, 4);
		[JsonIgnore] public Res resFarm_ = new Res(43, 16, 16, 4);
		[JsonIgnore] public Res resResident_ = new Res(1, 24, 32, 4);

		// ゲームのデータを読み込む
		public static AppData Load(string path)
		{
			// IncludeFields is needed because the data sits in public fields, which
			// System.Text.Json skips by default; a missing file or malformed JSON throws here.
			AppData apdat = JsonSerializer.Deserialize<AppData>(File.ReadAllText(path), new JsonSerializerOptions { IncludeFields = true });
			foreach (HorseData horse in apdat.horses_)
			{
				if (horse.foalId_ != -1)
				{
					// foalId_ is an index into horses_, so a foal listed later in the array still
					// links.
					horse.foalData_ = apdat.horses_[horse.foalId_];
				}
				// horseData_ keeps the order of horses_, so its positions equal horses_ indices.
				apdat.horseData_.AddElement(horse);
			}
			int modelsNum = 0;
			foreach (ChipModel model in apdat.models_)
			{
				// Model ids 0, 2 and 5 give six slots with 1, 3 and 4 left null; with duplicate
				// ids, the later model takes the slot.
				modelsNum = Math.Max(modelsNum, model.id_ + 1);
			}
			apdat.chipModels_ = new ChipModel[modelsNum];
			apdat.stockFarm_.modelTable_ = new Vector[modelsNum];
			foreach (ChipModel model in apdat.models_)
			{
				apdat.chipModels_[model.id_] = model;
				apdat.stockFarm_.modelTable_[model.id_] = new Vector();
			}
			foreach (Building building in apdat.buildings_)
			{
				// modelId_ must name a loaded model. A gap in the ids leaves the list null and an
				// id past the end is out of range, and both cases throw.
				building.model_ = apdat.chipModels_[building.modelId_];
				apdat.stockFarm_.modelTable_[building.modelId_].AddElement(building);
			}
			return apdat;
		}

		public bool IsTopForm(FormBase form)
		{
			return formMan_.GetTopForm() == form;
		}

		// 研究中のアイテム
		public int[] GetResearchNowList()
		{
			List<int> list = new List<int>();
			foreach (ItemData item in itemData_)
			{
				if (item.IsResearching())
				{
					list.Add(item.id_);
				}
			}
			return list.ToArray();
		}

		// 牧場の中にいる客の数
		public int GetInsideCustomers()
		{
			int num = 0;
			foreach (Character chara in characters_)
			{
				if (chara.inside_)
				{
					num++;
				}
			}
			return num;
		}

		// x0～x1 を num 等分した index 番目の { 左, 右 } (間は margin)
		public int[] GetEvenlyDivisionArea(int x0, int x1, int margin, int index, int num)
		{
			// With x0 0, x1 100, margin 10 and num 3, w is 80 / 3 = 26 and index 1 spans 36 to 62;
			// num 0 divides by zero.
			int w = (x1 - x0 - margin * (num - 1)) / num;
			int left = x0 + (w + margin) * index;
			return new int[] { left, left + w };
		}

		public bool CheckMoney(int money)
		{
			return save_.ints[SAVE_MONEY] >= money;
		}

		// KC 版の時
		public bool isKC()
		{
			return false;
		}

		public static int ClampMin(int value, int min)
		{
			return Math.Max(value, min);
		}

		public static int ClampMax(int value, int max)
		{
			return Math.Min(value, max);
		}

		public static string CommaSeparate(int value)
		{
			// Invariant culture keeps the comma separator on any system locale: 1234567 gives
			// 1,234,567.
			return value.ToString("#,0", CultureInfo.InvariantCulture);
		}

		// ウィンドウ (画面中央)
		public void DrawWindow(Graphics g, int w, int h, int style, string title)
		{
			// The window is centred on (120, 120); the border colour also fills the top 20 pixels
			// as the title bar, with the title centred in white.
			int x = 120 - w / 2, y = 120 - h / 2;
			g.SetColor(0xF5EBD2);
			g.FillRect(x, y, w, h);
			g.SetColor(0x8C5A28);
			g.DrawRect(x, y, w - 1, h - 1);
			g.FillRect(x, y, w, 20);
			g.SetColor(0xFFFFFF);
			g.DrawString(title, 120, y + 4, 2);
		}

		public void DrawBox(Graphics g, int x0, int y0, int x1, int y1)
		{
			g.SetColor(0xFFFFFF);
			g.FillRect(x0, y0, x1 - x0, y1 - y0);
			g.SetColor(0xCEBB99);
			g.DrawRect(x0, y0, x1 - x0 - 1, y1 - y0 - 1);
		}

		// 絵を拡大縮小して描く (1000 で等倍)．g が null の時は範囲だけ返す
		public int[] DrawSeb(Graphics g, int x, int y, Seb seb, SKBitmap img, int frame, int scaleX, int scaleY)
		{
			// Scales are per mille: a 16-wide sprite at scaleX 1500 is drawn 24 wide, with the
			// whole image stretched into the rectangle.
			int[] rect = { x, y, seb.w_ * scaleX / 1000, seb.h_ * scaleY / 1000 };
			if (g != null)
			{
				g.DrawImage(img, new SKRect(0, 0, img.Width, img.Height), SKRect.Create(rect[0], rect[1], rect[2], rect[3]));
			}
			return rect;
		}

		// 幅 w (高さ h, -1 は元のまま) に伸ばして描く
		public void DrawSebScale(Graphics g, int x, int y, Seb seb, int frame, int w, int h)
		{
			// Turns target sizes into per mille: w 32 on a 16-wide sprite gives 2000, and h -1
			// keeps the height at 1000.
			DrawSeb(g, x, y, seb, resFarm_.img, frame, w * 1000 / seb.w_, h == -1 ? 1000 : h * 1000 / seb.h_);
		}

		// 数字の絵は無いので文字で描く
		public void DrawNumImage(Graphics g, int kind, string text, float x, float y, int space, int anchor)
		{
			g.DrawString(text, x, y, anchor);
		}

		public void DrawNumImage(Graphics g, int kind, int num, float x, float y, int space, int anchor)
		{
			DrawNumImage(g, kind, num.ToString(), x, y, space, anchor);
		}

		public void DrawNumImage(Graphics g, int kind, string head, int num, string tail, float x, float y, int anchor)
		{
			DrawNumImage(g, kind, head + num + tail, x, y, 0, anchor);
		}

		public int GetHorseFrame(int part, int loopCount, int motion)
		{
			// Each motion has two frames, switching every 4 counts: motion 1 gives 2 for counts 0
			// to 3 and 3 for counts 4 to 7.
			return motion * 2 + loopCount / 4 % 2;
		}

		public void DrawHorse(Graphics g, int x, int y, HorseData horse, int part, int frame)
		{
			DrawHorse(g, x, y, horse, part, frame, -1);
		}

		public void DrawHorse(Graphics g, int x, int y, HorseData horse, int part, int frame, int rider)
		{
			resFarm_.seb[part].DrawFrame(g, x, y, resFarm_.img, frame, 2);
		}

		public int GetBodyFrame(int dir, int loopCount)
		{
			// Switches every 8 counts: dir 2 gives 4 for counts 0 to 7 and 5 for counts 8 to 15.
			return dir * 2 + loopCount / 8 % 2;
		}

		public void DrawHuman(Graphics g, int x, int y, int dir, int frame, int charaId)
		{
			resFarm_.seb[10].DrawFrame(g, x, y, resFarm_.img, frame, 2);
		}

		public void DrawResident(Graphics g, int x, int y, int dir, int frame, int talk)
		{
			resResident_.seb[0].DrawFrame(g, x, y, resResident_.img, frame, 2);
		}

		public void DrawAbilityIcon(Graphics g, int x, int y, AbilityData ability, bool small)
		{
			resCom_.DrawSeb(g, x, y, 17, ability.icon_);
		}

		public void DrawIcon(Graphics g, int x, int y, int icon)
		{
			resCom_.DrawSeb(g, x, y, 15, icon);
		}

		public Vector DrawChipModel(Graphics g, ChipModel model, int x, int y, bool shadow, int frame, bool full, Character chara, Human human, int loopCount)
		{
			// Wraps the one human in a one-element array and passes no Mapchip.
			return DrawChipModel(g, model, x, y, shadow, frame, full, chara, new Human[] { human }, null, loopCount);
		}

		// 施設と厩舎の馬を描き，描いた厩舎の { 番号, x, y } を返す
		public Vector DrawChipModel(Graphics g, ChipModel model, int x, int y, bool shadow, int frame, bool full, Character chara, Human[] humans, Mapchip mapchip, int loopCount)
		{
			resFarm_.seb[20].DrawFrame(g, x, y, resFarm_.img, frame, -1);
			Vector nodes = new Vector();
			// The loop stops at the shorter of nodes_ and humans. A null humans array draws only
			// the facility, and null entries are skipped.
			for (int i = 0; i < model.nodes_.Length && humans != null && i < humans.Length; i++)
			{
				if (humans[i] != null)
				{
					int[] node = model.GetNode(i, 0);
					// Each horse stands at its node's first point, offset from x and y, with
					// motion 1.
					DrawHorse(g, x + node[0], y + node[1], humans[i].horse_, 0, GetHorseFrame(0, loopCount, 1));
					nodes.AddElement(new int[] { i, x + node[0], y + node[1] });
				}
			}
			return nodes;
		}

		// 一時描画は持たず，そのまま描く
		public Graphics BeginTempRender(Graphics g)
		{
			return g;
		}

		public Graphics EndTempRender(Graphics g, int h)
		{
			return g;
		}
	}
}
