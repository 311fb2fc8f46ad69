using UnityEngine;

public static class VectorHelper {

	/// <summary>
	/// Signed angle in degrees from one direction to another, turning about up: positive when the
	/// turn is clockwise seen from above up (from forward to right about Vector3.up).
	/// </summary>
	public static float Angle(Vector3 from, Vector3 to, Vector3 up) {
		float angle = Vector3.Angle(from, to);
		if (Vector3.Dot(up, Vector3.Cross(from, to)) < 0f) {
			return -angle;
		}
		return angle;
	}
}
