using UnityEngine;

/// <summary>
/// Screen ratio in lowest terms, e.g. 1920x1080 gives (16, 9) and 1024x768 gives (4, 3).
/// </summary>
public static class AspectRatio
{
	public static Vector2 GetAspectRatio(int width, int height)
	{
		int a = width;
		int b = height;
		while (b != 0)
		{
			int rest = a % b;
			a = b;
			b = rest;
		}
		return new Vector2(width / a, height / a);
	}
}
