/*
 * Stores the object's world position after each frame's updates, in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MoveParentWithChild : MonoBehaviour {

	Vector3 prevPos;

	void Start () {
		
	}


	void LateUpdate() {
		prevPos = transform.position;
	}

}
