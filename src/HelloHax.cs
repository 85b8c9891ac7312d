using UnityEngine;

/// <summary>
/// Prints a greeting at start; it does nothing else.
/// </summary>
public class HelloHax : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        print("Hello, Hax !");
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
