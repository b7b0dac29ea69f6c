/*
 * Shows a question's image, loaded from Resources by the path in its image property; clicking does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageLevelButton : MonoBehaviour {
	public Image buttonImage;
	private Question question;

	void Start () {
	}

	void Update () {
	}

	public void Setup(Question q) {
		question = q;
		
		Sprite sprite = Resources.Load<Sprite>((string)question.properties["image"]);
		buttonImage.sprite = sprite;
	}

	public void OnClick() {
	}
}
