using UnityEngine;

/// <summary>
/// Small sums on vectors and colours.
/// </summary>
public static class Help
{
	public static Vector3 Translate(Vector3 v, float dx, float dy, float dz)
	{
		return new Vector3(v.x + dx, v.y + dy, v.z + dz);
	}

	/// <summary>
	/// The same colour with the given alpha.
	/// </summary>
	public static Color SetOpacity(Color color, float opacity)
	{
		color.a = opacity;
		return color;
	}
}
