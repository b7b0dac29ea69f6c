/*
 * Animates the level list of one category: its level buttons cascade in or out while the heading
 * and logo change to match the destination. The caller passes its live button list, and the list
 * order sets the order of the cascade. Each coroutine ends with a wait so callers can yield on it
 * before changing screens or scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MixedLevelChoiceAnimationsController : MonoBehaviour {

	public GameObject LogoImage;
	public GameObject HeadingButtonContainer;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}


	public IEnumerator FromCategoryChoice(List<GameObject> levelButtons) {
		HeadingButtonContainer.GetComponent<Animator> ().Play ("hb-show");

		// All buttons are first put in a hidden state so none shows early; each then appears 0.1
		// seconds after the previous one, so five buttons take 0.5 + 0.5 = 1.0 seconds.
		for (int i = 0; i < levelButtons.Count; ++i) {
			levelButtons [i].GetComponent<Animator> ().Play ("level-button-hidden");
		}

		for (int i = 0; i < levelButtons.Count; ++i) {
			yield return new WaitForSeconds (0.1f);
			levelButtons [i].GetComponent<Animator> ().Play ("level-button-show");
		}
		yield return new WaitForSeconds (0.5f);
	}

	public IEnumerator GoToCategoryChoice(List<GameObject> levelButtons) {
		HeadingButtonContainer.GetComponent<Animator> ().Play ("hb-recolor");

		// Leaves from the last button to the first; with four buttons this takes 0.4 + 0.5 = 0.9
		// seconds.
		for (int i = levelButtons.Count - 1; i >= 0; --i) {
			levelButtons[i].GetComponent<Animator>().Play("level-container-disappear");
			yield return new WaitForSeconds (0.1f);
		}

		yield return new WaitForSeconds (0.5f);
	}

	public IEnumerator GoToGame(List<GameObject> levelButtons) {
		LogoImage.GetComponent<Animator>().Play ("shrink");
		HeadingButtonContainer.GetComponent<Animator>().Play ("hb-move-up");

		for (int i = levelButtons.Count - 1; i >= 0; --i) {
			levelButtons[i].GetComponent<Animator>().Play("level-container-disappear");
			yield return new WaitForSeconds (0.1f);
		}

		yield return new WaitForSeconds (0.5f);
	}
}
