/*
 * Keyboard test driver for a SubtitleManager. R loads the conversation labelled "conversation",
 * and Y loads the single line "single". T loads the trigger line "whatever", whose callback logs
 * once that line is hidden.
 */
using UnityEngine;
using SubtitleTool;
using UnityEngine.UI;

public class SubtitleHelper : MonoBehaviour
{
	public SubtitleManager mngr;

	public Text info;
	void Start()
	{
		info.enabled = true;
	}
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.R))
		{
			mngr.Load("conversation", true);
		}
		if (Input.GetKeyDown(KeyCode.T))
		{
			mngr.LoadActionTrigger("whatever", false, () =>
			                                             {
				Debug.LogError("pass");
			});
		}
		if (Input.GetKeyDown(KeyCode.Y))
		{
			mngr.Load("single", false);
		}
	}
}
