/*
 * Holds shared static left and right edge positions; screenWidth returns their truncated
 * difference plus one.
 */
using UnityEngine;

public class ScreenScaler : MonoBehaviour
{

	public static float left, right;

	public static int screenWidth ()
	{
		return (int)(right - left) + 1;
	}
}
