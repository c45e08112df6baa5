/*
 * Holds the character's clips and creates three AudioSources on this object at Start; other
 * scripts swap clips on lionAudioSource and play them.
 */
using UnityEngine;

public class lionAudioControl : MonoBehaviour {

    public AudioClip lionSound_1;
    public AudioClip lionSound_2;
    public AudioSource lionAudioSource;
    public AudioSource screme;
    public AudioSource screme1;
    public AudioClip pig;
    public AudioClip deer;
    public AudioClip dog;

    // Use this for initialization
    void Start () {
        // Sources are created here regardless of what the public fields held, so any assigned in
        // the Inspector are replaced.
        lionAudioSource = gameObject.AddComponent<AudioSource>();
        lionAudioSource.playOnAwake = false;





        screme = gameObject.AddComponent<AudioSource>();
        screme.playOnAwake = false;
        screme.loop = false;


        screme1 = gameObject.AddComponent<AudioSource>();
        screme1.playOnAwake = false;
        screme1.loop = false;

        lionAudioSource.loop = true;
        lionAudioSource.Stop();

    }

   



    /// <summary>
    /// Plays whatever clip lionAudioSource currently holds, once, with looping turned off.
    /// </summary>
    public  void playSoundByTimeLine()
    {
        lionAudioSource.loop = false;
        lionAudioSource.Play();
        Debug.Log("Dino Walk sound");
    }
}
