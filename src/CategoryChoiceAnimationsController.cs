/*
 * Coroutines that stagger Animator states on the category screen's heading and three category
 * containers for each way into and out of that screen. Callers start them with StartCoroutine and
 * wait for them to finish before switching screens, so each one ends with a wait that covers its
 * last clip. Clips are picked by state name, so these strings must match the states in each
 * container's Animator. The 0.1 second gaps between containers produce the cascade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CategoryChoiceAnimationsController : MonoBehaviour {

	public GameObject HeadingButtonContainer;
	public GameObject Category1Container;
	public GameObject Category2Container;
	public GameObject Category3Container;

    // Use this for initialization
    void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Entering from the main menu: all four containers move up together, then after 0.4 seconds
	/// the heading and the categories appear one by one, 0.1 seconds apart, for 1.2 seconds in all
	/// (0.4 + 0.1 + 0.1 + 0.1 + 0.5).
	/// </summary>
	public IEnumerator FromMainMenu() {
		HeadingButtonContainer.GetComponent<Animator> ().Play ("hb-container-up");
		Category1Container.GetComponent<Animator> ().Play ("cat1-container-up");
		Category2Container.GetComponent<Animator> ().Play ("cat2-container-up");
		Category3Container.GetComponent<Animator> ().Play ("cat3-container-up");

        yield return new WaitForSeconds (0.4f);

		HeadingButtonContainer.GetComponent<Animator> ().Play ("hb-show");
        yield return new WaitForSeconds(0.1f);

        Category1Container.GetComponent<Animator> ().Play ("category-show");
        yield return new WaitForSeconds(0.1f);

        Category2Container.GetComponent<Animator> ().Play ("category-show");
        yield return new WaitForSeconds(0.1f);

        Category3Container.GetComponent<Animator> ().Play ("category-show");
        yield return new WaitForSeconds (0.5f);
	}

	/// <summary>
	/// Returning from the level list: the categories are first set to an invisible state so they
	/// can reappear from nothing while the heading grows back; the whole run takes 0.8 seconds.
	/// </summary>
	public IEnumerator FromMixedLevelChoice() {

		Category1Container.GetComponent<Animator> ().Play ("category-not-visible");
		Category2Container.GetComponent<Animator> ().Play ("category-not-visible");
		Category3Container.GetComponent<Animator> ().Play ("category-not-visible");


        HeadingButtonContainer.GetComponent<Animator> ().Play ("hb-big");
		yield return new WaitForSeconds (0.1f);

		Category1Container.GetComponent<Animator> ().Play ("category-show-appear");
		yield return new WaitForSeconds(0.1f);

		Category2Container.GetComponent<Animator> ().Play ("category-show-appear");
		yield return new WaitForSeconds(0.1f);

		Category3Container.GetComponent<Animator> ().Play ("category-show-appear");

        yield return new WaitForSeconds (0.5f);
	}

	/// <summary>
	/// Hides from the top down and holds a full second at the end, so the caller waits 1.2 seconds
	/// (0.1 + 0.1 + 1.0) before switching to the main menu.
	/// </summary>
	public IEnumerator GoToMainMenu() {

		HeadingButtonContainer.GetComponent<Animator> ().Play ("hb-hide");
        Category1Container.GetComponent<Animator>().Play("category-hide");
        yield return new WaitForSeconds(0.1f);

        Category2Container.GetComponent<Animator>().Play("category-hide");
        yield return new WaitForSeconds(0.1f);

        Category3Container.GetComponent<Animator>().Play("category-hide");

        yield return new WaitForSeconds(1.0f);
	}

	/// <summary>
	/// Categories leave in reverse order, bottom first, and the heading recolors together with the
	/// last one; the total is 0.7 seconds.
	/// </summary>
	public IEnumerator GoToMixedLevelChoice() {
        Category3Container.GetComponent<Animator> ().Play ("cat-container-disappear");
		yield return new WaitForSeconds(0.1f);
        
		Category2Container.GetComponent<Animator> ().Play ("cat-container-disappear");
		yield return new WaitForSeconds(0.1f);

        
		Category1Container.GetComponent<Animator> ().Play ("cat-container-disappear");

        HeadingButtonContainer.GetComponent<Animator>().Play("hb-recolor");

        yield return new WaitForSeconds (0.5f);
    }
}
