/*
 * Shop overlay that shows the player's credits and store prices and forwards purchase taps to the
 * IAPManager singleton. Show fills the labels each time the shop opens, so prices and credits are
 * read fresh, while UpdateCredits refreshes only the credits label. Escape closes the overlay
 * while it is active, since Update runs only on active objects.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShopController : MonoBehaviour {


    public Text CreditsLabelText;
    public Text NoAdsPriceText;
    public Text Credits200PriceText;
    public Text Credits800PriceText;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Hide();
        }


    }

    public void Show(){
		FindObjectOfType<SoundManager>().PlayMenuClickSound();
        CreditsLabelText.text = "Your credits: " + FindObjectOfType<GameDataManager>().credits;

        // Prices are looked up by product id, so these ids must match the ones the IAP manager
        // knows.
        NoAdsPriceText.text = IAPManager.Instance.GetItemPrice("noads");
        Credits200PriceText.text = IAPManager.Instance.GetItemPrice("credits200");
        Credits800PriceText.text = IAPManager.Instance.GetItemPrice("credits800");



        // Activated before the clip is played, because the Animator of an inactive object does not
        // play it.
        gameObject.SetActive(true);
        GetComponent<Animator>().Play("fade-in");
    }

    public void Hide() {
        FindObjectOfType<SoundManager>().PlayMenuClickSound();
        GetComponent<Animator>().Play("fade-out");

        gameObject.SetActive(false);

    }

    public void BuyNoAds() {
        IAPManager.Instance.BuyNoAds();
    }

    public void BuyCredits200() {
        IAPManager.Instance.BuyCredits200();
    }

    public void BuyCredits800() {
        IAPManager.Instance.BuyCredits800();
    }

    public void UpdateCredits() {
        this.CreditsLabelText.text = "Your credits: " + FindObjectOfType<GameDataManager>().credits;
    }
}
