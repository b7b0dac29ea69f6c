/*
 * Forwards a click to the scene's CategoryChoiceController, found once at Start, with this
 * button's category id.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoryButton : MonoBehaviour {
	public string CategoryId; 
	private CategoryChoiceController categoryChoiceController;

	void Start () {
		categoryChoiceController = FindObjectOfType<CategoryChoiceController>();
	}

	void Update () {
	}

	public void HandleClick() {
		categoryChoiceController.OnClickCategory(CategoryId);
	}
}
