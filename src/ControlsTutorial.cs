/*
 * Shows tutorial messages as a fading IMGUI label and locks the cursor on mouse clicks. Hint
 * triggers set the text and its visibility through setMessage and setShowMsg, and OnGUI fades the
 * alpha toward the requested state.
 */
using UnityEngine;

public class ControlsTutorial : MonoBehaviour {

	private string message = "" ;
	private bool showMsg;

	private int w = 550;
	private int h = 100;

	private Rect textArea;

	private GUIStyle style;
	private Color textColor;
	
	void Awake () {
		style = new GUIStyle();
		style.alignment = TextAnchor.MiddleCenter;
		style.fontSize = 36;
		style.wordWrap = true;
		textColor = Color.white;
		textColor.a = 0f;
		
		// The label is centred at the top using the screen width read in Awake. With a width of
		// 1920 it spans x 685 to 1235, and later resizes are not picked up.
		textArea = new Rect((Screen.width - w)/2, 0, w, h);
	}

	void Update () {
		if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1)){
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}
		
		if(Input.GetKeyDown("escape")){
			// Escape frees the cursor and shows it.
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}
	}

	void OnGUI () {
        if (showMsg)
        {
            if(textColor.a <= 1)
            {
                // At 0.5 per second, a full fade in or out takes about 2 seconds.
                textColor.a += 0.5f * Time.deltaTime;
            }
        }
        else if (textColor.a > 0)
        {
            textColor.a -= 0.5f * Time.deltaTime;
        }

        style.normal.textColor = textColor;

		GUI.Label(textArea, message, style);
	}

	public void setShowMsg(bool show){
		showMsg = show;
	}

	public void setMessage(string msg){
		message = msg;
	}
}
