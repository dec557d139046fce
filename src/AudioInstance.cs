/*
 * Destroys its own object once its AudioSource has stopped and isn't looping, so one-shot sounds
 * remove themselves.
 */
using UnityEngine;

public class AudioInstance : MonoBehaviour 
{
    public AudioSource source;

    void Awake()
    {
        source = gameObject.GetComponent<AudioSource>();
    }


    void Update()
    {
        if (!source.isPlaying && !source.loop)
            Destroy(gameObject);

    }
}
