/*
 * Lists the image-type questions of one category as pooled buttons under a parent transform.
 * SetCategory must run before Start, because SetupLevels reads the current category's id; the
 * heading text is set at the same moment. Buttons in use are tracked so that ClearLevels can
 * return them to the pool before the list is rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageLevelChoiceController : MonoBehaviour {

    public Text headingText;


    public SimpleObjectPool imageLevelButtonObjectPool;
    public Transform imageLevelButtonParent;
    
    List<GameObject> imageLevelButtonGameObjects = new List<GameObject> ();

    private Category currentCategory;



    // Use this for initialization
    void Start() {

        SetupLevels ();
		
	}
	
	// Update is called once per frame
	void Update() {
		

    }

    void SetupLevels() {
        ClearLevels ();

        GameDataManager gameDataManager = FindObjectOfType<GameDataManager>();
        List<Question> questions = gameDataManager.questions;
        for (int i = 0; i < questions.Count; ++i) {

            // Matches on the category id and the literal type "image"; questions of other types or
            // categories get no button.
            if ( questions[i].category.Equals(currentCategory.id) && questions[i].type.Equals("image") ) {
                GameObject imageLevelButtonGameObject = imageLevelButtonObjectPool.GetObject();
                // Passing false keeps the button's local layout instead of preserving its world
                // position, as UI children need.
                imageLevelButtonGameObject.transform.SetParent(imageLevelButtonParent, false);
                imageLevelButtonGameObjects.Add(imageLevelButtonGameObject);
                ImageLevelButton imageLevelButton = imageLevelButtonGameObject.GetComponent<ImageLevelButton>();
                imageLevelButton.Setup(questions[i]);
            }
        }
    }

    void ClearLevels() {
        // Drains from the front until the list is empty, returning each object to the pool that
        // handed it out.
        while (imageLevelButtonGameObjects.Count > 0) {
            imageLevelButtonObjectPool.ReturnObject(imageLevelButtonGameObjects[0]);
            imageLevelButtonGameObjects.RemoveAt(0);
        }
    }


    public void SetCategory(Category category) {
        this.currentCategory = category;
        this.headingText.text = category.name;
    }

}
