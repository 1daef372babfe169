/*
 * Renders screens offscreen on a 240×320 bitmap from the command line.
 */
namespace main
{
	using System.IO;
	using bririlin.unity.ui;
	using form;
	using SkiaSharp;
	using surface;

	// 起動: DATA.json TYPE [ARG...] の画面を 30 フレーム描き，最後を screen.png に書く
	public static class Program
	{
		public static void Main(string[] args)
		{
			App app = new App(AppData.Load(args[0]), new GameView());
			int type = int.Parse(args[1]);
			// Type 2 always goes at the bottom of the stack; asking for type 2 shows it alone.
			new SubForm(app, 2);
			if (type != 2)
			{
				new SubForm(app, type, args[2..]);
			}
			SKBitmap screen = new SKBitmap(240, 320);
			Graphics g = new Graphics(screen);
			for (int i = 0; i < 30; i++)
			{
				Frame(app, g);
			}
			using (FileStream file = File.Create("screen.png"))
			{
				screen.Encode(file, SKEncodedImageFormat.Png, 100);
			}
		}

		// 1 フレーム: タッチ領域と画面を消し，下から描き，カウンタを進める
		public static void Frame(App app, Graphics g)
		{
			GameView.touches_.Clear();
			g.canvas_.Clear(new SKColor(0xFF508C3C));
			app.formMan_.Draw(g);
			// Steps come after drawing, so the first frame draws with the starting counters; every
			// open form must be a SubForm for this cast.
			for (int i = 0; i < app.formMan_.GetFormsNum(); i++)
			{
				((SubForm)app.formMan_.GetForm(i)).Step();
			}
		}
	}
}
