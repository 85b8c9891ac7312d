using UnityEngine;

/// <summary>
/// Empty behaviour; it holds no logic of its own.
/// </summary>
public class CheckPointBeh : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
}
