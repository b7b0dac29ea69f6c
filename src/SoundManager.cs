using UnityEngine;

public class SoundManager : MonoBehaviour {

    public AudioClip MenuClickSound;
    public AudioClip MenuLockedSound;

	// Use this for initialization
	void Start () {
        // Kept across scene loads like GameDataManager.
        DontDestroyOnLoad(this.gameObject);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Needs an AudioSource on the same GameObject. PlayOneShot lets quick clicks overlap.
    /// </summary>
    public void PlayMenuClickSound() {
        GetComponent<AudioSource>().PlayOneShot(MenuClickSound);
    }

    public void PlayMenuLockedSound() {
        GetComponent<AudioSource>().PlayOneShot(MenuLockedSound);
    }
}
