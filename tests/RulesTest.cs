/*
 * Checks AppData as loaded from game.json, with no screen: where models and buildings land, foal
 * links, research, customers, money, area division, comma formatting, horse mating and growth, and
 * model specs.
 */
namespace tests
{
	using data;
	using main;
	using Xunit;

	// データの規則と AppData の計算
	public class RulesTest
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets freshly loaded data.
		/// </summary>
		AppData apdat_ = AppData.Load(Screen.DATA);

		[Fact]
		public void LoadPlacesModelsBuildingsAndFoals()
		{
			Assert.Null(apdat_.chipModels_[0]);
			Assert.Equal("調教師の家", apdat_.chipModels_[128].name_);
			Assert.Equal(2, apdat_.stockFarm_.modelTable_[128].Size());
			Assert.Equal(0, apdat_.stockFarm_.modelTable_[1].Size());
			// Assert.Same checks identity: horse 0's foal is the very object at index 2.
			Assert.Same(apdat_.horseData_.ElementAt(2), ((HorseData)apdat_.horseData_.ElementAt(0)).GetFoal());
		}

		[Fact]
		public void ResearchCustomersAndMoney()
		{
			Assert.Equal(new[] { 2, 3 }, apdat_.GetResearchNowList());
			Assert.Equal(2, apdat_.GetInsideCustomers());
			Assert.True(apdat_.CheckMoney(120000));
			// 120000 is the exact limit, and one more fails.
			Assert.False(apdat_.CheckMoney(120001));
		}

		[Fact]
		public void DivisionAndCommas()
		{
			Assert.Equal(new[] { 51, 100 }, apdat_.GetEvenlyDivisionArea(0, 100, 2, 1, 2));
			Assert.Equal("1,234,567", AppData.CommaSeparate(1234567));
		}

		[Fact]
		public void MatingAndGrowth()
		{
			// 子馬のいる牝馬，牡馬，子馬，3歳の牝馬，牡馬
			bool[] mating = { false, false, false, true, false };
			for (int i = 0; i < mating.Length; i++)
			{
				Assert.Equal(mating[i], ((HorseData)apdat_.horseData_.ElementAt(i)).CheckMating());
			}
			Assert.Equal("独り立ちまであと8ヶ月", ((HorseData)apdat_.horseData_.ElementAt(2)).GetGrowthTimeText());
		}

		[Fact]
		public void SpecTotalsAndTurnedSize()
		{
			ChipModel model = apdat_.chipModels_[1];
			Assert.Equal(4, model.GetBonusSpec(0));
			Assert.Equal(24, model.GetSpec(0));
			model = apdat_.chipModels_[2];
			// Argument 1 swaps width and height, so the 2 by 1 model counts as 1 by 2.
			Assert.Equal(new[] { 2, 1, 1, 2 }, new[] { model.GetWidthNum(0), model.GetHeightNum(0), model.GetWidthNum(1), model.GetHeightNum(1) });
		}
	}
}
