/*
 * Plays the sibling AudioSource on request; playSound needs Start to have run first.
 */
using UnityEngine;

public class IntroAudio : MonoBehaviour {

    AudioSource zvucnik;
	// Use this for initialization
	void Start ()
    {
       zvucnik = GetComponent<AudioSource>();
        
	}

    public void playSound()
    {
        zvucnik.Play();
    }
    
}
