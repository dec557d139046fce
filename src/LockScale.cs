/*
 * Records the object's local scale when it wakes, in edit mode as well as play mode; Update does
 * nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LockScale : MonoBehaviour {

	Vector3 scale = Vector3.one;
	
	void Awake () {
		scale = transform.localScale;
	}

	void Update () {
	
	}
}
