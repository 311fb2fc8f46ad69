using UnityEngine;

/// <summary>
/// Draws lines in IMGUI by stretching and rotating a 1x1 texture through GUI.matrix. It must be
/// called from OnGUI.
/// </summary>
public class Drawing
{
    public static Texture2D lineTex;

    public static void DrawLine( Rect rect) { DrawLine(rect, GUI.contentColor, 1.0f); }
	public static void DrawLine( Rect rect, Color color ) { DrawLine( rect, color, 1.0f); }
	public static void DrawLine( Rect rect, float width ) { DrawLine( rect, GUI.contentColor, width); }
	/// <summary>
	/// The rect's width and height are the offset from start to end point, so they may be negative.
	/// </summary>
	public static void DrawLine( Rect rect, Color color, float width ) { DrawLine( new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y+rect.height ), color, width); }
	public static void DrawLine( Vector2 pointA, Vector2 pointB ) { DrawLine( pointA, pointB, GUI.contentColor, 1.0f); }
	public static void DrawLine( Vector2 pointA, Vector2 pointB, Color color ) { DrawLine( pointA, pointB, color, 1.0f); }
	public static void DrawLine( Vector2 pointA, Vector2 pointB, float width ) { DrawLine( pointA, pointB, GUI.contentColor, width); }
	public static void DrawLine( Vector2 pointA, Vector2 pointB, Color color, float width ) {
		// Save the current GUI matrix, since we're going to make changes to it.
		Matrix4x4 matrix = GUI.matrix;
		
		// Generate a single pixel texture if it doesn't exist
		if (!lineTex){ lineTex = new Texture2D(1, 1); }
		
		// Store current GUI color, so we can switch it back later,
		// and set the GUI color to the color parameter
		Color savedColor = GUI.color;
		GUI.color = color;
		
		// Determine the angle of the line.
		float angle = Vector3.Angle(pointB-pointA, Vector2.right);

		// Vector3.Angle always returns a positive number.
		// If pointB is above pointA, then angle needs to be negative.
		if (pointA.y > pointB.y){ angle = -angle; }
		
		// Use ScaleAroundPivot to adjust the size of the line.
		// We could do this when we draw the texture, but by scaling it here we can use
		//  non-integer values for the width and length (such as sub 1 pixel widths).
		// Pivot point is the start position of our line.
		GUIUtility.ScaleAroundPivot(new Vector2((pointB-pointA).magnitude, width), new Vector2(pointA.x, pointA.y+0.5f));
		
		// Rotate the line around its pivot point.
		GUIUtility.RotateAroundPivot(angle, pointA);
		
		// Draw the line.
		GUI.DrawTexture(new Rect(pointA.x, pointA.y, 1, 1), lineTex);
		
		// Restore the original GUI matrix and color, so further GUI is unaffected.
		GUI.matrix = matrix;
		GUI.color = savedColor;
	}
	
}
