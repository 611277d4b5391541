/// <summary>
/// The game's shared settings and the run's tally of coins and score.
/// </summary>
public class GameControl {
	// Names of the rider's bike and of the track, which holds Colliders/RoadCollider.
	public static string PlayerBike = "PlayerBike";
	public static string ActiveTrack = "Bridge";
	// z a traffic car covers before its lane change.
	public static float distanceToCover = 50f;
	// A vehicle sleeps until the rider is this near, and hides once the rider is this far ahead.
	public static float viewDistance = 100f;
	public static float destroyAfterDistance = 30f;

	private static GameControl instance;
	public int coins;
	public int score;

	public static GameControl GetInstance() {
		if (instance == null)
			instance = new GameControl();
		return instance;
	}

	public void AddCoins() {
		coins++;
	}

	public void AddScore(int points) {
		score += points;
	}
}
