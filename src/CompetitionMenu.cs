/*
 * Shows a level picker while the parent menu's navigation index equals menuIndex. FixedUpdate
 * polls UrbanMenu and sets or clears drawWindow, and OnGUI draws only while it is set. Picking a
 * level writes LevelInfo.current, which then drives the description, the current-table label and
 * the schematic texture that schemStyle paints.
 */
using UnityEngine;

public class CompetitionMenu : MonoBehaviour
{
    private GUIStyle debugBox;
    //NAV
    public int menuIndex;
    public GUISkin skin;
    private UrbanMenu _main;
    private bool drawWindow;

    public Rect windowRect;
    public Rect levelButtonRect;
    public Rect levelInforRect;
    public Rect schematicRect;

    private GUIStyle levelButtons;
    private GUIStyle desStyle;
    private GUIStyle currentTableStyle;
    private GUIStyle schemStyle;

    private int currentIndex;

    public Texture2D[] schems;

    void Awake()
    {
        _main = transform.GetComponent<UrbanMenu>();

        levelButtons     = skin.GetStyle("Button");
        desStyle         = skin.GetStyle("BlackText2");
        currentTableStyle   = skin.GetStyle("White Label3");
        schemStyle       = skin.GetStyle("Schematic");
        debugBox         = skin.GetStyle("Box");


        // schems needs at least two textures: index 1 is used for the CITY level and index 0 for
        // every other level.
        if (LevelInfo.current.name == "CITY")
            schemStyle.normal.background = schems[1];
        else
            schemStyle.normal.background = schems[0];
    }

    void FixedUpdate()
    {
        currentIndex = _main.GetNavIndex();
        if (currentIndex == menuIndex && !drawWindow)
        {
            drawWindow = true;
        }
        else if (currentIndex != menuIndex && drawWindow)
        {
            drawWindow = false;
        }

        // Repeated each tick so the schematic follows a level newly chosen in the picker.
        if (LevelInfo.current.name == "CITY")
               schemStyle.normal.background = schems[1];
        else
            schemStyle.normal.background = schems[0];
    }

    void OnGUI()
    {
        if (drawWindow) drawSelection();
    }

    void drawSelection()
    {
        GUILayout.BeginArea(windowRect);

        GUILayout.BeginHorizontal();

        // The two inner areas open inside windowRect's area, so their rects are placed relative to
        // it.
        GUILayout.BeginArea(levelButtonRect);
        GUILayout.BeginVertical();
        foreach (LevelInfo level in ProductInfo.current.levels)
        {
            // Only the current level's toggle is drawn on. A click on another toggle returns true
            // and makes that level current. Clicking the toggle already on returns false and
            // leaves LevelInfo.current unchanged, so the selection can never be cleared.
            if (GUILayout.Toggle(level == LevelInfo.current, level.name, levelButtons)) LevelInfo.current = level;
        }
        GUILayout.EndVertical();
        GUILayout.EndArea();

        GUILayout.BeginArea(levelInforRect);
        GUILayout.BeginVertical();
        GUILayout.Label(LevelInfo.current.description, desStyle);
        GUILayout.FlexibleSpace();
        GUILayout.Label("CURRENT TABLE: " + LevelInfo.current.name, currentTableStyle);
        GUILayout.EndVertical();
        GUILayout.EndArea();

        GUILayout.EndHorizontal();

        GUILayout.EndArea();

        // schematicRect opens after windowRect's area is closed, so it is not placed relative to
        // windowRect.
        GUILayout.BeginArea(schematicRect);

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        // An empty label that schemStyle sizes and paints with the chosen schematic; the flexible
        // spaces on each side centre it horizontally.
        GUILayout.Label(GUIContent.none, schemStyle);

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.EndArea();

    }
}
