/*
 * Draws a toggle button on every GUI pass and, while it is on, an overlay texture; subclasses can
 * change the overlay by overriding DrawOverlay.
 */
using UnityEngine;

public class SelectableOverlay : MonoBehaviour {

	public int depth = -100;
	
	public Rect buttonRect;
	public GUIStyle button;
	public Rect overlayRect;
	public Texture2D overlay;
	
	public bool overlayShowing = false;
	
	void OnGUI() {
		GUI.depth = depth;
		overlayShowing = GUI.Toggle( buttonRect, overlayShowing, GUIContent.none, button );
		if( overlayShowing ) {
			DrawOverlay();
		}
	}
	
	protected virtual void DrawOverlay() {
		GUI.DrawTexture( overlayRect, overlay );
	}
}
