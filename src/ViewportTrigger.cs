/*
 * Collider trigger that switches viewports. Any collider entering it either hides the current
 * ViewPortCtrl and shows this trigger's viewport, or, when isLeaaveViewportTrigger is set,
 * destroys the root object, or the grandparent when IsBoss is set.
 */
using UnityEngine;

public class ViewportTrigger : MonoBehaviour 
{
	public static ViewPortCtrl currentCtrl;
	public static ViewportTrigger currentTrigger;
	public GameObject viewport;

	public bool IsBoss;
	public bool isLeaaveViewportTrigger;
	
	public void TriggerViewport()
	{
		// currentCtrl must already have been set by a ViewPortCtrl.
		currentCtrl.gameObject.SetActive(false);
		currentTrigger = this;
		viewport.SetActive(true);
	}

	public void HideViewPort()
	{
		viewport.SetActive(false);
	}

	public void EnableKaradjokinaCamera()
	{
		if( !IsBoss )
		{
			Destroy(this.transform.root.gameObject);
		}
		else
		{
			Destroy(this.transform.parent.parent.gameObject);
		}
	}

	void HandleTrigger()
	{
		if (isLeaaveViewportTrigger) 
		{
			EnableKaradjokinaCamera();
			return;
		}

		TriggerViewport();
	}

	void OnEnable()
	{
		currentTrigger = this;
	}

	void OnTriggerEnter (Collider c)
	{
		HandleTrigger();
	}
}
