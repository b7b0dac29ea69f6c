using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for the letter-keyboard screen; links the keyboard back to this controller at start.
/// </summary>
public class GuessController : Controller {

    public AnswerKeyboardController keyboardController;

    // Use this for initialization
    public virtual void Start () {
        keyboardController.SetGuessController(this);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public override void Correct() {
        base.Correct();
    }

    public override void Wrong() {
        base.Wrong();
    }
}
