/*
 * Coroutines that bring the main menu's colored button containers and the shop button on and off
 * screen through named Animator states. Each starts all of its moves and then waits long enough
 * for the last clip, so the caller can yield on it before switching screens. ShowButtons activates
 * the shop container before animating it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuAnimationsController : MonoBehaviour {


	public GameObject YellowContainer;
	public GameObject BlueContainer;
	public GameObject PurpleContainer;
    public GameObject GreenContainer;
	public GameObject ShopButtonContainer;

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }


    public IEnumerator ShowButtons()
    {
		
		YellowContainer.GetComponent<Animator>().Play("yellow-container-down");
        BlueContainer.GetComponent<Animator>().Play("blue-container-down");
        PurpleContainer.GetComponent<Animator>().Play("purple-container-down");
        GreenContainer.GetComponent<Animator>().Play("green-container-down");

        // The four containers move down in 0.4 seconds; the show clips then run together, so the
        // whole entry takes 0.9 seconds.
        yield return new WaitForSeconds(0.4f);

        ShopButtonContainer.SetActive(true);
        ShopButtonContainer.GetComponent<Animator>().Play("shop-show");
        YellowContainer.GetComponent<Animator>().Play("yellow-show");

        BlueContainer.GetComponent<Animator>().Play("blue-show");

        PurpleContainer.GetComponent<Animator>().Play("purple-show");
        yield return new WaitForSeconds(0.5f);
		
    }

    /// <summary>
    /// Hides the shop and colored buttons in a 0.1 second cascade and then holds 1.5 seconds, 1.7
    /// seconds in all, before the caller leaves the menu.
    /// </summary>
    public IEnumerator HideButtons()
    {
		
        ShopButtonContainer.GetComponent<Animator>().Play("shop-hide");
        YellowContainer.GetComponent<Animator>().Play("yellow-hide");
        yield return new WaitForSeconds(0.1f);

        BlueContainer.GetComponent<Animator>().Play("blue-hide");
        yield return new WaitForSeconds(0.1f);

        PurpleContainer.GetComponent<Animator>().Play("purple-hide");
        yield return new WaitForSeconds(1.5f);
		
    }

}
