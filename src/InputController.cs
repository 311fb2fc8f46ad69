using UnityEngine;

// The user's driving is the engine's input and physics, not rebuilt here (the host's speed command stands in), so only enabled is used.
public class InputController : MonoBehaviour {
}
