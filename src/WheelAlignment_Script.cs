using UnityEngine;

[System.Serializable]
public class WheelAlignment_Script : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;						// The wheel collider object that this transform will be aligned with.
	public GameObject SlipPrefab;	//	The prefab containing the Wheel Slip Particle System. Required to instantiate slip prefab later in the script.
	
	/// <summary>
	/// The spin angle accumulates without bound and is applied as the X rotation every frame.
	/// </summary>
	private float RotationValue = 0.0f;
	
	public void Update ()
	{
		RaycastHit hit = new RaycastHit();									// Define a raycase hit variable 
		
		// Set the transform of this transform to the center of the corresponding collider
		Vector3 p = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		
		// Cast a ray from the center of the wheel collider downward, with a length correspondind to the 
		// suspension distance + the wheel radius
		if (Physics.Raycast (p, -CorrespondingCollider.transform.up
		                     , out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
		{
			// If the raycasts hits something, place the wheel at the point where the raycasts hist + an offset in the 
			// upward directionof the wheel radius.
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		}
		else
		{
			// If the raycast doesn't hit anything, set the transform to the end of the suspension travel.
			transform.position = p - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
		}
		
		// Update the rotational values for the wheel and steering
		transform.rotation = CorrespondingCollider.transform.rotation 
			* Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0);

		// 360/60 is 6, which turns revolutions per minute into degrees per second. For example,
		// 100 rpm * 6 * 0.02 s adds 12 degrees.
		RotationValue += CorrespondingCollider.rpm * (360 / 60) * Time.deltaTime;

		WheelHit wh = new WheelHit();
		// When the wheel is not grounded, the hit data stays at its default, so the slip is zero
		// and nothing spawns.
		CorrespondingCollider.GetGroundHit(out wh);						// Get the data from the WheelHit

		// A new slip prefab is spawned every frame while sideways slip is above 2, so long skids
		// create many instances.
		if (Mathf.Abs(wh.sidewaysSlip) > 2f && SlipPrefab)				// If slip exceeds the provided value, create a Slip Prefab object
		{
			Instantiate(SlipPrefab, wh.point, Quaternion.identity);
		}
	}

}
