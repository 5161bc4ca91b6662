/*
 * Plays music and effects through the one AudioSource on this object. Start begins gameMusic, and
 * each public method swaps the source's clip and calls Play. Any effect, such as the button click,
 * therefore cuts off the music, which comes back only when a music method is called.
 */
using UnityEngine;

public class SoundSystem : MonoBehaviour
{
    public bool isInCave;
    bool soundEnd;
    public AudioClip playerAttack;
    public AudioClip dragonAwakeSound;
    public AudioClip buttonClickSound;
    public AudioClip openInventorySound;
    public AudioClip takeHpBottleSound;
    public AudioClip takeCoinSound;
    public AudioClip takeItemSound;
    public AudioClip gameOverSound;
    public AudioClip dragonAttackSound;
    public AudioClip mageAttackSound;
    public AudioClip caveSound;
    public AudioClip gameMusic;
    public AudioClip nightMusic;
    public AudioClip menuMusic;
    public AudioClip openChestSound;

	// Use this for initialization
	void Start ()
    {
        // The AudioSource is looked up again on every call, so without one on this object each
        // method here throws. Looping is left to the source's own setting, which effects share
        // with music.
        GetComponent<AudioSource>().clip = gameMusic;
        GetComponent<AudioSource>().Play();
    }
	
	// Update is called once per frame
	void Update ()
    {
    }

    /// <summary>
    /// Plays a caller-supplied clip in the same two steps the named methods use for their fixed
    /// fields.
    /// </summary>
    public void playMusic(AudioClip cl)
    {
        GetComponent<AudioSource>().clip = cl;
        GetComponent<AudioSource>().Play();
    }

    public void playPlayerAttackSound()
    {
        GetComponent<AudioSource>().clip = playerAttack;
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Calling this while gameMusic already plays restarts it from the beginning, because the clip
    /// is reassigned and Play starts over.
    /// </summary>
    public void playDayMusic()
    {
        GetComponent<AudioSource>().clip = gameMusic;
        GetComponent<AudioSource>().Play();
    }

    public void playNightMusic()
    {
        GetComponent<AudioSource>().clip = nightMusic;
        GetComponent<AudioSource>().Play();
    }
    public void playButtonSound()
    {
        GetComponent<AudioSource>().clip = buttonClickSound;
        GetComponent<AudioSource>().Play();
    }

    public void playInventoryOpenSound()
    {
        GetComponent<AudioSource>().clip = openInventorySound;
        GetComponent<AudioSource>().Play();
    }

    public void playTakeItemSound()
    {
        GetComponent<AudioSource>().clip = takeItemSound;
        GetComponent<AudioSource>().Play();
    }

    public void playTakeCoinSound()
    {
        GetComponent<AudioSource>().clip = takeCoinSound;
        GetComponent<AudioSource>().Play();
    }

    public void playMenuMusic()
    {
        GetComponent<AudioSource>().clip = menuMusic;
        GetComponent<AudioSource>().Play();
    }

    public void playOpenChestSound()
    {
        GetComponent<AudioSource>().clip = openChestSound;
        GetComponent<AudioSource>().Play();
    }

    public void playGameOverSound()
    {
        GetComponent<AudioSource>().clip = gameOverSound;
        GetComponent<AudioSource>().Play();
    }
}
