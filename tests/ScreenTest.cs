/*
 * Runs Program.Main once and opens many SubForm types through Screen: messages, the main menu, sub
 * menus, talk, events, new horse or skill notices, settings, the manual, the newspaper and clear
 * points. Checks rely on the text of the last frame of each Draw, the touch values of one kind,
 * and pixels from the earlier frames. Several tests count frames to check timing, such as typed
 * text, saving and the reveal of clear points.
 */
namespace tests
{
	using System.IO;
	using form;
	using main;
	using SkiaSharp;
	using Xunit;

	// 起動・メッセージ・メニュー・会話・イベント・設定・遊び方・新聞・クリアポイント
	public class ScreenTest
	{
		[Fact]
		public void StartWritesMainMenu()
		{
			// Deleting the file first means the decode can only read a file written by this run.
			File.Delete("screen.png");
			Program.Main(new[] { Screen.DATA, "2" });
			using SKBitmap screen = SKBitmap.Decode("screen.png");
			// OR-ing in 0xFF000000 gives the colour full alpha before comparing.
			Assert.Equal(new SKColor(0xFF000000 | AppData.COLOR_SELECT_BG), screen.GetPixel(10, 6));
		}

		[Fact]
		public void MessageButtons()
		{
			Screen s = new Screen(1, "売りますか？", "はい", "いいえ");
			Assert.Contains("売りますか？はいいいえ", s.Draw(30));
			Assert.Equal(new[] { 131072, 131073 }, s.Values(2));
			Assert.True(s.Has(60, 155, 120, 10, c => c == new SKColor(255, 157, 187)));
			// ボタン一つは画面全体
			s = new Screen(16, "終わりました");
			s.Draw(30);
			Assert.Equal(new[] { 0 }, s.Values(2));
		}

		[Fact]
		public void SaveMessageShowsButtonsAfterSaving()
		{
			File.Delete("save.json");
			Screen s = new Screen(11, "セーブしました");
			// 3 フレームはメニューの後で待ち，次のフレームはセーブ中
			Assert.DoesNotContain("セーブしました", s.Draw(3));
			// The next frame shows the text but no kind 2 touches, and the buttons come one frame
			// later.
			Assert.Contains("セーブしました", s.Draw(1));
			Assert.Empty(s.Values(2));
			s.Draw(1);
			Assert.Equal(new[] { 0 }, s.Values(2));
			Assert.True(File.Exists("save.json"));
		}

		[Fact]
		public void MainMenuStatus()
		{
			Screen s = new Screen();
			string text = s.Draw(1);
			Assert.Contains("配当レース", text);
			Assert.Contains("日本ダービー来月", text);
			Assert.Contains("ヒカリ系30%", text);
			Assert.Contains("特製ブラシ75%2件", text);
			Assert.Contains("坂路調教40%", text);
			// 下の帯: 調教中 3, 調教師 4, 子馬 1, 客 2, 種付け可 1
			Assert.Contains("34121", text);
			// These eight kind 3 touches are the ones FacilityTest skips or filters out.
			Assert.Equal(8, s.Values(3).Length);
			s.apdat_.save_.ints[1] = 4;
			Assert.Contains("日本ダービー今月", s.Draw(1));
			s.apdat_.save_.ints[1] = 0;
			s.apdat_.itemData_[3].researchingTime_ = 8;
			text = s.Draw(1);
			Assert.Contains("日本ダービー5月", text);
			Assert.Contains("新しい飼料30%坂路", text);
		}

		[Fact]
		public void SubMenuHiddenWhenNotActive()
		{
			Screen s = new Screen(3);
			Assert.Contains("馬の一覧出走登録", s.Draw(2));
			Assert.Contains("名前順年齢順", new Screen(SubForm.TYPE_SORT_MENU).Draw(2));
			s.Open(1, "確認");
			Assert.DoesNotContain("馬の一覧", s.Draw(30));
		}

		[Fact]
		public void TalkTypesOneCharacterAFrame()
		{
			Screen s = new Screen(0, "0", "0", "あいうえお");
			// Five frames show only the first two characters, and thirty frames show all five.
			string text = s.Draw(5);
			Assert.Contains("牧場長", text);
			Assert.Contains("あい", text);
			Assert.DoesNotContain("う", text);
			Assert.Contains("あいうえお", s.Draw(30));
			Assert.Contains("サクラオウジ", new Screen(0, "1", "1", "ヒヒーン").Draw(30));
		}

		[Fact]
		public void EventShowsItsPage()
		{
			Screen s = new Screen(8, "0", "春が来た", "1", "夏が来た");
			string text = s.Draw(30);
			Assert.Contains("イベント", text);
			Assert.Contains("春が来た", text);
			Assert.DoesNotContain("夏", text);
			// Only the first page's text shows, with the single whole-screen touch value 0.
			Assert.Equal(new[] { 0 }, s.Values(2));
		}

		[Fact]
		public void NewHorseAndSkill()
		{
			string text = new Screen(24, "0", "2").Draw(30);
			Assert.Contains("新しい馬", text);
			Assert.Contains("ヒカリノコ", text);
			text = new Screen(24, "1", "1").Draw(30);
			Assert.Contains("新しい技能", text);
			Assert.Contains("併せ馬", text);
		}

		[Fact]
		public void SettingsSpeedLockedUntilCleared()
		{
			Screen s = new Screen(9, "2");
			Assert.Contains("ｹﾞｰﾑをｸﾘｱすると変更できます", s.Draw(30));
			SubForm form = (SubForm)s.app_.formMan_.GetTopForm();
			Assert.Equal(new[] { 6, 7 }, s.Values(19));
			int[] values = s.Values(6);
			// Tv(5, 0) is left out until sysSave_.ints[11] becomes 1, after which one frame
			// registers it.
			Assert.DoesNotContain(form.Tv(5, 0), values);
			Assert.Contains(form.Tv(5, 1), values);
			Assert.Contains(form.Tv(8, -1), values);
			Assert.Contains(form.Tv(8, s.app_.GetOrientation()), values);
			s.apdat_.sysSave_.ints[11] = 1;
			s.Draw(1);
			Assert.Contains(form.Tv(5, 0), s.Values(6));
		}

		[Fact]
		public void ManualPagesAndLastPage()
		{
			string text = new Screen(10, "1").Draw(30);
			// The argument counts from 0: "1" shows page 2/3 and "2" shows the last page.
			Assert.Contains("遊び方2/3", text);
			Assert.Contains("施設を建てると", text);
			text = new Screen(10, "2").Draw(30);
			Assert.Contains("このゲームについて", text);
			Assert.Contains("Lite", text);
		}

		[Fact]
		public void NewspaperPages()
		{
			Screen s = new Screen(12, new string('あ', 120));
			string text = s.Draw(30);
			Assert.Contains("4月", text);
			Assert.Contains("1/2", text);
			Assert.Equal(new[] { 16, 18 }, s.Values(1));
		}

		[Fact]
		public void ClearPointsRevealAndTotal()
		{
			Screen s = new Screen(14);
			// Six frames are too few for 次へ to be drawn.
			Assert.DoesNotContain("次へ", s.Draw(6));
			string text = s.Draw(30);
			Assert.Contains("G1勝利2回=+2,000P", text);
			Assert.Contains("=+1,500P", text);
			Assert.Contains("=+300P", text);
			// The total adds the lines above: 2,000 + 1,500 + 300 = 3,800.
			Assert.Contains("合計3,800P次へ", text);
			Assert.Contains("ｸﾘｱﾎﾟｲﾝﾄの計算B", text = new Screen(14, "1").Draw(30));
			Assert.Contains("合計520P", text);
		}
	}
}
