using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuBeh : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Jump loads build index 1 and Shoot quits; quitting is ignored in the editor.
		if (Input.GetButtonDown ("Jump"))
			 SceneManager.LoadScene(1); 
		
			
		else if (Input.GetButtonDown ("Shoot"))
			Application.Quit ();
			
		
	}
}
