using UnityEngine;

public class PlayCarSound : MonoBehaviour {

    public AudioSource source;
    public AudioClip clip;
    public float distance;
    private float dis;

    void Awake()
    {
        distance = 15f;
        // An AudioSource is added here at runtime, so one set in the inspector is replaced.
        source = transform.gameObject.AddComponent<AudioSource>();  
        source.clip = clip;
        source.Stop();
    }

    // Use this for initialization
    void Start()
    {
        source.loop = true;  
        source.playOnAwake = false;  
    }
	
	// Update is called once per frame
	void Update () {
        if (GameRunner.characterController == null)
        {
            return;
        }
        dis = Vector3.Distance(transform.position, GameRunner.characterController.transform.position);  
        // Sound starts only once within range and is not stopped when the player leaves it, so it
        // keeps looping.
        if (dis <= distance && !source.isPlaying)
        {
            // Mute is read only when playback starts, so a change during play is not picked up.
            if (GameAttribute.GetMe().isMute)
            {
                source.mute= true;
            }
            else
            {
                source.mute = false;
            }
            source.Play();
        }
	}
}
