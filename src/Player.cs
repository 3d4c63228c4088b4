/*
 * Captures this object's position and rotation once at Start into public fields that other code
 * can read back later.
 */
using UnityEngine;
using LitJson;
public class Player : MonoBehaviour {

	[Tooltip("This needs to be cached on a player by player basis for the vehicle selection")]
	public Vector3 startingPos;

	[Tooltip("This needs to be ached on a player by player basis for the vehicle selection")]
	public Quaternion startingRot;

	void Start()
	{
		startingPos = transform.position;
		startingRot = transform.rotation;
	}
}
