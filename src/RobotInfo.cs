using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A robot the player can drive, as listed in the product data; sizes are in metres.
/// </summary>
public class RobotInfo : NamedEntity
{
	[XmlAttribute]
	public string name { get; set; }

	/// <summary>
	/// Body size along the robot's forward (z) axis.
	/// </summary>
	[XmlAttribute]
	public float length;

	/// <summary>
	/// Body size across the robot (x axis).
	/// </summary>
	[XmlAttribute]
	public float width;

	[XmlAttribute]
	public float height;

	[XmlAttribute]
	public float wheelRadius;

	public static List<RobotInfo> List
	{
		get { return ProductInfo.current.robots; }
	}

	/// <summary>
	/// The chosen robot; the first robot of the product until one is chosen.
	/// </summary>
	public static RobotInfo current = List[0];

	static readonly string[] wheelNames = { "Wheel FL", "Wheel FR", "Wheel RL", "Wheel RR" };

	/// <summary>
	/// Makes the robot's placeholder body in the scene at the origin: a box of the robot's size
	/// standing on the ground, a Rigidbody, a RobotControl and a wheel tagged "Wheel" at each
	/// corner, touching the ground.
	/// </summary>
	public GameObject CreateBody()
	{
		var body = new GameObject(name);

		var box = body.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, length);
		box.center = new Vector3(0, height / 2, 0);

		body.AddComponent<Rigidbody>();
		body.AddComponent<RobotControl>();

		// Front is +z and left is -x, so FL sits at (-width/2, r, +length/2).
		for (int i = 0; i < wheelNames.Length; i++)
		{
			float side = i % 2 == 0 ? -1f : 1f;
			float end = i < 2 ? 1f : -1f;

			var wheel = new GameObject(wheelNames[i]);
			wheel.tag = "Wheel";
			wheel.transform.SetParent(body.transform);
			wheel.transform.localPosition = new Vector3(side * width / 2, wheelRadius, end * length / 2);

			var sphere = wheel.AddComponent<SphereCollider>();
			sphere.radius = wheelRadius;
		}

		return body;
	}
}
