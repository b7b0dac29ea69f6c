using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for true/false screens; adds nothing beyond the shared answer sounds.
/// </summary>
public class TrueFalseController : Controller {

    // Use this for initialization
    public virtual void Start () {
		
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
