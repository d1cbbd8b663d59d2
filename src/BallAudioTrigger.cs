/*
 * Plays an assigned AudioSource when a collider on layer 9 enters this trigger. The object
 * switches itself off in match types 9 and 3. While the clip plays, its pitch follows the game's
 * time scale.
 */
using UnityEngine;

public class BallAudioTrigger : MonoBehaviour {

    public AudioSource Audio;

	// Use this for initialization
	void Start () {
        // The instance is null-checked so the object also works in a scene with no MatchMgr; in
        // that case it stays active.
        if (MatchMgr.instance != null)
            if (MatchMgr.instance.matchType == 9)
            {
                gameObject.SetActive(false);
            }
        if (MatchMgr.instance != null)
            if (MatchMgr.instance.matchType == 3)
            {
                gameObject.SetActive(false);
            }
	}

    void OnTriggerEnter(Collider other)
    {
        // The same match types are checked again, so a trigger event that fires before Start
        // deactivates the object still stays silent.
        if (MatchMgr.instance != null)
        {
            if (MatchMgr.instance.matchType == 9)
            {
                return;
            }
            if (MatchMgr.instance.matchType == 3)
            {
                return;
            }
        }
       
        // The isPlaying check keeps repeated contacts from restarting a clip that is already
        // sounding.
        if (other.gameObject.layer == 9)
        {
            if (!Audio.isPlaying)
            {

                Audio.Play();
            }
        }
    }
	
	// Update is called once per frame
	void Update () {

        if (Audio.isPlaying)
        {
            // Time.timeScale 0.5 halves the pitch, so the sound slows down along with slowed
            // gameplay.
            Audio.pitch = Time.timeScale;
        }
	
	}
}
