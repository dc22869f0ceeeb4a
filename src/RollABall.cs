/*
 * Pushes the rigidbody by device tilt every frame, then rotates the object to match the ground
 * distance it covered.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Rigidbody))]
public class RollABall : MonoBehaviour {
	public Vector3 tilt = Vector3.zero;
	public float speed ;
	private float circ ;
	private Vector3 previousPosition ;

	public virtual void  Start (){
		// The collider's x extent serves as the radius.
		circ = 2.0f * Mathf.PI * collider.bounds.extents.x;
		previousPosition = transform.position;
	}
	
	public virtual void  Update (){
		tilt.x = -Input.acceleration.y;
		tilt.z = Input.acceleration.x;
		rigidbody.AddForce(tilt * speed * Time.deltaTime);
	}
	
	public virtual void  LateUpdate (){
		Vector3 diff = transform.position - previousPosition;
		// A move along x or z becomes a rotation axis at right angles to it. Distance over
		// circumference gives turns, and times 360 gives degrees, so one full circumference gives
		// 360.
		diff = new Vector3(diff.z,0.0f,-diff.x);
		transform.Rotate(diff/circ * 360,Space.World);
		previousPosition = transform.position;
	}
	
}
