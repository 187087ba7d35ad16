// What the menu chose for the level: the bike and its speed limits.
public class GameControl
{
	// The name of the bike object that the menu picked.
	public static string PlayerBike;

	public static float NormalSpeed;
	public static float TopSpeed;

	private static GameControl instance;

	public static GameControl GetInstance()
	{
		if(instance == null)
			instance = new GameControl();
		return instance;
	}

	public void SetSpeedLimits(float normal, float top)
	{
		NormalSpeed = normal;
		TopSpeed = top;
	}
}
