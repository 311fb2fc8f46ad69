using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Measuring tapes on the table: clicks on the terrain lay USER tapes from the robot (one in
/// SINGLE mode, a chain in MULTIPLE mode), and every tracked goal gets a GOAL tape from the robot.
/// Each tape is drawn with its length and the turn it needs.
/// </summary>
public class Toolkit : MonoBehaviour {

	public enum WPMode {NONE, SINGLE, MULTIPLE}

	public List<GameObject> GoalsToTrack = new List<GameObject>();
	public int RVWOTerrainLayerIndex = 8;

	/// <summary>
	/// One tape. It starts at the end of the previous tape of a chain, or at the robot when there
	/// is none; it ends at a goal's transform, followed as it moves, or at a fixed point.
	/// </summary>
	class Tape {
		public TapeType type;
		public Tape previous;
		public Transform goal;
		public Vector3 point;

		public Vector3 End { get { return goal ? goal.position : point; } }
	}

	private WPMode mode = WPMode.NONE;
	private WPMode prevMode = WPMode.NONE;
	private bool isOn;
	private Transform robot;
	private ToolKitGUI gui;
	private List<Tape> userTapes = new List<Tape>();

	private Color userColor = Color.yellow;
	private Color goalColor = Color.green;
	private float lineWidth = 2f;

	void Awake() {
		gui = GetComponent<ToolKitGUI>();
		isOn = GlobalVarsMeasurementToolKit._IsON;
	}

	public void TurnONOFF(bool on) {
		isOn = on;
		GlobalVarsMeasurementToolKit._IsON = on;
	}

	/// <summary>
	/// Takes the ChallengeManager's current robot as the start of the tapes; stays unknown while
	/// there is none.
	/// </summary>
	public void FindRobotForStartingWayPoint() {
		ChallengeManager cm = FindObjectOfType<ChallengeManager>();
		if (cm && cm.currentRobot) {
			robot = cm.currentRobot.transform;
		} else {
			robot = null;
		}
	}

	public WPMode GetMode() {
		return mode;
	}

	public WPMode GetPrevMode() {
		return prevMode;
	}

	public void SetWPModeNone() {
		SetMode(WPMode.NONE);
	}

	public void SetMultipleWPMode() {
		SetMode(WPMode.MULTIPLE);
	}

	public void ClearWayPoints() {
		userTapes.Clear();
	}

	public int getUSERTapeCount() {
		return userTapes.Count;
	}

	void SetMode(WPMode newMode) {
		prevMode = mode;
		mode = newMode;
	}

	/// <summary>
	/// Looks for the robot again while it is not known (also after a destroyed one).
	/// </summary>
	bool HasRobot() {
		if (!robot) {
			FindRobotForStartingWayPoint();
		}
		return robot;
	}

	void Update() {
		if (!isOn || !HasRobot()) return;
		if (!Input.GetMouseButtonDown(0)) return;
		// Clicks on the toolkit's own window are its buttons, not waypoints.
		if (gui && gui.MouseOver()) return;
		Camera cam = Camera.main;
		if (!cam) return;

		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << RVWOTerrainLayerIndex)) {
			PlaceWayPoint(hit.point);
		}
	}

	void PlaceWayPoint(Vector3 point) {
		Tape tape = new Tape();
		tape.type = TapeType.USER;
		tape.point = point;
		if (mode == WPMode.MULTIPLE) {
			// Chains from the last waypoint; the first tape starts at the robot.
			if (userTapes.Count > 0) {
				tape.previous = userTapes[userTapes.Count - 1];
			}
		} else {
			ClearWayPoints();
			if (mode != WPMode.SINGLE) {
				SetMode(WPMode.SINGLE);
			}
		}
		userTapes.Add(tape);
	}

	/// <summary>
	/// The user's tapes followed by one GOAL tape from the robot to each active goal.
	/// </summary>
	List<Tape> AllTapes() {
		List<Tape> tapes = new List<Tape>(userTapes);
		if (GoalsToTrack != null) {
			foreach (GameObject goal in GoalsToTrack) {
				if (goal && goal.activeInHierarchy) {
					Tape tape = new Tape();
					tape.type = TapeType.GOAL;
					tape.goal = goal.transform;
					tapes.Add(tape);
				}
			}
		}
		return tapes;
	}

	Vector3 StartOf(Tape tape) {
		return tape.previous != null ? tape.previous.End : robot.position;
	}

	/// <summary>
	/// The direction the robot faces when it begins the tape: its forward at the robot, else the
	/// direction of the tape before.
	/// </summary>
	Vector3 HeadingOf(Tape tape) {
		return tape.previous != null ? tape.previous.End - StartOf(tape.previous) : robot.forward;
	}

	void OnGUI() {
		if (!isOn || !HasRobot()) return;
		Camera cam = Camera.main;
		if (!cam) return;

		foreach (Tape tape in AllTapes()) {
			Vector3 start = StartOf(tape);
			Vector3 end = tape.End;
			Vector2 a = ToGUIPoint(cam, start);
			Vector2 b = ToGUIPoint(cam, end);
			Drawing.DrawLine(a, b, tape.type == TapeType.USER ? userColor : goalColor, lineWidth);

			float length = Measurements.Distance2D(start, end);
			float turn = Measurements.AngleWithDirection(HeadingOf(tape), end - start, Vector3.up);
			// Rounded to a whole degree as an int, so a turn just under zero shows 0, not -0.
			string label = length.ToString("F2", CultureInfo.InvariantCulture) + " m  "
				+ Mathf.RoundToInt(turn).ToString(CultureInfo.InvariantCulture) + "°";
			Vector2 middle = (a + b) * 0.5f;
			GUI.Label(new Rect(middle.x, middle.y, 120, 20), label);
		}
	}

	/// <summary>
	/// Screen points count y from the bottom and GUI points from the top.
	/// </summary>
	Vector2 ToGUIPoint(Camera cam, Vector3 world) {
		Vector3 screen = cam.WorldToScreenPoint(world);
		return new Vector2(screen.x, Screen.height - screen.y);
	}
}
