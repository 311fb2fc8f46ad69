using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sizes of a robot measured on its placeholder body: the body is made, measured and destroyed at
/// once, so the values are copies and stay readable afterwards.
/// </summary>
public class RobotStats
{
	/// <summary>
	/// What is kept of one wheel collider.
	/// </summary>
	public class Wheel
	{
		public float radius;
	}

	public RobotInfo info;

	/// <summary>
	/// Encloses every collider of the body, wheels included; sizes in metres.
	/// </summary>
	public Bounds bounds;

	public List<Wheel> wheels = new List<Wheel>();

	public RobotStats(RobotInfo info)
	{
		this.info = info;

		var body = info.CreateBody();

		var colliders = body.GetComponentsInChildren<Collider>();
		for (int i = 0; i < colliders.Length; i++)
		{
			if (i == 0)
			{
				bounds = colliders[i].bounds;
			}
			else
			{
				bounds.Encapsulate(colliders[i].bounds);
			}
		}

		foreach (var sphere in body.GetComponentsInChildren<SphereCollider>())
		{
			if (sphere.CompareTag("Wheel"))
			{
				wheels.Add(new Wheel { radius = sphere.radius });
			}
		}

		UnityEngine.Object.DestroyImmediate(body);
	}
}
