/*
 * Before each cull, replaces this camera's projection with an oblique one whose near plane passes
 * through the plane transform's position and faces world down.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Boundary : System.Object {
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}

[System.Serializable]
public class ObliqueNear : MonoBehaviour {
	public Transform plane;
	
	public virtual Matrix4x4 CalculateObliqueMatrix (   Matrix4x4 projection ,   Vector4 clipPlane  ){
		// q is the clip-space corner opposite the plane, mapped back to camera space. Scaling the
		// plane by 2/dot(plane,q) puts that corner on the new far plane.
		Vector4 q = projection.inverse * new Vector4(Mathf.Sign(clipPlane.x),Mathf.Sign(clipPlane.y),1.0f,1.0f);
		Vector4 c = clipPlane * (2.0f / (Vector4.Dot (clipPlane, q)));
		
		// Indices 2, 6, 10 and 14 form the third row, since the indexer is column-major. Setting
		// that row to c minus the fourth row turns the clip plane into the near plane.
		projection[2] = c.x - projection[3];
		projection[6] = c.y - projection[7];
		projection[10] = c.z - projection[11];
		projection[14] = c.w - projection[15];
		
		return projection;
	}
	
	public virtual void  OnPreCull (){
		Matrix4x4 projection = camera.projectionMatrix;
		Matrix4x4 wsToCam = camera.worldToCameraMatrix;
		
		Vector3 cPos = wsToCam.MultiplyPoint( plane.position);
		Vector3 cNormal = wsToCam.MultiplyVector(-Vector3.up).normalized;
		
		Vector4 clipPlane = cNormal;
		// w makes the plane pass through the plane's position in camera space.
		clipPlane.w = -Vector3.Dot(cNormal,cPos);
		
		camera.projectionMatrix = CalculateObliqueMatrix(projection,clipPlane);
	}
	
}
