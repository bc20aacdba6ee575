/*
 * Drives the menu scenes by tapping named buttons through the host and checks logged lines,
 * PlayerPrefs keys and which widgets are shown. It covers the main menu and options, car and
 * colour choice in the garage with their prices, stat upgrades, the mode buttons that load the
 * race, the coin store and free cash. Garage() opens the garage before most tests, and
 * CashManager.instance sets the cash that purchases draw on.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MainMenuOpensItsPanelsAndPages()
	{
		Host.Start();
		Tap("btnFacebook");
		Tap("btnTwitter");
		Tap("btnMoreGames");
		Tap("btnEveryplay");
		Tap("btnLeaderboards");
		Assert.Contains("[url] http://facebook.com/overstreetgame", Output);
		Assert.Contains("[url] http://twitter.com/overstreetgame", Output);
		Assert.Contains("[ad] Chartboost more apps shown", Output);
		Assert.Contains("[record] playing the last recording", Output);
		Assert.Contains("[analytics] Press Leaderboards", Output);

		Tap("btnSettings");
		Assert.True(Shown("btnClose"));
		// Options opens over the main menu, whose buttons wait until it closes.
		Assert.True(Shown("btnPlay"));
		// While Options is open, tapping Play does nothing; after Close the same tap opens the
		// garage, where btnChoose appears.
		Tap("btnPlay");
		Assert.False(Shown("btnChoose"));
		Tap("btnClose");
		Assert.False(Shown("btnClose"));
		Tap("btnPlay");
		Assert.True(Shown("btnChoose"));
	}

	[Fact]
	public void WithoutTheRemoteValuesMoreGamesOpensTheStorePageAndEveryplayIsHidden()
	{
		// GetTempFileName makes an empty file, so Init reads no lines and succeeds with no
		// variables, unlike the missing file in BootTests, which fails. The file is read only
		// during Init, so deleting it after Start changes nothing.
		string vars = Path.GetTempFileName();
		Environment.SetEnvironmentVariable("VPRIZES_VARS", vars);
		Host.Start();
		File.Delete(vars);

		Tap("btnMoreGames");
		Assert.Contains("[url] http://games.example/", Output);
		Assert.DoesNotContain("more apps shown", Output);
	}

	[Fact]
	public void OptionsSwitchMusicSoundAndSteeringThatTheRaceUses()
	{
		Host.Start();
		Tap("btnSettings");
		Tap("btnMusic");
		Tap("btnSound");
		Assert.Equal(1, PlayerPrefs.GetInt("musicoff"));
		Assert.True(SoundManager.musicMuted);
		// The music toggle shows false while music is off.
		Assert.False(GameObject.Find("btnMusic").GetComponent<UIToggle>().value);
		Assert.Equal(1, PlayerPrefs.GetInt("soundoff"));
		Assert.True(SoundManager.sfxMuted);
		Tap("btnMusic");
		Assert.False(SoundManager.musicMuted);

		Tap("btnTouch");
		// sterring 1 is swipe steering. The button shown names the current mode, so btnSwipe
		// appears.
		Assert.Equal(1, PlayerPrefs.GetInt("sterring"));
		Assert.True(Shown("btnSwipe"));
		Tap("btnClose");
		Assert.True(Shown("btnPlay"));

		Tap("btnPlay");
		Tap("btnChoose");
		// Marking the traffic tutorial as seen lets the race start at once instead of waiting for
		// the tutorial taps.
		PlayerPrefs.SetInt("tutTraffic", 1);
		Tap("btnTraffic");
		Host.Wait(0.1f);
		Tap("btnLeft");
		Host.Wait(0.5f);
		// The on-screen Left button still moves the car, to x 5.6 after half a second. The swipe
		// then moves it further left because swipe steering is on.
		Assert.Equal(5.6f, Car.GetPosition().x);
		Host.Swipe(EasyTouch.SwipeType.Left);
		Host.Wait(0.5f);
		Assert.True(Car.GetPosition().x < 5.6f);
	}

	[Fact]
	public void SteeringCyclesFromTouchToSwipeAndBackAndFromTiltToTouch()
	{
		PlayerPrefs.SetInt("sterring", 2);
		Host.Start();
		Tap("btnSettings");
		Assert.True(Shown("btnTilt"));
		// From tilt (2), one tap goes to touch (0).
		Tap("btnTilt");
		Assert.Equal(0, PlayerPrefs.GetInt("sterring"));
		Tap("btnTouch");
		Tap("btnSwipe");
		// Touch goes to swipe (1) and swipe goes back to touch (0). Tilt is reached only from a
		// saved 2.
		Assert.Equal(0, PlayerPrefs.GetInt("sterring"));
		Assert.True(Shown("btnTouch"));
		Assert.False(Shown("btnSwipe"));
	}

	[Fact]
	public void GarageShowsEachOfTwelveCarsStoppingAtTheEnds()
	{
		Garage();
		// The second display line lists the buttons, and btnPrevious is the first name after the
		// label word.
		Assert.Equal("btnPrevious", Host.Show()[1].Split(' ')[1]);
		Tap("btnPrevious");
		// At car 0, Previous stays at 0. The first car is owned, so btnChoose shows.
		Assert.Equal(0, PlayerPrefs.GetInt("gchar"));
		Assert.True(Shown("btnChoose"));
		// Sliders show a stat over 100: car 0's speed reads 0.40, as a speed of 65 reads 0.65
		// later.
		Assert.Equal("0.40", Host.Show().First(l => l.StartsWith("sliderSpeed")).Split(' ')[1]);

		Tap("btnNext");
		// Car 1 is not owned, so btnChoose hides and its price shows with a thousands separator.
		Assert.False(Shown("btnChoose"));
		Assert.Equal("2,000", Text("labelCharacterPrice"));
		Assert.Equal(0.43f, GameObject.Find("sliderSpeed").GetComponent<UISlider>().value, 3);
		Assert.Equal(0.38f, GameObject.Find("sliderHandling").GetComponent<UISlider>().value, 3);
		Assert.Equal("0", Text("labelPlayerCash"));
		// Twelve more taps from car 1 stop at the last car, 11, priced 22,000.
		for (int i = 0; i < 12; i++) Tap("btnNext");
		Assert.Equal(11, PlayerPrefs.GetInt("gchar"));
		Assert.Equal("Car11", CharacterSelect.instance.GetCurrentCharacterObject().name);
		Assert.Equal("22,000", Text("labelCharacterPrice"));
	}

	[Fact]
	public void BuyingACarTakesItsPriceAndShortOfCashOpensTheStore()
	{
		Garage();
		CashManager.instance.SetCash(2500);
		Tap("btnNext");
		// 2,500 less car 1's 2,000 leaves 500, and the car becomes playable.
		Tap("btnUnlock");
		Assert.Equal(500, Cash);
		Assert.True(CharacterSelect.instance.CanPlayWithCharacter(1));
		Assert.True(Shown("btnChoose"));

		Tap("btnNext");
		// Car 2 costs more than the 500 left, so the cash stays, the car stays locked and the coin
		// store opens while btnUnlock is still shown.
		Tap("btnUnlock");
		Assert.Equal(500, Cash);
		Assert.False(CharacterSelect.instance.CanPlayWithCharacter(2));
		Assert.True(Shown("btnBuy1"));
		Assert.True(Shown("btnUnlock"));
	}

	[Fact]
	public void ColoursPaintTheCarAndALockedOneMustBeUnlockedFor200()
	{
		Garage();
		CashManager.instance.SetCash(250);
		Tap("btnNextColor");
		Player car = CharacterSelect.instance.GetCurrentCharacterObject().GetComponent<Player>();
		// The colour index is saved per car under gcharntx0_cc. Colour 1 paints the body with red
		// 20/255, and the colour box matches it.
		Assert.Equal(1, PlayerPrefs.GetInt("gcharntx0_cc"));
		Assert.Equal(20f / 255f, car.carRenderer.material.color.r, 3);
		Assert.Equal(car.carRenderer.material.color.r, GameObject.Find("sprColorBox").GetComponent<UISprite>().color.r, 3);
		// A locked colour disables Choose, and Host.Tap reports that as text instead of acting.
		Assert.Equal("btnChoose is disabled", Host.Tap("btnChoose"));

		Tap("btnUnlockColor");
		// The colour costs 200: 250 leaves 50.
		Assert.Equal(50, Cash);
		Assert.True(CharacterSelect.instance.CanUseColor(1));
		Tap("btnChoose");
		Assert.True(Shown("btnTraffic"));
		Tap("btnBack");

		Tap("btnNextColor");
		Tap("btnUnlockColor");
		// The next colour also costs 200, more than the 50 left, so the cash stays and the store
		// opens.
		Assert.Equal(50, Cash);
		Assert.True(Shown("btnBuy1"));
		Tap("btnBack");
		// Fourteen taps stop at colour 13, and fourteen taps back stop at 0.
		for (int i = 0; i < 14; i++) Tap("btnNextColor");
		Assert.Equal(13, PlayerPrefs.GetInt("gcharntx0_cc"));
		for (int i = 0; i < 14; i++) Tap("btnPreviousColor");
		Assert.Equal(0, PlayerPrefs.GetInt("gcharntx0_cc"));

		// After a change of car, unlock buys the colour that car shows.
		CashManager.instance.SetCash(2200);
		Tap("btnNext");
		Tap("btnUnlock");
		for (int i = 0; i < 3; i++) Tap("btnNextColor");
		Tap("btnPrevious");
		Tap("btnNextColor");
		Tap("btnNext");
		// Buying car 1 took 2,200 down to 200, and car 1 was set to colour 3. The taps in between
		// change car 0's colour, yet unlock on car 1 buys colour 3 with the last 200.
		Tap("btnUnlockColor");
		Assert.True(CharacterSelect.instance.CanUseColor(3));
		Tap("btnChoose");
	}

	[Fact]
	public void UpgradesAddFiveUpToTheCarsLimitAndReachTheRace()
	{
		Garage();
		CashManager.instance.SetCash(10000);
		// Each upgrade adds 5 for 500. Speed goes from 40 to the car's limit of 65 in five taps,
		// and the sixth is refused without a charge. One handling upgrade takes 35 to 40, so six
		// paid upgrades cost 3,000.
		for (int i = 0; i < 6; i++) Tap("btnUpgradeSpeed");
		Tap("btnUpgradeHandling");
		Assert.Equal(65f, PlayerPrefs.GetFloat("car0_speed"));
		Assert.Equal(40f, PlayerPrefs.GetFloat("car0_handling"));
		Assert.Equal(10000 - 6 * 500, Cash);
		Assert.Equal(0.65f, GameObject.Find("sliderSpeed").GetComponent<UISlider>().value, 3);

		Tap("btnChoose");
		Tap("btnTraffic");
		Host.Wait(0.1f);
		// The race uses the saved stats: acceleration is speed times 0.02, so 65 gives 1.3, and
		// handling speed is handling over 100, so 40 gives 0.4.
		Assert.Equal(65 * 0.02f, Car.accelerationSpeed, 3);
		Assert.Equal(0.4f, Car.playerHandlingSpeed, 3);
	}

	[Fact]
	public void EachModeButtonLoadsTheRaceInThatModeAndBackReturns()
	{
		Garage();
		// Back from the mode choice returns to the garage.
		Tap("btnChoose");
		Tap("btnBack");
		Assert.True(Shown("btnChoose"));
		foreach (var (button, mode) in new[] { ("btnTraffic", GameModeType.Traffic), ("btnDragRace", GameModeType.DragRace),
			("btnZigZag", GameModeType.ZigZag), ("btnFuel", GameModeType.FuelPower) }) {
			Tap("btnChoose");
			Tap(button);
			Host.Wait(0.1f);
			Assert.Equal("Game", Engine.loadedLevelName);
			Assert.Equal(mode, GameMode.instance.gameMode);
			Assert.True(GameObject.Find(GameMode.instance.title).activeSelf);
			// The short wait lets the menu load before Play reopens the garage for the next mode.
			GameManager.instance.GotoMenu();
			Host.Wait(0.1f);
			Tap("btnPlay");
		}
	}

	[Fact]
	public void CoinsAreBoughtOnlyWhenPaidAndTheStoreKeepsListeningAfterItIsHidden()
	{
		Garage();
		Tap("btnBuyCoins");
		Tap("btnBuy1");
		// Unpaid purchases are logged but add no cash. PayPurchasesForTest(true) makes the later
		// ones paid.
		Assert.Contains("[billing] purchase of com.game.coins40000: unpaid", Output);
		Assert.Equal(0, Cash);
		Tap("btnRestore");
		Assert.Contains("[billing] restore", Output);
		Tap("btnBack");
		Assert.True(Shown("btnChoose"));

		Unibiller.PayPurchasesForTest(true);
		Tap("btnBuyCoins");
		Tap("btnBuy1");
		// Pack 1 pays 40,000 and the store closes back to the garage. Pack 4 adds 900,000, and
		// pack 5 unlocks the doubler and hides its button.
		Assert.Equal(40000, Cash);
		Assert.True(Shown("btnChoose"));
		Tap("btnBuyCoins");
		Tap("btnBuy4");
		Assert.Equal(940000, Cash);
		Tap("btnBuyCoins");
		Tap("btnBuy5");
		Assert.True(CashManager.instance.HasCashDoubler());
		Assert.False(Shown("btnCashDoubler"));
	}

	[Fact]
	public void OfflineTheStoreCannotBuy()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		Unibiller.PayPurchasesForTest(true);
		Garage();
		Tap("btnBuyCoins");
		Tap("btnBuy1");
		// With no network, the store sends nothing to billing even when payment is on.
		Assert.DoesNotContain("[billing]", Output);
		Assert.Equal(0, Cash);
	}

	[Fact]
	public void FreeCashPaysOnceForEachPageAndForEachVideoOnAlternateNetworks()
	{
		Garage();
		Tap("btnFreeCoins");
		Tap("btnLikeFB");
		Tap("btnFollowTwitter");
		// Each page pays 1,000 once. Its button hides and stays hidden when the panel is reopened.
		Assert.Equal(2000, Cash);
		Assert.False(Shown("btnLikeFB"));
		Assert.False(Shown("btnFollowTwitter"));
		Tap("btnBack");
		Tap("btnFreeCoins");
		Assert.False(Shown("btnLikeFB"));

		Tap("btnWatchVideo");
		Assert.Equal(2200, Cash);
		// Carriage returns are stripped so the check holds with Windows line endings. Music is
		// switched off just before the first 200 video and is back on afterwards.
		Assert.Contains("[music] off\n[ad] Chartboost rewarded video shown", Output.Replace("\r", ""));
		Assert.False(SoundManager.musicMuted);
		Tap("btnWatchVideo");
		Assert.Equal(2400, Cash);
		// The second video pays another 200 through AdColony, as the networks alternate.
		Assert.Contains("[ad] AdColony video shown", Output);
		Assert.False(SoundManager.musicMuted);
	}
}
