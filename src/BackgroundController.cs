using UnityEngine;

/// <summary>
/// The game scene's background. GameController holds it; nothing calls a member of it.
/// </summary>
public class BackgroundController : MonoBehaviour {
}
