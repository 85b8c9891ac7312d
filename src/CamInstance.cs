/*
 * Places the attached camera on one region of the screen chosen by camType: the full screen, one
 * half, or one quarter. Start calls ShowOnViewPort, whose coroutine sets the camera's pixelRect
 * from CalcCamRect, keeps the camera disabled until the next frame, and then enables it again.
 */
using UnityEngine;
using System.Collections;

public class CamInstance : MonoBehaviour 
{
	public enum CamType
	{
		Full,
		HalfLeft,
		HalfRight,
		HalfTop,
		HalfBot,
		QuarterTopLeft,
		QuarterTopRight,
		QuarterBotLeft,
		QuarterBotRight,
	}
	
	public CamType camType;

	private Camera thisCam;

	private Rect CalcCamRect(CamType type)
	{
		// Unity puts the Rect origin at the bottom-left corner, so the Top regions start at
		// Screen.height / 2 and the Bot regions start at 0. Screen sizes are ints, so halves round
		// down: a width of 1921 gives 960.
		Rect rect = new Rect(0, 0, Screen.width, Screen.height);
		switch (type) 
		{
		case CamType.Full:
			rect = new Rect(0, 0, Screen.width, Screen.height);
			break;
		case CamType.HalfLeft: 
			{
				rect = new Rect(0, 0, Screen.width / 2, Screen.height);
				break;
			}
		case CamType.HalfRight:
			{
				rect = new Rect(Screen.width / 2, 0, Screen.width / 2, Screen.height);
				break;
			}
		case CamType.HalfTop:
			{
				rect = new Rect(0, Screen.height / 2, Screen.width, Screen.height / 2);
				break;
			}
		case CamType.HalfBot:
			{
				rect = new Rect(0, 0, Screen.width, Screen.height / 2);
				break;
			}
		case CamType.QuarterTopLeft:
			{
				rect = new Rect(0, Screen.height / 2, Screen.width / 2, Screen.height / 2);
				break;
			}
		case CamType.QuarterTopRight:
			{
				rect = new Rect(Screen.width / 2, Screen.height / 2, Screen.width / 2, Screen.height / 2);
				break;
			}
		case CamType.QuarterBotLeft:
			{
				rect = new Rect(0, 0, Screen.width / 2, Screen.height / 2);
				break;
			}
		case CamType.QuarterBotRight:
			{
				rect = new Rect(Screen.width / 2, 0, Screen.width / 2, Screen.height / 2);
				break;
			}
		default:
			break;
		}

		return rect;
	}

	IEnumerator ShowOnViewPort_IEnum()
	{
		thisCam.pixelRect = CalcCamRect (camType);
		thisCam.enabled = false;
		yield return null;
		thisCam.enabled = true;
	}

	public void ShowOnViewPort()
	{
		StartCoroutine (ShowOnViewPort_IEnum());
	}

	/// <summary>
	/// Awake runs before Start, so thisCam is already set when the coroutine uses it.
	/// </summary>
	void Awake()
	{
		thisCam = GetComponent<Camera>();
	}

	void Start () 
	{
		ShowOnViewPort ();
	}
}
