/*
 * Shared base for question stages. Correct and Wrong play the matching sound through the game
 * controller, which SetGameController must set first; without it they play nothing.
 */
using UnityEngine;

public class Controller : MonoBehaviour {

    protected GameController gameController;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public virtual void Correct() {
        if(gameController != null) {
            gameController.PlayCorrect();
        }
    }

    public virtual void Wrong() {
        if (gameController != null) {
            gameController.PlayWrong();
        }
    }

    public void SetGameController(GameController gc) {
        gameController = gc;
    }
}
