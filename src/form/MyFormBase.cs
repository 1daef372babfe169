/*
 * Base class of the game's screens. It gives each screen the App, its AppData and GameView, and
 * shared drawing for windows, menus, buttons, selectable rows and scroll bars. The menu and scroll
 * helpers, and DrawWindow when it is paged, both paint and add touch areas to GameView, so hit
 * areas match what was drawn that frame. DrawWindow stores the header height it was given and
 * GetBoxHeaderY reads it, so call GetBoxHeaderY after the DrawWindow for the same box.
 */
namespace form
{
	using bririlin.unity.form;
	using bririlin.unity.ui;
	using main;
	using surface;

	// ゲームの画面の基底
	public abstract class MyFormBase : FormBase
	{
		// DrawWindow が返す箱の位置
		public const int WNDRET_BOX_LEFT = 0, WNDRET_BOX_TOP = 1, WNDRET_BOX_RIGHT = 2, WNDRET_BOX_BOTTOM = 3, WNDRET_BOX_WIDTH = 4;
		// 箱を描く
		public const int WNDFLAG_BOX = 1;

		public App app_;
		public AppData apdat_;
		public GameView view_;
		// メニューの項目 { ID }
		public int[][] menus_;
		public int menuHeight_ = 21;
		public int select_;
		public int scrollValue_;
		int boxHeader_;

		protected MyFormBase(App app) : base(app.formMan_)
		{
			app_ = app;
			apdat_ = app.apdat_;
			view_ = app.view_;
		}

		public bool IsMenu()
		{
			return menus_ != null;
		}

		public bool Jp()
		{
			return true;
		}

		// <0>,<1>… を引数で置き換える (タブ区切りの文字列一つは複数の引数)
		public string LT(string text, params object[] args)
		{
			// A single tab-separated string counts as several arguments: LT("<0>/<1>", "a\tb")
			// gives "a/b".
			if (args.Length == 1 && args[0] is string s && s.Contains('\t'))
			{
				args = s.Split('\t');
			}
			// 空の書式は引数そのもの
			if (text.Length == 0)
			{
				text = "<0>";
			}
			for (int i = 0; i < args.Length; i++)
			{
				// Placeholders are replaced in order, so an argument that contains a later <n> is
				// replaced as well; a null argument throws.
				text = text.Replace("<" + i + ">", args[i].ToString());
			}
			return text;
		}

		// "大きさ,日本語での増減,他の言語での増減"
		public Font LF(string spec)
		{
			string[] s = spec.Split(',');
			int size = int.Parse(s[0]);
			// Jp() returns true here, so the Japanese adjustment applies: "12,2,-1" gives 14,
			// while "12" or "12,," stays at 12.
			int i = Jp() ? 1 : 2;
			if (i < s.Length && s[i].Length > 0)
			{
				size += int.Parse(s[i]);
			}
			return new Font(size);
		}

		public static string YEN(int money)
		{
			return YEN("\\", money);
		}

		public static string YEN(string mark, int money)
		{
			return mark + AppData.CommaSeparate(money);
		}

		// 設定の値
		public int GetTouchValue(int key, int defaultValue)
		{
			return key < apdat_.sysSave_.ints.Length ? apdat_.sysSave_.ints[key] : defaultValue;
		}

		// 設定 key を value にするタッチの値
		public int Tv(int key, int value)
		{
			// The key goes in the high 16 bits and the masked value in the low 16: Tv(3, 1) is
			// 0x30001 and Tv(3, -1) is 0x3FFFF.
			return (key << 16) | (value & 0xFFFF);
		}

		public int[] DrawWindow(Graphics g, int w, int h, string title, int side, int header, int footer, int flags)
		{
			return DrawWindow(g, w, h, title, side, header, footer, flags, 0, 0);
		}

		// 題名の下に高さ h の中身 (上から header, 箱, footer)
		public int[] DrawWindow(Graphics g, int w, int h, string title, int side, int header, int footer, int flags, int page, int pagesNum)
		{
			// The window is drawn 20 taller to fit its title bar. For h 100 its top is 120 - 60 =
			// 60, and the content top here is 130 - 50 = 80, just under the bar.
			apdat_.DrawWindow(g, w, h + 20, 0, title);
			int x = 120 - w / 2, y = 130 - h / 2;
			// With w 200, side 8, header 20, footer 16 and h 100, the box is {28, 100, 212, 156,
			// 184} in WNDRET_ order.
			int[] box = { x + side, y + header, x + w - side, y + h - side - footer, w - side * 2 };
			boxHeader_ = header;
			if ((flags & WNDFLAG_BOX) != 0)
			{
				apdat_.DrawBox(g, box[0], box[1], box[2], box[3]);
			}
			if (pagesNum > 1)
			{
				// 頁の矢印
				GameView.AddTouch(g, 1, x + 4, y - 18, apdat_.resCom_.seb[5], 3, 16);
				GameView.AddTouch(g, 1, x + w - 20, y - 18, apdat_.resCom_.seb[5], 1, 18);
				g.SetColor(0xFFFFFF);
				g.DrawString((page + 1) + "/" + pagesNum, x + w - 24, y - 16, 4);
			}
			return box;
		}

		public int GetBoxHeaderY(int boxTop)
		{
			return boxTop - boxHeader_ + 4;
		}

		public int GetBoxFooterY(int boxBottom)
		{
			return boxBottom + 4;
		}

		public void DrawMenu(Graphics g, int style)
		{
			DrawMenu(g, style, true);
		}

		// 0:メイン 1:サブ 2:並べ替え
		public void DrawMenu(Graphics g, int style, bool showSelect)
		{
			int w = style == 0 ? 66 : 96;
			int x = style == 0 ? 4 : style == 1 ? 71 : 120 - w / 2;
			// Rows overlap by one pixel so they share borders; style 2 with four rows of height 21
			// starts at 120 - 80 / 2 = 80.
			int y = style == 2 ? 120 - menus_.Length * (menuHeight_ - 1) / 2 : 4;
			for (int i = 0; i < menus_.Length; i++)
			{
				bool sel = showSelect && i == select_;
				g.SetColor(sel ? AppData.COLOR_SELECT_BG : 0xF5EBD2);
				g.FillRect(x, y, w, menuHeight_);
				g.SetColor(0x8C5A28);
				g.DrawRect(x, y, w - 1, menuHeight_ - 1);
				g.SetColor(sel ? AppData.COLOR_SELECT_TEXT : 0x1E1E1E);
				g.DrawString(apdat_.menuNames_[menus_[i][0]], x + 3, y + 4);
				GameView.AddTouch(g, 3, x, y, w, menuHeight_, 131072 | i);
				y += menuHeight_ - 1;
			}
		}

		// ボタン (anchor 2:中央 4:右寄せ)
		public int[] DrawCommand(Graphics g, string text, int x, int y, int anchor, bool cursor, int padding, bool frame)
		{
			int w = (int)g.GetFont(null).StringWidthF(text) + padding * 2;
			int left = anchor == 2 ? x - w / 2 : anchor == 4 ? x - w : x;
			int color = g.GetColor();
			if (frame)
			{
				apdat_.DrawBox(g, left, y - 2, left + w, y + 14);
				// DrawBox leaves its border colour set, so the caller's text colour is restored
				// here.
				g.SetColor(color);
			}
			g.DrawString(text, left + padding, y);
			if (cursor)
			{
				apdat_.resCom_.seb[1].Draw(g, left - 10, y + 6, apdat_.resCom_.img, -1);
			}
			return new int[] { left, y - 2, w, 16 };
		}

		// 選択できる行 (anchor 2 は中央寄せ)
		public int[] DrawSelect(Font font, Graphics g, string text, int x, int y, int w, int anchor, bool sel, bool cursor)
		{
			if (sel)
			{
				g.SetColor(AppData.COLOR_SELECT_BG);
				g.FillRect(x - 1, y - 1, w + 2, 14);
				g.SetColor(AppData.COLOR_SELECT_TEXT);
			}
			g.DrawString(font, text, anchor == 2 ? x + w / 2 : x, y, anchor);
			if (cursor)
			{
				apdat_.resCom_.seb[1].Draw(g, x - 10, y + 6, apdat_.resCom_.img, -1);
			}
			return new int[] { x - 1, y - 1, w + 2, 14 };
		}

		// 箱の右端のスクロールバー (一行 16)
		public void DrawScroll(Graphics g, int[] box, int num, int visible, int offsetX, int value)
		{
			if (num <= visible)
			{
				return;
			}
			int x = box[WNDRET_BOX_RIGHT] - 6 + offsetX, y = box[WNDRET_BOX_TOP] + 6, h = visible * 16;
			g.SetColor(AppData.COLOR_RULED_LINE);
			g.DrawRect(x, y, 2, h);
			// The thumb follows the field scrollValue_, while value only goes into the touch
			// option. With visible 5, num 20 and scrollValue_ 4, the track is 80 pixels and a
			// 20-pixel thumb starts 16 pixels down.
			g.FillRect(x, y + h * scrollValue_ / num, 3, h * visible / num);
			GameView.AddTouch(g, 14, x, y, 3, h, 262144, bririlin.unity.surface.TouchOption.Create(new int[] { num, visible, value }));
		}
	}
}
