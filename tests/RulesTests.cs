/*
 * Checks the stored player rules through GameConstan's static add and get calls: coin and gem
 * totals, caps on hearts, boost counts and the mission count, and TopBar's conversion of
 * experience into levels.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RulesTests : GameTest
{
	[Fact]
	public void CoinsAndGemsAreKeptThroughES2()
	{
		GameConstan.AddCoin(120);
		GameConstan.TruCoin(20);
		GameConstan.AddGem(7);
		// The asserts run after the reload, so they check the stored totals: 120 − 20 gives 100
		// coins.
		PlayerPrefs.Reload();
		Assert.Equal(100, GameConstan.GetCoin());
		Assert.Equal(7, GameConstan.GetGem());
	}

	[Fact]
	public void HeartsAreClampedToTheCapOfThreeOrFiveWithTheHeartBoost()
	{
		GameConstan.AddHeart(5);
		Assert.Equal(3, GameConstan.GetHeart());
		GameConstan.AddHeart(-9);
		Assert.Equal(0, GameConstan.GetHeart());
		// With this key set to 1 the heart cap rises from 3 to 5, so adding 9 gives 5.
		PlayerPrefs.SetInt(GameConstan.keyBoostShopHeart, 1);
		GameConstan.AddHeart(9);
		Assert.Equal(5, GameConstan.GetHeart());
	}

	[Fact]
	public void BoostCountsNeverGoBelowZero()
	{
		GameConstan.AddNumberNotFire(2);
		GameConstan.AddNumberNotFire(-3);
		GameConstan.AddNumberDoubleCoin(-1);
		GameConstan.AddNumberFastCook(1);
		GameConstan.AddNumberFastCook(-4);
		Assert.Equal(0, GameConstan.GetNumberNotFire());
		Assert.Equal(0, GameConstan.GetNumberDoubleCoin());
		Assert.Equal(0, GameConstan.GetNumberFastCook());
	}

	[Fact]
	public void TheMissionCountRefusesToGoNegative()
	{
		GameConstan.setNumberMission(2);
		// Going from 2 to −1 is refused and the count stays 2, but −2 reaches exactly 0 and is
		// accepted.
		GameConstan.setNumberMission(-3);
		Assert.Equal(2, GameConstan.getNumberMission());
		GameConstan.setNumberMission(-2);
		Assert.Equal(0, GameConstan.getNumberMission());
	}

	[Fact]
	public void ExperienceLevelsUpOnlyPastLevelTimesFifty()
	{
		var bar = new GameObject("TopBar").AddComponent<TopBar>();
		Build.Set(bar, "txtCoinsXP", new GameObject("xp").AddComponent<Text>());
		Build.Set(bar, "txtXP", new GameObject("level").AddComponent<Text>());
		bar.caculatorXP(50);
		Assert.Equal("50/50", Build.Get<Text>(bar, "txtCoinsXP").text);
		Assert.Equal("1", Build.Get<Text>(bar, "txtXP").text);
		// The first 50 only equals the level-1 cap of 50, so the level stays 1. The next 70 goes
		// past it, and the bar then reads 20 out of level 2's cap of 100.
		bar.caculatorXP(70);
		Assert.Equal("20/100", Build.Get<Text>(bar, "txtCoinsXP").text);
		Assert.Equal("2", Build.Get<Text>(bar, "txtXP").text);
	}
}
