/*
 * Each frame the camera moves a fraction of the way toward the target's x and y and keeps its own
 * z; smooth × deltaTime sets that fraction.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	[SerializeField] private Transform target = default;
	[SerializeField] private float smooth = 2.33f;
	
	void Update()
	{
		Vector3 playerPos = target.position;
		Vector3 endPos = new Vector3(playerPos.x, playerPos.y, transform.position.z);
		transform.position = Vector3.Lerp(transform.position, endPos, smooth * Time.deltaTime);
	}
}
