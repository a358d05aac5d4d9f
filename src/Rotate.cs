using UnityEngine;

/// <summary>
/// Applies speed as a per-frame local rotation, so spin speed depends on frame rate.
/// </summary>
public class Rotate : MonoBehaviour {


	public Vector3 speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(speed, Space.Self);
	}
}
