/*
 * Fixed 240×320 game surface plus a static list of touch areas, which Program.Frame clears before
 * each frame is drawn. Every AddTouch overload ends by appending one Touch to that list. The forms
 * without Graphics cover the whole screen from (0, 0), and the Graphics forms add the current
 * origin, so areas are kept in screen coordinates. The Seb forms take width and height from the
 * sprite.
 */
namespace surface
{
	using System.Collections.Generic;
	using bririlin.unity.surface;
	using bririlin.unity.ui;

	// ゲーム画面
	public class GameView
	{
		// タッチ領域
		public class Touch
		{
			public int kind_, x_, y_, w_, h_, value_;
			public TouchOption option_;
		}

		// このフレームのタッチ領域
		public static List<Touch> touches_ = new List<Touch>();

		public int GetGameWidth()
		{
			return 240;
		}

		public int GetGameHeight()
		{
			return 320;
		}

		public int GetSideSoftWidth()
		{
			return 0;
		}

		// 画面全体
		public static void AddTouch(int kind)
		{
			AddTouch(kind, 0, null);
		}

		public static void AddTouch(int kind, TouchOption option)
		{
			AddTouch(kind, 0, option);
		}

		public static void AddTouch(int kind, int value, TouchOption option)
		{
			touches_.Add(new Touch { kind_ = kind, w_ = 240, h_ = 320, value_ = value, option_ = option });
		}

		public static void AddTouch(Graphics g, int kind, int x, int y, int w, int h)
		{
			AddTouch(g, kind, x, y, w, h, 0, null);
		}

		public static void AddTouch(Graphics g, int kind, int x, int y, int w, int h, int value)
		{
			AddTouch(g, kind, x, y, w, h, value, null);
		}

		public static void AddTouch(Graphics g, int kind, int x, int y, int w, int h, int value, TouchOption option)
		{
			// With the origin at (10, 20), a touch drawn at (5, 5) is stored at (15, 25).
			touches_.Add(new Touch { kind_ = kind, x_ = x + g.GetOriginX(), y_ = y + g.GetOriginY(), w_ = w, h_ = h, value_ = value, option_ = option });
		}

		// 絵の範囲
		public static void AddTouch(Graphics g, int kind, int x, int y, Seb seb, int frame, int value)
		{
			AddTouch(g, kind, x, y, seb, frame, value, null);
		}

		public static void AddTouch(Graphics g, int kind, int x, int y, Seb seb, int frame, int value, TouchOption option)
		{
			AddTouch(g, kind, x, y, seb.w_, seb.h_, value, option);
		}
	}
}
