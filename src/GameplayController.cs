/*
 * Base for gameplay modes. StartGameplay, Correct and Wrong are empty hooks that a mode overrides,
 * and SetButtonsEnabled blocks or frees touches by toggling UntouchableOverlay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameplayController : MonoBehaviour {

    /// <summary>
    /// While active, it blocks input to everything beneath it.
    /// </summary>
    public GameObject UntouchableOverlay;

    // Use this for initialization
    public virtual void Start () {
		
	}

    public virtual void StartGameplay() {
        
    }

    // Update is called once per frame
    public void Update() {

    }

    public virtual void Correct() {
        
    }

    public virtual void Wrong(List<string> parameters) {
        
    }

    public void SetButtonsEnabled(bool enabled) {
        if (enabled) {
            UntouchableOverlay.SetActive(false);
        }
        else {
            UntouchableOverlay.SetActive(true);
        }
    }
}
