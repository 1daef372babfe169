/*
 * Checks the facility screens opened over the main menu: the build menu, a facility's details, a
 * stable, facility selection and the shop. Each test opens a SubForm type with string arguments,
 * draws frames through Screen, and checks the run-together text, the touch values of one kind and
 * pixel colours. Some tests change AppData and redraw to see the screen follow.
 */
namespace tests
{
	using System.Linq;
	using form;
	using Xunit;

	// 建築メニュー・施設情報・施設の選択・ショップ
	public class FacilityTest
	{
		[Fact]
		public void BuildMenuCellsTabsAndPrice()
		{
			Screen s = new Screen(27, "0");
			string text = s.Draw(30);
			Assert.Contains("環境調教お店", text);
			Assert.Contains(":5", text);
			Assert.Contains("花壇\\30,000", text);
			Assert.Equal(Enumerable.Range(131072, 6), s.Values(11));
			// Kind 3 touches also come from the main menu underneath, so only values from 327680
			// up belong to this screen.
			Assert.Equal(Enumerable.Range(327680, 3), s.Values(3).Where(v => v >= 327680));
			Assert.False(s.Has(120, 300, 120, 18, Screen.Red));
			s.apdat_.save_.ints[2] = 0;
			// Has reads bitmap_, which gets every frame of a Draw but the last, so Draw(3) leaves
			// two frames drawn after the change.
			s.Draw(3);
			Assert.True(s.Has(120, 300, 120, 18, Screen.Red));
		}

		[Fact]
		public void FacilitySpecsUnreachableAndCommand()
		{
			Screen s = new Screen(28, "3");
			string text = s.Draw(30);
			Assert.Contains("売店", text);
			// The text is joined without spaces, and the total 4,400 is the base 4,000 plus the
			// bonus 400.
			Assert.Contains("基本\\4,000ﾎﾞｰﾅｽ\\400合計\\4,400魅力42", text);
			Assert.Contains("入口から辿りつけません", text);
			Assert.Contains("ﾀｯﾁでｱｲﾃﾑを使う", text);
			// 馬メダルがあれば黒，無ければ灰色
			Assert.True(s.Has(60, 200, 120, 14, c => c.Red < 40));
			s.apdat_.itemData_[6].stock_ = 0;
			s.Draw(3);
			Assert.False(s.Has(60, 200, 120, 14, c => c.Red < 40));
		}

		[Fact]
		public void StablesHorsesFoalsAndEmpty()
		{
			Screen s = new Screen(28, "2", "1");
			string text = s.Draw(30);
			Assert.Contains("管理中の馬1.ハナミヒカリヒカリノコ2.------------", text);
			Assert.Contains("5歳G1クラス", text);
			// Skip(8) drops the eight kind 3 touches of the main menu, leaving three for this
			// stable.
			Assert.Equal(new[] { 131072, 131073, 131074 }, s.Values(3).Skip(8));
			Assert.Single(s.Values(27));
			SubForm form = (SubForm)s.app_.formMan_.GetTopForm();
			form.select_ = 1;
			Assert.Contains("独り立ちまであと8ヶ月", s.Draw(1));
			form.select_ = 2;
			Assert.Contains("この厩舎は空いています", s.Draw(1));
		}

		[Fact]
		public void FacilitySelectSetOrRelease()
		{
			string text = new Screen(SubForm.TYPE_FACILITY_SELECT, "2", "1", "2").Draw(30);
			Assert.Contains("利用する施設を選択", text);
			Assert.Contains("花壇", text);
			Assert.Contains("設定する", text);
			Assert.Contains("解除する", new Screen(SubForm.TYPE_FACILITY_SELECT, "1", "1", "2").Draw(30));
		}

		[Fact]
		public void ShopRowsPricesAndSoldOut()
		{
			Screen s = new Screen(29);
			string text = s.Draw(30);
			Assert.Contains("5種類", text);
			Assert.Contains("にんじん\\500", text);
			Assert.Contains("所有数3", text);
			Assert.Equal(Enumerable.Range(131072, 5), s.Values(11));
			// 花壇の種 (3 行目) だけ所持金が足りない
			Assert.True(s.Has(150, 100, 60, 12, Screen.Red));
			Assert.False(s.Has(150, 68, 60, 28, Screen.Red));
			s = new Screen();
			foreach (data.ItemData item in s.apdat_.itemData_)
			{
				item.saleNum_ = 0;
			}
			s.Open(29);
			Assert.Contains("在庫切れです", s.Draw(30));
		}
	}
}
