// Stand-in of the engine's physics and camera: colliders with a tag and bounds, a Rigidbody whose velocity the host
// sets and integrates, and a main camera looking straight down on the table (screen x, y <-> ground x, z, in
// pixelsPerMetre).
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds { get { return new Bounds(transform.position + center, Vector3.one * (2 * radius)); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Camera : Behaviour
	{
		/// <summary>Height above the table; the view is straight down.</summary>
		public float height = 10f;
		public float pixelsPerMetre = 300f;

		public static Camera main
		{
			get { return (Camera)Host.SceneComponents(typeof(Camera)).FirstOrDefault(c => c.CompareTag("MainCamera") && ((Camera)c).isActiveAndEnabled); }
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(p.x / pixelsPerMetre, height, p.y / pixelsPerMetre), Vector3.down); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x * pixelsPerMetre, p.z * pixelsPerMetre, height - p.y); }
	}

	public static class Physics
	{
		/// <summary>Hits the ground plane y = 0 when an active object of a layer in the mask exists.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default(RaycastHit);
			if (ray.direction.y >= 0 || !Host.SceneObjects().Any(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0))
				return false;
			float t = -ray.origin.y / ray.direction.y;
			if (t > maxDistance) return false;
			hit.point = ray.origin + ray.direction * t;
			hit.distance = t;
			return true;
		}
	}
}
