/*
 * A UI toggle. Each call flips turnOffSound, mutes or unmutes every listed audio source to match,
 * and swaps its own Image sprite to the on or off picture.
 */
using UnityEngine;

public class OnOffMusic : MonoBehaviour
{
    public Sprite musicOff;
    public Sprite musicOn;
    public AudioSource[] _as;
    public bool turnOffSound;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void turnOnOffSound()
    {
        turnOffSound = !turnOffSound;
        for (int i = 0; i < _as.Length; i++)
        {
            _as[i].mute = turnOffSound;
        }
        if (turnOffSound)
        {
           GetComponent<UnityEngine.UI.Image>().sprite = musicOff;
        }
        else
        {
            GetComponent<UnityEngine.UI.Image>().sprite = musicOn;
        }
    }
}
