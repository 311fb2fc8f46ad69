using UnityEngine;

// The 3D robot preview renderer is not rebuilt; MenuNavigation only switches this component's enabled.
public class RobotPreview : MonoBehaviour
{
}
