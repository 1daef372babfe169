// フレームワーク bririlin.unity.ui の代替実装（SkiaSharp で描画する）
namespace bririlin.unity.ui
{
	using System;
	using System.Text.RegularExpressions;
	using SkiaSharp;

	// 描画コンテキスト
	public class Graphics
	{
		public SKBitmap bitmap_;
		public SKCanvas canvas_;
		int color_, ox_, oy_;
		bool clip_;
		Font font_ = new Font(12);

		public Graphics(SKBitmap bitmap)
		{
			bitmap_ = bitmap;
			canvas_ = new SKCanvas(bitmap);
		}

		public static int GetColorOfRGB(int r, int g, int b)
		{
			return (r << 16) | (g << 8) | b;
		}

		public void SetColor(int rgb)
		{
			color_ = rgb & 0xFFFFFF;
		}

		public void SetColor(int r, int g, int b)
		{
			SetColor(GetColorOfRGB(r, g, b));
		}

		public int GetColor()
		{
			return color_;
		}

		public Font GetFont(Font font)
		{
			return font ?? font_;
		}

		// 現在色（不透明）のペイント
		SKPaint Paint(bool stroke, float width = 1)
		{
			return new SKPaint { Color = new SKColor((uint)color_ | 0xFF000000), IsStroke = stroke, StrokeWidth = width };
		}

		public void FillRect(float x, float y, float w, float h)
		{
			using var p = Paint(false);
			canvas_.DrawRect(x, y, w, h, p);
		}

		// Java 同様 w+1 × h+1 の枠
		public void DrawRect(float x, float y, float w, float h)
		{
			using var p = Paint(true);
			canvas_.DrawRect(x + 0.5f, y + 0.5f, w, h, p);
		}

		public void DrawRectPoint(float x0, float y0, float x1, float y1)
		{
			DrawRect(Math.Min(x0, x1), Math.Min(y0, y1), Math.Abs(x1 - x0), Math.Abs(y1 - y0));
		}

		public void DrawLine(float x0, float y0, float x1, float y1, float width)
		{
			using var p = Paint(true, width);
			canvas_.DrawLine(x0, y0, x1, y1, p);
		}

		public void DrawString(string s, float x, float y, int anchor = 0)
		{
			DrawString(font_, s, x, y, anchor);
		}

		public void DrawString(int value, float x, float y, int anchor = 0)
		{
			DrawString(font_, value.ToString(), x, y, anchor);
		}

		// y は文字の上端、anchor 2=中央 4=右寄せ
		public void DrawString(Font font, string s, float x, float y, int anchor = 0)
		{
			SKFont f = font.font_;
			float w = font.StringWidthF(s);
			x -= anchor == 2 ? w / 2 : anchor == 4 ? w : 0;
			using var p = Paint(false);
			p.IsAntialias = true;
			canvas_.DrawText(s, x, y - f.Metrics.Ascent, f, p);
		}

		public void SetOrigin(int x, int y)
		{
			ox_ = x;
			oy_ = y;
			canvas_.SetMatrix(SKMatrix.CreateTranslation(x, y));
		}

		public int GetOriginX()
		{
			return ox_;
		}

		public int GetOriginY()
		{
			return oy_;
		}

		// クリップを置き換える
		public void SetClip(float x, float y, float w, float h)
		{
			ClearClip();
			canvas_.Save();
			canvas_.ClipRect(SKRect.Create(x, y, w, h));
			clip_ = true;
		}

		public void ClearClip()
		{
			if (clip_)
			{
				canvas_.Restore();
			}
			clip_ = false;
			SetOrigin(ox_, oy_);
		}

		public void DrawImage(SKBitmap img, SKRect src, SKRect dst)
		{
			canvas_.DrawBitmap(img, src, dst);
		}
	}

	// フォント（全フォントで日本語書体を共有）
	public class Font
	{
		static SKTypeface face_ = SKFontManager.Default.MatchCharacter('あ') ?? SKTypeface.Default;
		public SKFont font_;

		public Font(int size)
		{
			font_ = new SKFont(face_, size);
		}

		public int GetSize()
		{
			return (int)font_.Size;
		}

		public void SetSize(int size, bool keep)
		{
			font_.Size = size;
		}

		public float StringWidthF(string s)
		{
			using var p = new SKPaint(font_);
			return p.MeasureText(s);
		}
	}

	// 折り返し・色タグ付きテキスト
	public class TextLayout
	{
		Font font_;
		string text_;
		int width_, maxLines_, count_, len_;

		public TextLayout(Font font, string text, int width, int maxLines)
		{
			font_ = font;
			text_ = text;
			width_ = width;
			maxLines_ = maxLines;
			len_ = Regex.Replace(text, "<[^>]*>", "").Length;
		}

		public static void Draw(Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace, int anchor)
		{
			Draw(g.GetFont(null), g, text, x, y, w, h, color, lineSpace, anchor);
		}

		public static void Draw(Font font, Graphics g, string text, int x, int y, int w, int h, int color, int lineSpace, int anchor)
		{
			Layout(font, g, text, x, y, w, font.GetSize() + lineSpace, color, 0, int.MaxValue, 0);
		}

		public void Draw(Graphics g, int x, int y)
		{
			Draw(g, x, y, 0);
		}

		// 呼ぶたびに start から 1 文字ずつ表示
		public void Draw(Graphics g, int x, int y, int start)
		{
			count_++;
			Layout(font_, g, text_, x, y, width_, font_.GetSize() + 4, 0x1E1E1E, start, start + count_, maxLines_);
		}

		public bool IsEnd()
		{
			return count_ >= len_;
		}

		public int Length()
		{
			return len_;
		}

		// 可視文字 start〜end を折り返して描く（タグ <br> <co=RRGGBB> </co>）
		static void Layout(Font font, Graphics g, string text, int x, int y, int w, int lh, int color, int start, int end, int maxLines)
		{
			int old = g.GetColor(), n = 0, line = 0;
			float cx = 0;
			g.SetColor(color);
			for (int i = 0; i < text.Length && n < end; i++)
			{
				bool br = false;
				if (text[i] == '<')
				{
					int e = text.IndexOf('>', i);
					string tag = text.Substring(i + 1, e - i - 1);
					i = e;
					if (tag.StartsWith("co="))
					{
						g.SetColor(Convert.ToInt32(tag.Substring(3), 16));
					}
					else if (tag == "/co")
					{
						g.SetColor(color);
					}
					br = tag == "br" && n > start;
					if (!br)
					{
						continue;
					}
				}
				float cw = br ? 0 : font.StringWidthF(text[i].ToString());
				if (!br && n++ < start)
				{
					continue;
				}
				// 改行
				if (br || (cx + cw > w && cx > 0))
				{
					cx = 0;
					if (++line >= maxLines && maxLines > 0)
					{
						break;
					}
				}
				if (!br)
				{
					g.DrawString(font, text[i].ToString(), x + cx, y + line * lh);
					cx += cw;
				}
			}
			g.SetColor(old);
		}
	}

	// スプライト 1 枚分
	public class Seb
	{
		public int w_, h_, frames_;

		public Seb(int w, int h, int frames)
		{
			w_ = w;
			h_ = h;
			frames_ = frames;
		}

		public int GetMaxFrame()
		{
			return frames_;
		}

		public void Draw(Graphics g, int x, int y, SKBitmap img, int anchor)
		{
			DrawFrame(g, x, y, img, 0, anchor);
		}

		// 画像全体を w_×h_ に引き伸ばす（anchor 2=中央）
		public void DrawFrame(Graphics g, int x, int y, SKBitmap img, int frame, int anchor)
		{
			x -= anchor == 2 ? w_ / 2 : 0;
			g.DrawImage(img, new SKRect(0, 0, img.Width, img.Height), SKRect.Create(x, y, w_, h_));
		}
	}

	// 絵のないスプライトシート（透明画像 1 枚）
	public class Res
	{
		public SKBitmap img;
		public Seb[] seb;

		public Res(int sebNum, int w, int h, int frames)
		{
			img = new SKBitmap(w, h);
			img.Erase(SKColors.Transparent);
			seb = new Seb[sebNum];
			for (int i = 0; i < sebNum; i++)
			{
				seb[i] = new Seb(w, h, frames);
			}
		}

		public void DrawSeb(Graphics g, int x, int y, int index)
		{
			DrawSebAnchor(g, x, y, index, 0, 0);
		}

		public void DrawSeb(Graphics g, int x, int y, int index, int frame)
		{
			DrawSebAnchor(g, x, y, index, frame, 0);
		}

		public void DrawSebAnchor(Graphics g, int x, int y, int index, int frame, int anchor)
		{
			seb[index].DrawFrame(g, x, y, img, frame % seb[index].frames_, anchor);
		}
	}
}
