/*
 * Plays races through the host in each game mode by tapping buttons, placing cars directly and
 * waiting in game time. It checks speeds, obstacle recycling, scores and payouts, tutorials,
 * pause, the game-over panel with its ad and rating prompt, and the car's sound, tyres, sensor and
 * camera. Car, Obstacles, Drive and WaitFor come from the shared base, and
 * GameManager.instance.gameState tells when a race is over.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	/// <summary>
	/// Most tests wait on this until a race ends.
	/// </summary>
	static bool Over { get { return GameManager.instance.gameState == GameState.GameOver; } }

	[Fact]
	public void TheFirstRaceInAModeStartsWithItsTutorialAndLaterOnesStraightAway()
	{
		// Car 0's saved colour settings must carry into the race; with these values the car's blue
		// channel is 200/255.
		PlayerPrefs.SetInt("gcharntx0_cc", 3);
		PlayerPrefs.SetInt("gcharntx0_c3", 235);
		Race("btnTraffic", false);
		// Four ground pieces are active and twenty obstacle cars are spawned, while the tutorial
		// holds the game in the Menu state.
		Assert.Equal(4, Engine.Live().Count(g => g.name == "Ground" && g.activeInHierarchy && Engine.InScene(g)));
		Assert.Equal(20, Obstacles().Count);
		Assert.Equal("Car0", Car.name);
		Assert.Equal(200f / 255f, Car.carRenderer.material.color.b, 3);
		Assert.Equal(GameState.Menu, GameManager.instance.gameState);
		Assert.True(Shown("labelTutorial1"));

		Tap("btnTutorialLeft");
		// Start appears only after both the left and the right tutorial steps.
		Assert.False(Shown("btnTutorialStart"));
		Tap("btnTutorialRight");
		Tap("btnTutorialStart");
		Assert.Equal(GameState.Playing, GameManager.instance.gameState);
		Assert.Contains("[record] started", Output);
		Host.Wait(1);
		// After a second, the camera trails the car by 1 to 10 units.
		Assert.InRange(Car.GetPosition().z - GameObject.Find("Camera").transform.position.z, 1f, 10f);

		GameManager.instance.GotoMenu();
		Host.Wait(0.1f);
		Tap("btnPlay");
		Tap("btnChoose");
		Tap("btnTraffic");
		Host.Wait(0.1f);
		// A second traffic race skips the tutorial because it was marked seen.
		Assert.Equal(GameState.Playing, GameManager.instance.gameState);
		Assert.False(Shown("labelTutorial1"));
	}

	[Fact]
	public void TrafficSpeedsUpRecyclesWhatIsPassedAndEndsAtACrash()
	{
		Race("btnTraffic");
		Player nearest = Obstacles().OrderBy(o => o.GetPosition().z).First();
		GameObject ground = Engine.Live().Where(g => g.name == "Ground" && Engine.InScene(g)).OrderBy(g => g.transform.position.z).First();
		float speed = Car.playerSpeed;
		Host.Wait(2);
		Assert.True(Car.playerSpeed > speed);
		Drive(20);
		Assert.Equal(GameState.Playing, GameManager.instance.gameState);
		// After 20 seconds, most of the 20 obstacles are still ahead of the car.
		Assert.True(Obstacles().Count(o => o.GetPosition().z > Car.GetPosition().z) >= 18);
		// What was passed is despawned and spawned again ahead, so the pool stays small.
		Assert.True(nearest.gameObject.activeSelf && nearest.GetPosition().z > Car.GetPosition().z);
		Assert.True(ground.activeSelf && ground.transform.position.z > Car.GetPosition().z);
		// The CPU players in the scene stay between 20 and 26, so passed cars are reused rather
		// than piling up.
		Assert.InRange(Engine.Live().Count(g => Engine.InScene(g) && g.GetComponent<Player>() is Player p && p.isCPU), 20, 26);
		// Two traffic cars that touch stop, and the race goes on.
		Player[] far = Obstacles().Where(o => o.GetPosition().z > Car.GetPosition().z + 60).OrderBy(o => o.GetPosition().z).Take(2).ToArray();
		// Moving the farther car onto the nearer one makes them touch, and the nearer one, far[0],
		// drops to speed 0.
		far[1].SetPosition(far[0].GetPosition());
		Host.Wait(0.1f);
		Assert.Equal(GameState.Playing, GameManager.instance.gameState);
		Assert.Equal(0f, far[0].playerSpeed);

		WaitFor(() => Over, 60);
		Host.Wait(3);
		Assert.Equal(1, Count("[sfx] crash"));
		Assert.Equal(1, PlayerPrefs.GetInt("timesgameover"));
		// The score label is the distance with thousands separators, and float.Parse reads it back
		// because its default style allows them. Cash is the score over 80 and the coin label is
		// its whole part: a score of 4,000 pays 50.
		Assert.Equal(Car.currentDistance.ToString("N0"), Text("labelGameOverScore"));
		float coins = float.Parse(Text("labelGameOverScore")) / 80f;
		Assert.Equal(coins, Cash, 2);
		Assert.Equal(((int)coins).ToString(), Text("labelGameOverCoins"));
	}

	[Fact]
	public void LaneChangesStopAtTheEdges()
	{
		Race("btnTraffic");
		Tap("btnRight");
		// The car starts at the right edge, so Right plays no handling sound; Left does.
		Assert.Equal(0, Count("[sfx] handling"));
		Tap("btnLeft");
		Assert.Equal(1, Count("[sfx] handling"));
		Host.Wait(2);
		// Two seconds after the Left tap, the car sits at limitLeft, where MoveLeft returns false
		// and MoveRight true.
		Assert.Equal(GameManager.instance.limitLeft, Car.GetPosition().x);
		Assert.False(Car.MoveLeft());
		Assert.True(Car.MoveRight());
	}

	[Fact]
	public void ZigZagPlaysByTheSameRulesWithItsOwnSettings()
	{
		Race("btnZigZag", false);
		Assert.Equal(GameModeType.ZigZag, GameMode.instance.gameMode);
		Tap("btnTutorialLeft");
		Tap("btnTutorialRight");
		Tap("btnTutorialStart");
		// Tutorials are tracked per mode: finishing the zig-zag one sets only tutZigZag.
		Assert.Equal(1, PlayerPrefs.GetInt("tutZigZag"));
		Assert.Equal(0, PlayerPrefs.GetInt("tutTraffic"));
		// ZigZag starts at speed 30 and speeds up during the race.
		Assert.Equal(30f, Car.initSpeed);
		Drive(3);
		Assert.True(Car.playerSpeed > 30f);
		WaitFor(() => Over, 60);
		Host.Wait(3);
		Assert.True(Shown("btnPlayAgain"));
		Assert.Equal(Car.currentDistance.ToString("N0"), Text("labelGameOverScore"));
	}

	[Fact]
	public void FuelAcceleratesWhileItLastsRefillsFromAGallonAndEndsWhenTheCarStops()
	{
		Race("btnFuel", false);
		Tap("btnTutorialLeft");
		Tap("btnTutorialRight");
		Tap("btnTutorialStart");
		// While fuel lasts the car gains past 30; two seconds later it is slower as the fuel runs
		// out.
		Drive(4.5f);
		float full = Car.playerSpeed;
		Assert.True(full > 30f);
		Drive(2);
		Assert.True(Car.playerSpeed < full);

		Player gallon = Obstacles().First(o => o.name == "Gallon");
		// A gallon placed 6 ahead is picked up within a second with the powerup sound, and the car
		// speeds up again.
		gallon.SetPosition(Car.GetPosition() + new Vector3(0, 0, 6));
		Host.Wait(1);
		Assert.Equal(1, Count("[sfx] powerup"));
		float refilled = Car.playerSpeed;
		Drive(2);
		Assert.True(Car.playerSpeed > refilled);

		// Drive is called on each poll so the car keeps going until the fuel ends. The race ends
		// at speed 0 with no crash.
		WaitFor(() => { Drive(0.5f); return Over; }, 60);
		Assert.Equal(0f, Car.playerSpeed);
		Assert.Equal(0, Count("[sfx] crash"));
	}

	[Fact]
	public void FuelWidensTheGapsFurtherOn()
	{
		Race("btnFuel");
		GameModeFuel fuel = (GameModeFuel)GameMode.instance;
		Assert.Equal(45f, fuel.obstacleDistanceMax);
		// At z 1010, the largest gap between obstacles grows from 45 to 55.
		Car.SetPosition(new Vector3(Car.GetPosition().x, 0, 1010));
		Host.Wait(0.5f);
		Assert.Equal(55f, fuel.obstacleDistanceMax);
	}

	[Fact]
	public void DragRaceAcceleratesOnAlternateTapsAndAWinMovesToTheNextOpponent()
	{
		PlayerPrefs.SetInt("tutDragRace", 1);
		Garage();
		Host.Wait(60);
		Tap("btnChoose");
		Tap("btnDragRace");
		Host.Wait(0.1f);
		// A drag race has a single obstacle, the opponent, and the first one is Car0.
		Assert.Equal("Car0", Obstacles().Single().name);
		float speed = Car.playerSpeed;
		Tap("btnLeft");
		Tap("btnLeft");
		// Two taps on the same side add only one acceleration step; alternating taps keep adding.
		Assert.Equal(speed + Car.accelerationSpeed, Car.playerSpeed, 3);
		for (int i = 0; i < 20; i++) {
			Tap("btnRight");
			Tap("btnLeft");
		}
		float top = Car.playerSpeed;
		WaitFor(() => Over, 30);
		Host.Wait(3);
		Assert.True(GameMode.instance.PlayerWonGame());
		Assert.Equal(1, PlayerPrefs.GetInt("cuopDragRace"));
		int score = PlayerPrefs.GetInt("scrDragRace");
		// The win score is the top speed times 2.5, at most 20 under it: a top speed of 100 gives
		// 230 to 250. The win moves cuopDragRace to 1, pays the score over 80 and shows its whole
		// part.
		Assert.InRange(score, top * 2.5f - 20, top * 2.5f);
		Assert.Equal(score.ToString("N0"), Text("labelWinScore"));
		Assert.Equal(score / 80f, Cash, 2);
		Assert.Equal((score / 80).ToString(), Text("labelWinCoins"));

		Tap("btnNext");
		Host.Wait(0.1f);
		// start backs off the 0.1 seconds already waited, so length covers the whole race.
		float start = Time.time - 0.1f, lostTop = 0;
		Assert.Equal("Car1", Obstacles().Single().name);
		WaitFor(() => { lostTop = Math.Max(lostTop, Car.playerSpeed); return Over; }, 40);
		float length = Time.time - start;
		Host.Wait(3);
		Assert.False(GameMode.instance.PlayerWonGame());
		// A loss adds its own top speed * 2.5 less its length to the running score.
		Assert.InRange(PlayerPrefs.GetInt("scrDragRace") - score, lostTop * 2.5f - length - 2, lostTop * 2.5f - length + 1);
		Assert.True(Shown("btnPlayAgain"));
		// A loss keeps the opponent counter at 1.
		Assert.Equal(1, PlayerPrefs.GetInt("cuopDragRace"));
	}

	[Fact]
	public void BeatingTheTwelfthOpponentIsAWinAndNextRacesItAgain()
	{
		Race("btnDragRace");
		PlayerPrefs.SetInt("cuopDragRace", 11);
		GameManager.instance.PlayNext();
		Host.Wait(0.1f);
		Assert.Equal("Car11", Obstacles().Single().name);
		// 150 alternating pairs are enough to beat Car11 over a race of at least 400.
		for (int i = 0; i < 150; i++) {
			Tap("btnRight");
			Tap("btnLeft");
		}
		WaitFor(() => Over, 30);
		Assert.True(GameManager.instance.player1.currentDistance >= 400);
		Assert.True(GameMode.instance.PlayerWonGame());
		// Past the twelfth opponent the counter stays at 11, so Next races Car11 again.
		Assert.Equal(11, PlayerPrefs.GetInt("cuopDragRace"));
		Host.Wait(3);
		Tap("btnNext");
		Host.Wait(0.1f);
		Assert.Equal("Car11", Obstacles().Single().name);
	}

	[Fact]
	public void PauseFreezesTheRaceAndTheRecordingUntilContinue()
	{
		Race("btnTraffic");
		Host.Wait(1);
		Tap("btnPause");
		Tap("btnPause");
		float z = Car.GetPosition().z;
		Host.Wait(1);
		// After the two Pause taps the race is still frozen: the car keeps its z, timeScale is 0
		// and the last log line is the recording pause.
		Assert.Equal(z, Car.GetPosition().z);
		Assert.Equal(0f, Time.timeScale);
		Assert.EndsWith("[record] paused\n", Output.Replace("\r", ""));
		Tap("btnContinue");
		Host.Wait(0.5f);
		Assert.True(Car.GetPosition().z > z);
		Assert.Contains("[record] resumed", Output);
		Assert.False(Shown("btnContinue"));

		Tap("btnPause");
		Tap("btnMenu");
		Assert.Equal("Menu", Engine.loadedLevelName);
		// Leaving through Menu from the pause panel restores timeScale to 1.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void GameOverSharesPlaysAgainAndShowsAnAdEveryOtherLoss()
	{
		Race("btnTraffic");
		Drive(10);
		WaitFor(() => Over, 60);
		Host.Wait(3);
		Tap("btnShare");
		Assert.Contains("[url] https://www.facebook.com/dialog/feed?", Output);
		// The share text is the score label followed by the hashtag and the mode name, escaped
		// into the dialog address.
		Assert.Contains(Uri.EscapeDataString(Text("labelGameOverScore") + " on #overstreet Traffic"), Output);
		Tap("btnShareVideo");
		Assert.Contains("[record] playing the last recording", Output);
		Assert.Equal(1, Count("[ad] Chartboost interstitial shown"));

		Tap("btnPlayAgain");
		Host.Wait(0.1f);
		Assert.Equal(GameState.Playing, GameManager.instance.gameState);
		WaitFor(() => Over, 60);
		Host.Wait(3);
		// The second loss adds one more interstitial to the count, with timestoshowgoads set to 2
		// by boot.
		Assert.Equal(2, Count("[ad] Chartboost interstitial shown"));
		Tap("btnMenu");
		Assert.Equal("Menu", Engine.loadedLevelName);
	}

	[Fact]
	public void RatingUnlocksCarOneAndGoesOnToTheResultOnce()
	{
		// ptTraffic 2 makes the rating prompt appear at game over in place of the result.
		PlayerPrefs.SetInt("ptTraffic", 2);
		Race("btnTraffic");
		WaitFor(() => Over, 60);
		Host.Wait(1);
		Assert.True(Shown("btnRate"));
		Assert.False(Shown("btnPlayAgain"));
		Tap("btnRate");
		Host.Wait(3);
		Assert.Contains("[url] https://play.google.com/store/apps/details", Output);
		// Rating opens the store page and writes 538 to gcharntx1, then the result runs once: one
		// game over is counted, the cash is paid once and ptTraffic stays at 2.
		Assert.Equal(538, PlayerPrefs.GetInt("gcharntx1"));
		Assert.Equal(1, PlayerPrefs.GetInt("timesgameover"));
		Assert.Equal(float.Parse(Text("labelGameOverScore")) / 80f, Cash, 2);
		Assert.Equal(2, PlayerPrefs.GetInt("ptTraffic"));
	}

	[Fact]
	public void CancellingGoesOnToTheResultAndBelowTheCountNoPromptShows()
	{
		PlayerPrefs.SetInt("ptTraffic", 2);
		Race("btnTraffic");
		WaitFor(() => Over, 60);
		Host.Wait(1);
		Tap("btnCancel");
		Host.Wait(3);
		Assert.True(Shown("btnPlayAgain"));
		// Cancel goes on to the result without writing the car-one value.
		Assert.NotEqual(538, PlayerPrefs.GetInt("gcharntx1"));

		PlayerPrefs.SetInt("ptTraffic", 0);
		Tap("btnPlayAgain");
		Host.Wait(0.1f);
		WaitFor(() => Over, 60);
		Host.Wait(1);
		Assert.False(Shown("btnRate"));
		// From 0, the game over only raises ptTraffic to 1 and shows no prompt.
		Assert.Equal(1, PlayerPrefs.GetInt("ptTraffic"));
	}

	[Fact]
	public void EnginePitchTiresRaysAndCameraFollowTheCar()
	{
		Race("btnTraffic");
		Host.Wait(2);
		// Below the top band, pitch is the speed over 40 plus 1: speed 20 gives 1.5.
		Assert.Equal(Car.playerSpeed / 40f + 1f, Car.audio.pitch, 3);
		// At or past the last gear the top band is used.
		float speed = Car.playerSpeed;
		Car.maxSpeed = Car.playerSpeed = 200;
		Host.Wait(0.05f);
		Assert.Equal(2f, Car.audio.pitch, 3);
		Car.maxSpeed = 180;
		Car.playerSpeed = speed;
		CarBehavior behavior = Car.GetComponent<CarBehavior>();
		Quaternion tire = behavior.tireFrontLeft.localRotation;
		Host.Wait(0.1f);
		// The tyres spin with speed, so the front-left local rotation changes within 0.1 seconds.
		Assert.NotEqual(tire.x, behavior.tireFrontLeft.localRotation.x);

		// longRayBraking is private, so reflection reads it. It is 0 on a clear road and above 0
		// once a car sits 8 ahead of the sensor and half a unit lower.
		FieldInfo braking = typeof(CarBehavior).GetField("longRayBraking", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Equal(0f, braking.GetValue(behavior));
		Player ahead = Obstacles().OrderBy(o => o.GetPosition().z).First();
		ahead.SetPosition(behavior.sensorTransform.position + new Vector3(0, -0.5f, 8f));
		Host.Wait(0.05f);
		Assert.True((float)braking.GetValue(behavior) > 0f);

		WaitFor(() => Over, 5);
		FollowCamera camera = GameObject.Find("Camera").GetComponent<FollowCamera>();
		Host.Wait(0.2f);
		// Once the race is over, the camera stops following and its pitch settles between 0 and 6
		// degrees.
		Assert.False(camera.followingTarget);
		Assert.InRange(camera.transform.localEulerAngles.x, 0f, 6f);
	}
}
