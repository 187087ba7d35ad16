using UnityEngine;

// The camera's script: it follows the bike that PlayerCar_Script makes the target.
public class SmoothFollow : MonoBehaviour
{
	[System.NonSerialized]
	public static Transform target;

	// How far behind and above the target the camera goes, and how fast it gets there.
	private float distance = 6.0f;
	private float height = 3.0f;
	private float damping = 3.0f;

	void LateUpdate ()
	{
		if(!target)
			return;

		Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
		transform.rotation = target.rotation;
	}
}
