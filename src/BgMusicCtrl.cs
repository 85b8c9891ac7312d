using UnityEngine;

/// <summary>
/// Background music: the Turkish song while the hero comes in, his own song when the fight starts.
/// </summary>
public class BgMusicCtrl : MonoBehaviour {

    public static BgMusicCtrl instance;
    public AudioClip turskaPesma;
    public AudioClip djokinaPesma;

    AudioSource zvucnik;

    void Awake()
    {
        instance = this;
        zvucnik = GetComponent<AudioSource>();
    }

    public void PustiTurskuPesmu()
    {
        zvucnik.clip = turskaPesma;
        zvucnik.Play();
    }

    public void PustiDjokinuPesmu()
    {
        zvucnik.clip = djokinaPesma;
        zvucnik.Play();
    }
}
