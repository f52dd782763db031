using UnityEngine;

/// <summary>
/// The door script, one on each door. While the shared flag open is true it swings its door about
/// the hinge (the local y angle) toward openAngle at a steady speed, and while it is false back to
/// the angle that it started at.
/// </summary>
public class CloseDoorC : MonoBehaviour {

	public static bool open;

	public float openAngle = 70f;

	public float degreesPerSecond = 90f;

	float closedAngle;

	void Start () {
		closedAngle = transform.localEulerAngles.y;
	}

	void Update () {
		Vector3 angles = transform.localEulerAngles;
		angles.y = Mathf.MoveTowards(angles.y, open ? closedAngle + openAngle : closedAngle, degreesPerSecond * Time.deltaTime);
		transform.localEulerAngles = angles;
	}
}
