using UnityEngine;

/// <summary>
/// Placeholder for the cheat checks. GameController finds one in the scene or adds one and calls
/// Start itself; nothing reads anything from it.
/// </summary>
public class AntiCheat : MonoBehaviour {

	public void Start() {
	}
}
