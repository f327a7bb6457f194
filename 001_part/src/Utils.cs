using UnityEngine;

public class Utils {
	/// <summary>
	/// Scales a length in pixels of the 800-pixel-wide reference screen to the real screen width.
	/// </summary>
	public static float getX(float x) {
		return x * Screen.width / 800f;
	}
}
