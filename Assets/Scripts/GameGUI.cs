/// <summary>
/// The rider's on-screen controls. isBreaked is true while the rider brakes.
/// </summary>
public class GameGUI : UnityEngine.MonoBehaviour {
	public static bool isBreaked;
}
