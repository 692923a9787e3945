/*
 * Keeps one music and click-sound player alive across scenes. Awake destroys any later copies, and
 * Start begins the background music.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public static SoundManager instance = null;
    public AudioSource BgSound;
    public AudioClip ButtonClickedSound;
    // Use this for initialization
    void Start()
    {
        BgSound.Play();
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    private void OnLevelWasLoaded(int level)
    {
        // Build index 3 only lowers the volume to 0.2. Any other loaded scene restarts this
        // object's AudioSource from the start while BgSound is active and enabled.
        if (level == 3)
        {
            GetComponent<AudioSource>().volume = 0.2f;
        }
        else if (BgSound.isActiveAndEnabled)
        {
            GetComponent<AudioSource>().Play();
        }
        
    }
    public void OnButtonPressedSound()
    {
        // PlayOneShot plays the click on top of the music without stopping it.
        GetComponent<AudioSource>().PlayOneShot(ButtonClickedSound);
    }
}
