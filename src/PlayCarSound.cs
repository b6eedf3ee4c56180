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
        // Sound loops while the player is within range and stops when the player leaves it.
        if (dis <= distance && !source.isPlaying)
        {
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
        else if (dis > distance && source.isPlaying)
        {
            source.Stop();
        }
        // A mute set while the sound plays applies at once.
        source.mute = GameAttribute.GetMe().isMute;
	}
}
