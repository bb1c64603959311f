/*
 * Plays music and sound effects, each gated by a stored "Music" or "SFX" flag that must equal 1 to
 * enable sound. Other scripts reach it through the static Instance.
 */
using UnityEngine;

public class SoundHandler : MonoBehaviour {

    public AudioClip _audMainMenuBGM;
    public AudioClip _audGameplayBGM;
    public AudioClip _audShoot;
    public AudioClip _audClick;
    public AudioClip _audPowerUp;
    public AudioClip _audBlast;

    private static SoundHandler mInstance;
    public static SoundHandler Instance
    {
        get
        {
            return mInstance;
        }
    }

	// Use this for initialization
	void Start () {
        // Instance is set only when Start runs, so it is null before then.
        mInstance = this;
	}

    public void PlayMainMenuBGM()
    {
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            // This only swaps the clip; PlayBGM must be called to start it.
            gameObject.GetComponent<AudioSource>().clip = _audMainMenuBGM;
        }
        else
        {
            PauseSound();
        }
    }

    public void PlayGameplayBGM()
    {
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            gameObject.GetComponent<AudioSource>().clip = _audGameplayBGM;
        }
        else
        {
            PauseSound();
        }
        
    }

    /// <summary>
    /// Starts or resumes the current clip only when music is on.
    /// </summary>
    public void PlayBGM()
    {
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
    }

    public void PauseSound()
    {
        gameObject.GetComponent<AudioSource>().Pause();
    }

    public void PlayShoot()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Debug.Log("PlayBGM Shooting");
            // PlayClipAtPoint plays a one-shot at the world origin, separate from this object's
            // AudioSource.
            AudioSource.PlayClipAtPoint(_audShoot, Vector3.zero);
        }
    }

    public void PlayClick()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            AudioSource.PlayClipAtPoint(_audClick, Vector3.zero);
        }
    }

    public void PlayBlast()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            AudioSource.PlayClipAtPoint(_audBlast, Vector3.zero);
        }
    }
}
