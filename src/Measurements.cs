/*
 * Static distance and angle helpers. Distance2D with Vector3 arguments drops Y and measures on the
 * horizontal plane. IsInFieldOfVision takes Vector3.Angle's unsigned degrees, so a target on
 * either side within angleRange of the heading passes.
 */
using UnityEngine;

public class Measurements {
	
	public static float Distance3D(Vector3 A, Vector3 B){
		return Vector3.Distance(A,B);
	}
	
	/// <summary>
	/// For example, (0,5,0) and (3,0,4) give 5, because the height difference is ignored.
	/// </summary>
	public static float Distance2D(Vector3 A, Vector3 B){ //in the horizontal plane
		return Vector2.Distance(new Vector2(A.x, A.z), new Vector2(B.x, B.z));
	}
	
	public static float Distance2D(Vector2 A, Vector2 B){
		return Vector2.Distance(A, B);
	}

	public static bool IsInFieldOfVision(Vector3 StartPoint, Vector3 EndPoint, Vector3 Headingdir, float angleRange){
		Vector3 EntityDir = EndPoint - StartPoint;
		float angle = Vector3.Angle(Headingdir, EntityDir);
		if(angle <= angleRange) return true;
		return false;
	}

	public static float AngleWithDirection(Vector3 Headingdir, Vector3 TargetDir, Vector3 up){
		return VectorHelper.Angle( Headingdir, TargetDir, up);			
	}

	

}
