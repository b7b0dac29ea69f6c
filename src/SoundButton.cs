/*
 * Toggles all game audio by setting the global AudioListener volume to 0 or 1 and swaps the button
 * sprite to match. Start reads the current volume so the icon is right when the scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour {

	public Sprite soundsOnSprite;
	public Sprite soundsOffSprite;

	void Start () {

		if (AudioListener.volume > 0) {
			GetComponent<Image> ().sprite = soundsOnSprite;

		} else {
			GetComponent<Image> ().sprite = soundsOffSprite;
		}

	}

	// Update is called once per frame
	void Update () {

	}

	public void OnClick() {

		if (AudioListener.volume > 0) {
			AudioListener.volume = 0;
			GetComponent<Image> ().sprite = soundsOffSprite;

		} else {
			AudioListener.volume = 1.0f;
			GetComponent<Image> ().sprite = soundsOnSprite;


			// The click plays only after unmuting, so that it can be heard.
			FindObjectOfType<SoundManager>().PlayMenuClickSound();

		}
	}
}
