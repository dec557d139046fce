/*
 * Lays out its child call entries in a row. In play mode, Awake activates each child and parks it
 * 200 units down, then gives every child a numbered label. Update does nothing until ShowCalls
 * clears the pause ten seconds after it is called; from then on it eases each child toward i times
 * spacing along X. DestroyNext removes the first child, so the remaining entries take lower
 * indices and slide left.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


[ExecuteInEditMode]
public class CallController : SingletonMono<CallController>
{
    public float spacing = 60;
    bool paused = true;

    public static void ShowCalls()
    {
        SingletonMono<CallController>.Instance.StartCoroutine(SingletonMono<CallController>.Instance.ShowCallsRoutine());
    }

    public IEnumerator ShowCallsRoutine()
    {
        yield return new WaitForSeconds(10);
        paused = false;
    }

    void Awake()
    {
        if (Application.isPlaying)
        {
            for (var i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
                transform.GetChild(i).localPosition = Vector3.down * 200f;
            }
        }

        for (var i = 0; i < transform.childCount; i++)
        {
            var t = transform.GetChild(i);
            // Labels are 1-based: child 0 reads Call 1.
            t.GetComponentInChildren<Text>().text = "Call " + (i + 1);
        }
    }

    public static void DestroyNext()
    {
        if (SingletonMono<CallController>.Instance.transform.childCount > 0)
            Destroy(SingletonMono<CallController>.Instance.transform.GetChild(0).gameObject);
    }

	// Update is called once per frame
	void Update () 
    {
        if (paused)
            return;

        // With 10 times deltaTime, each frame closes about a tenth of the remaining gap at 100
        // fps; outside play mode a factor of 1 puts children straight at their target.
        var lerpSpeed = Time.deltaTime * 10;
        if (!Application.isPlaying)
            lerpSpeed = 1;

        for (var i = 0; i < transform.childCount; i++)
        {
            var t = transform.GetChild(i);
            t.localPosition = Vector3.Lerp(t.localPosition, Vector3.right * i * spacing, lerpSpeed);
        }
	}
}
