/*
 * When enabled, waits one frame and then, only while isUsed is false, registers itself as
 * ViewportTrigger.currentCtrl and enables every CamInstance beneath it.
 */
using UnityEngine;
using System.Collections;

public class ViewPortCtrl : MonoBehaviour 
{
	public bool isUsed;

	void OnEnable()
	{
		StartCoroutine( MrtvaKorutinaJerSeGubiNesto() );
	}

	IEnumerator MrtvaKorutinaJerSeGubiNesto()
	{
		yield return null;

		if (!isUsed) 
		{
			ViewportTrigger.currentCtrl = this;
			var camCtrls = GetComponentsInChildren<CamInstance>();
			foreach (CamInstance ci in camCtrls) 
			{
				ci.enabled = true;
			}
			isUsed = true;
		}
	}
}
