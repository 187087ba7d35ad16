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
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("SoundEffect", soundEffect);
		GameControl.PlayerBike = bike;
		GameGUI.gameOver = GameGUI.gameWin = false;
		Program.Load(level);
	}

	static void Play(params string[] lines)
	{
		foreach(string line in lines)
			Program.Step(line);
	}

	static GameObject Bike { get { return GameObject.Find(GameControl.PlayerBike); } }

	[Fact]
	public void LevelStartKeepsOnlyTheChosenBikeWithItsLimits()
	{
		Start(3, "Bike2", "False");
		Play("0.02");

		Assert.Equal(new[] { "Bike2" }, Engine.objects.Where(o => o.name.StartsWith("Bike") && o.activeSelf).Select(o => o.name));
		Assert.Same(Bike.transform, SmoothFollow.target);
		Assert.Equal(70, GameControl.NormalSpeed);
		Assert.Equal(90, GameControl.TopSpeed);
		Assert.Equal(120, GameGUI.TotalTime);
		Assert.Equal(2, PlayerPrefs.GetFloat("Minute1"));
		Assert.Equal(0, PlayerPrefs.GetFloat("Second1"));
		Assert.True(AudioListener.pause);
		Assert.All(Engine.objects.Where(o => o.name == "Wolf"), w => Assert.Equal("run", w.animation.playing));
	}
}
