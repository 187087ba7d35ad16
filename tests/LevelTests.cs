/*
 * Drives whole levels through Program.Load and Program.Step with the input lines a player would
 * type, then checks the game's statics, the player bike's components and what the last frame's
 * OnGUI drew. Start clears PlayerPrefs, sets the sound option and the bike, clears GameGUI's two
 * flags and loads a new scene; other statics such as Time.timeScale are not reset there. A tap is
 * a line holding touch=X,Y followed by any other line, because the button only sees the touch end
 * on the first frame of that next line. Line durations add up, so Play("5", "0.1 X") presses X 5
 * seconds after the load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the level through the start, with input lines as a player types them.
public class LevelTests
{
	// Loads the level as the menus leave it.
	static void Start(int level, string bike, string soundEffect = "True")
	{
		// Clearing PlayerPrefs keeps best times such as Minute1 and Second1 from leaking between
		// tests.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("SoundEffect", soundEffect);
		GameControl.PlayerBike = bike;
		// Both flags are statics that Program.Load leaves alone.
		GameGUI.gameOver = GameGUI.gameWin = false;
		Program.Load(level);
	}

	static void Play(params string[] lines)
	{
		foreach(string line in lines)
			Program.Step(line);
	}

	/// <summary>
	/// Looked up on every use, because a step can reload the scene and replace the bike.
	/// </summary>
	static GameObject Bike { get { return GameObject.Find(GameControl.PlayerBike); } }
	static PlayerCar_Script Car { get { return Bike.GetComponent<PlayerCar_Script>(); } }

	// What the last frame's OnGUI drew with that texture, text or background.
	static GUIDrawn Drawn(string name)
	{
		// Searches only the final frame of the last line, so anything drawn earlier in that line
		// gives null.
		return GUI.drawn.Find(d => d.what == name || d.background == name);
	}

	[Fact]
	public void LevelStartKeepsOnlyTheChosenBikeWithItsLimits()
	{
		Start(3, "Bike2", "False");
		// One frame is enough for every active script to run Start and Update once.
		Play("0.02");

		Assert.Equal(new[] { "Bike2" }, Engine.objects.Where(o => o.name.StartsWith("Bike") && o.activeSelf).Select(o => o.name));
		Assert.Same(Bike.transform, SmoothFollow.target);
		Assert.Equal(70, GameControl.NormalSpeed);
		Assert.Equal(90, GameControl.TopSpeed);
		Assert.Equal(120, GameGUI.TotalTime);
		// Two minutes and zero seconds is the 120-second TotalTime asserted above.
		Assert.Equal(2, PlayerPrefs.GetFloat("Minute1"));
		Assert.Equal(0, PlayerPrefs.GetFloat("Second1"));
		Assert.True(AudioListener.pause);
		Assert.All(Engine.objects.Where(o => o.name == "Wolf"), w => Assert.Equal("run", w.animation.playing));
	}

	[Fact]
	public void CountdownShowsEachImageThenStartsTheRace()
	{
		Start(3, "Bike1");
		Play("0.5");
		Assert.NotNull(Drawn("8"));
		// 3.5 seconds after the load, the last countdown image is showing and the race has not
		// started yet.
		Play("3");
		Assert.NotNull(Drawn("Go 1"));
		Assert.Null(Drawn("8"));
		Assert.False(PlayerCar_Script.Race);

		// The race starts somewhere between 3.5 and 4.5 seconds.
		Play("1");
		Assert.True(PlayerCar_Script.Race);
		Assert.Equal("Race", Bike.animation.playing);
		Assert.Equal(WrapMode.Loop, Bike.animation["Race"].wrapMode);
		Assert.Equal(1.5f, Bike.animation["Race"].speed);
		Assert.Equal("EngineIdle", Bike.audio.clip.name);
		Assert.True(Bike.audio.isPlaying);
	}

	[Fact]
	public void HudShowsClockBestTimeNeedleAndBoost()
	{
		Start(3, "Bike1");
		Play("64.5");
		Assert.NotNull(Drawn("01:00"));
		Assert.NotNull(Drawn("BT: 02:00"));
		Assert.NotNull(Drawn("Boost"));

		// 1040,176 is where the boost button is held in these tests.
		Play("0.1 speed=100 touch=1040,176");
		// At speed 100 the needle turns 100 × 1.28 − 140 = −12 degrees.
		Assert.Equal(100 * 1.28f - 140, Drawn("SpeedNeddle").angle, 3);
		Assert.NotNull(Drawn("Boost SLC"));
	}

	[Fact]
	public void DriveSetsTorqueBySpeedAndShiftsGearsByRpm()
	{
		Start(4, "Bike1");
		Play("4.5 speed=10");
		// At speed 10 in gear 0, whose ratio is 4.3 as Program sets it, the torque is −600 / 4.3 ≈
		// −139.53.
		Assert.Equal(-600 / 4.3f, Car.Front.motorTorque, 3);
		Play("0.1 speed=60");
		Assert.Equal(0, Car.Front.motorTorque);

		Play("0.1 rpm=800");
		Assert.Equal(1, Car.CurrentGear);
		Play("0.1 rpm=1200");
		Assert.Equal(2, Car.CurrentGear);
		Play("0.1 rpm=300");
		Assert.Equal(0, Car.CurrentGear);
		// 300 × 4.3 / 3000 + 1 = 1.43.
		Assert.Equal(300 * 4.3f / 3000 + 1, Bike.audio.pitch, 3);
		// 800 rpm in gear 0 takes the pitch to 2.15 on the frame before it shifts.
		Play("0.02 rpm=800");
		Assert.Equal(2, Bike.audio.pitch);

		Assert.Equal(0.075f, Car.Front.sidewaysFriction.stiffness);
		Assert.Equal(0.07f, Car.Back.sidewaysFriction.stiffness);
	}

	[Fact]
	public void SteerSnapsPastFiveAndTiltWinsOverTheAxis()
	{
		Start(3, "Bike1");
		// The first line waits out the countdown; 0.5 would give (320/35 + 2) × 0.5 ≈ 5.57, and
		// past 5 the angle is asserted as a flat 15.
		Play("5", "0.1 steer=0.5");
		Assert.Equal(15, Car.Front.steerAngle);
		Assert.Equal("Left Turn", Bike.animation.playing);
		Play("0.1 steer=-0.5");
		Assert.Equal(-15, Car.Front.steerAngle);
		Assert.Equal("Right Trun", Bike.animation.playing);
		Play("0.1 steer=0.2");
		// (9.143 + 2) × 0.2 ≈ 2.229 degrees.
		Assert.Equal((320 / 35f + 2) * 0.2f, Car.Front.steerAngle, 3);
		// tilt −0.2 gives −2.229 even though the steer axis is at full 1.
		Play("0.1 tilt=-0.2 steer=1");
		Assert.Equal((320 / 35f + 2) * -0.2f, Car.Front.steerAngle, 3);
	}

	[Fact]
	public void BrakePedalBrakesWhileHeld()
	{
		Start(3, "Bike1");
		// 640,360 is the middle of the screen, not the brake, so no brake torque follows.
		Play("5", "0.1 rpm=100 touch=640,360");
		Assert.Equal(0, Car.Front.brakeTorque);

		Play("0.1 touch=100,50");
		Assert.Equal(150, Car.Front.brakeTorque);
		// A line without a touch ends the held touch, and the brake torque drops back to 0.
		Play("0.1");
		Assert.Equal(0, Car.Front.brakeTorque);
		Assert.Null(GameObject.Find("light_glows"));
	}

	[Fact]
	public void BoostHeatsTheEngineUntilTheBikeBurns()
	{
		Start(3, "Bike1");
		// The first line lets the countdown pass; then boost is held for 2 seconds.
		Play("4", "2 touch=1040,176");
		Assert.True(GameGUI.CarTempurature > 19);

		Play("8.4 touch=1040,176");
		Assert.Equal(1, GameGUI.demageCount);
		Assert.True(GameGUI.tempIcon);
		Play("0.02");
		Assert.False(GameGUI.tempIcon);

		int blinks = 0;
		// Counts changes of tempIcon until time slows, and stops at 10 changes so the loop cannot
		// run on if it never slows.
		for(bool icon = false; Time.timeScale == 1 && blinks < 10; )
		{
			Play("0.02 touch=1040,176");
			if(GameGUI.tempIcon != icon)
			{
				blinks++;
				icon = GameGUI.tempIcon;
			}
		}
		Assert.Equal(4, blinks);
		Assert.Equal(5, GameGUI.demageCount);
		Assert.Equal(0.2f, Time.timeScale);
		Assert.All(Car.mainRenderer.materials, m => Assert.Equal("ScorchedEarth", ((Texture)m.values["_MainTex"]).name));
		Assert.False(GameGUI.gameOver);

		// At timeScale 0.2, 5.1 seconds run 255 frames of 0.004 scaled seconds, 1.02 seconds of
		// game time.
		Play("5.1 touch=1040,176");
		Assert.True(GameGUI.gameOver);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void AttackPunchesAndKicks()
	{
		Start(3, "Bike1");
		Play("5", "0.1 X");
		Assert.Equal("Left Punch", Bike.animation.playing);
		Play("0.1 touch=141,175", "0.02");
		Assert.Equal("Right Kick", Bike.animation.playing);
		Assert.Equal(1.85f, Bike.animation["Right Kick"].speed);
		Play("0.1 Z");
		Assert.Equal(1.5f, Bike.animation["Right Kick"].speed);
	}

	[Fact]
	public void CrashesSoundAtMostEveryThreeSecondsAndTheRockKills()
	{
		Start(3, "Bike1");
		// The hits land at about 5, 6, 9 and 9.02 seconds after the load, and only two of the four
		// start the Crash sound.
		Play("5", "1 hit=Collider", "3 hit=Collider", "0.02 hit=Collider");
		Assert.Equal(2, Bike.audio.started.Count(c => c == "Crash"));

		Play("0.02 hit=RockMesh");
		Assert.Equal("Dead", Bike.animation.playing);
		Play("2.9");
		Assert.False(GameGUI.gameOver);
		// Game over comes between 2.9 and 3.1 seconds after the rock.
		Play("0.2");
		Assert.True(GameGUI.gameOver);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TimeLimitEndsTheGame()
	{
		Start(3, "Bike1");
		// 123.9 seconds is still inside the limit; 0.2 more passes it.
		Play("123.9");
		int asked = AdsManager.interstitials;
		Assert.False(GameGUI.gameOver);

		Play("0.2");
		Assert.True(GameGUI.gameOver);
		Assert.True(AdsManager.interstitials > asked);
		Assert.NotNull(Drawn("00:00"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(5, Bike.audio.started.Count(c => c == "TickTock"));
	}

	[Fact]
	public void LevelSixHasASixtySecondLimit()
	{
		Start(6, "Bike1");
		// Level 6 shows a one-minute best time and ends 64.1 seconds after the load.
		Play("54");
		Assert.True(PlayerCar_Script.Race);
		Assert.NotNull(Drawn("BT: 01:00"));
		Play("10.1");
		Assert.True(GameGUI.gameOver);
	}

	[Fact]
	public void FinishWinsTheLevelAndKeepsTheBestTime()
	{
		Start(3, "Bike1");
		// Reaching the finish during the countdown does not win.
		Play("1 finish");
		Assert.False(GameGUI.gameWin);

		Play("33.5", "0.02 finish");
		Assert.True(GameGUI.gameWin);
		Assert.False(PlayerCar_Script.Race);
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Drawn("level Completed"));
		// 648,288 restarts the level; the best time saved then is 30 seconds.
		Play("0.1 touch=648,288", "0.04");
		Assert.NotNull(Drawn("BT: 00:30"));

		// A slower second run followed by 392,288 moves on to level 4 and still keeps the
		// 30-second best time.
		Play("45", "0.02 finish", "0.1 touch=392,288", "0.04");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.InRange(PlayerPrefs.GetFloat("Second1"), 30, 31);

		Start(6, "Bike1");
		Play("10", "0.02 finish");
		Assert.NotNull(Drawn("BT: 00:06"));
		// On level 6 the same button leads to the main menu.
		Play("0.1 touch=392,288", "0.02");
		Assert.True(Program.mainMenu);
	}

	[Fact]
	public void PauseStopsTheRaceUntilResumeRestartOrMenu()
	{
		Start(3, "Bike1");
		// 1190,649 is the pause button near the top-right corner, counted from the bottom.
		Play("10", "0.1 touch=1190,649", "0.02");
		Assert.Equal(1, PlayerPrefs.GetInt("AdsCallhyzap"));
		Assert.NotNull(Drawn("Pause DLG"));
		Assert.True(AudioListener.pause);
		float clock = GameGUI.timmer;
		Play("2");
		// While paused, the clock does not advance over 2 seconds.
		Assert.Equal(clock, GameGUI.timmer);

		// 392,288 resumes the race.
		Play("0.1 touch=392,288", "0.1");
		Assert.True(PlayerCar_Script.Race);
		Assert.True(GameGUI.timmer > clock);

		// Cleared so the next assertion shows that Escape set the module.
		AppTrackerAndroid.module = null;
		Play("0.02 Escape");
		Assert.Equal("inapp", AppTrackerAndroid.module);
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Drawn("Pause DLG"));
		Play("0.1 touch=648,288", "0.04");
		// The reload happens partway through the line, so little time has passed since the level
		// load.
		Assert.True(Time.timeSinceLevelLoad < 0.1f);
		Assert.Equal(0, GameGUI.timmer);

		// 904,288 is the pause dialog's menu button.
		Play("0.02 Escape", "0.1 touch=904,288", "0.02");
		Assert.True(Program.mainMenu);
	}

	[Fact]
	public void GameOverScreenRestartsOrGoesToTheMenu()
	{
		Start(3, "Bike1");
		Play("5", "0.02 hit=RockMesh", "3.1");
		Assert.NotNull(Drawn("Game OVER"));
		// On the game-over screen 456,288 restarts and 802,288 goes to the menu.
		Play("0.1 touch=456,288", "0.02");
		Assert.False(GameGUI.gameOver);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Time.timeSinceLevelLoad < 0.1f);

		Play("5", "0.02 hit=RockMesh", "3.1", "0.1 touch=802,288", "0.02");
		Assert.True(Program.mainMenu);
		Assert.False(GameGUI.gameOver);
	}

	[Fact]
	public void WheelsSitOnTheGroundSpinSteerAndSkid()
	{
		Start(3, "Bike1");
		// Raised to 5, the back collider's ray of 0.3 + 0.5 = 0.8 misses the ground, so that wheel
		// hangs at 5 − 0.3 = 4.7, while the front one rests at radius 0.5.
		Car.Back.transform.position = new Vector3(0, 5, -1);
		Play("5", "0.02 steer=0.5");
		Transform front = GameObject.Find("FrontWheel").transform;
		Assert.Equal(0.5f, front.position.y, 3);
		Assert.Equal(5 - 0.3f, GameObject.Find("BackWheel").transform.position.y, 3);
		// sin 15° ≈ 0.259, the front wheel turned by the 15-degree steer.
		Assert.Equal(0.259f, front.forward.x, 3);

		// 49 frames of 250 rpm turn it 1470 degrees before the last frame places it.
		Play("1 rpm=250");
		// 1470 = 4 × 360 + 30, and sin 30° = 0.5.
		Assert.Equal(-0.5f, front.forward.y, 3);

		Play("0.1 slip=1");
		Assert.Equal(0, Engine.objects.Count(o => o.name == "Skidmark(Clone)"));
		Play("0.1 slip=3");
		// Slip 3 leaves one skid mark per frame, 5 in 0.1 seconds; slip 1 leaves none.
		Assert.Equal(5, Engine.objects.Count(o => o.name == "Skidmark(Clone)"));
	}

	[Fact]
	public void CameraFollowsTheChosenBike()
	{
		Start(3, "Bike3");
		// Turned 90 degrees about y, the bike faces +x, so the camera's target point lies at x =
		// −6 and y = 3.
		Bike.transform.rotation = Quaternion.Euler(0, 90, 0);
		Play("0.02");
		Vector3 camera = GameObject.Find("Main Camera").transform.position;
		// After one frame the camera has moved only 6% of the way: −30 + 30 × 0.06 = −28.2.
		Assert.True(camera.z < -20);

		Play("5");
		camera = GameObject.Find("Main Camera").transform.position;
		Assert.True(camera.x < -1 && camera.y > 1 && System.Math.Abs(camera.z) < 0.1f);
		Assert.Equal(Bike.transform.forward.x, GameObject.Find("Main Camera").transform.forward.x, 3);
	}
}
