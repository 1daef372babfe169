// タッチ領域は全体で一つなので，テストは順に走らせる
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
	using System;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Text.RegularExpressions;
	using bririlin.unity.ui;
	using form;
	using main;
	using SkiaSharp;
	using surface;

	// 起動と同じ組み立て: 出荷データ，App，メインメニュー，その上の画面
	public class Screen
	{
		public static readonly string DATA = Path.Combine(AppContext.BaseDirectory, "game.json");
		public App app_ = new App(AppData.Load(DATA), new GameView());
		public AppData apdat_;
		public SKBitmap bitmap_ = new SKBitmap(240, 320);

		public Screen()
		{
			apdat_ = app_.apdat_;
			new SubForm(app_, 2);
		}

		public Screen(int type, params string[] args) : this()
		{
			Open(type, args);
		}

		public SubForm Open(int type, params string[] args)
		{
			return new SubForm(app_, type, args);
		}

		// frames フレーム描き，最後のフレームで描いた文字を空白なしで返す (その前のフレームは bitmap_ に残る)
		public string Draw(int frames)
		{
			Graphics g = new Graphics(bitmap_);
			// Frames 1 to frames-1 go to bitmap_: Draw(30) draws 29 there and the 30th into SVG,
			// while Draw(1) leaves bitmap_ untouched.
			for (int i = 1; i < frames; i++)
			{
				Program.Frame(app_, g);
			}
			MemoryStream svg = new MemoryStream();
			using (SKCanvas canvas = SKSvgCanvas.Create(SKRect.Create(240, 320), svg))
			{
				// Only this last frame goes to the SVG canvas, and disposing it at the end of
				// using finishes the SVG document before it is read.
				g.canvas_ = canvas;
				Program.Frame(app_, g);
			}
			// Removing tags and whitespace leaves just the drawn text, run together, which is why
			// tests compare strings without spaces.
			return Regex.Replace(Encoding.UTF8.GetString(svg.ToArray()), "<[^>]*>|\\s", "");
		}

		public int[] Values(int kind)
		{
			// touches_ is static, so this collects the touches of every open form, the main menu
			// included, in list order.
			return GameView.touches_.Where(t => t.kind_ == kind).Select(t => t.value_).ToArray();
		}

		// 範囲に条件に合う画素があるか
		public bool Has(int x, int y, int w, int h, Func<SKColor, bool> match)
		{
			// The box is half-open, x to x+w-1 and y to y+h-1, and the first match returns.
			for (int i = x; i < x + w; i++)
			{
				for (int j = y; j < y + h; j++)
				{
					if (match(bitmap_.GetPixel(i, j)))
					{
						return true;
					}
				}
			}
			return false;
		}

		public static bool Red(SKColor c)
		{
			return c.Red > 150 && c.Green < 80 && c.Blue < 80;
		}
	}
}
