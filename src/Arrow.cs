/*
 * Outside play mode, sets the shaft's Y scale to length and places the head at half the length
 * plus 5 along local up.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Arrow : MonoBehaviour 
{
    public Transform shaft;
    public Transform head;
    public float length = 10;

	// Update is called once per frame
	void Update () 
    {
        if (!Application.isPlaying)
        {
            var scale = shaft.localScale;
            scale.y = length;
            shaft.localScale = scale;
            head.localPosition = Vector3.up * (length / 2 + 5);
        }
	}
}
