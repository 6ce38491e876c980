using UnityEngine;

//flags raised by the gameplay scene's on-screen buttons and consumed by GameInput
public class GamePlayScreen
{
	public static bool Parachute;
	public static bool Graffiti;
	public static bool ThumbUp;
	public static bool ThumbDn;
}
