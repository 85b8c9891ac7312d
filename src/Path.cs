/*
 * Turns the positions of this object's children into a LeanTween spline and tweens karakter along
 * it. OnDrawGizmos rebuilds the spline on every draw, so moved children show in red.
 */
using UnityEngine;

public class Path : MonoBehaviour {
	private Vector3[] targets;
	private Transform myTrans;
	public GameObject karakter;



	private LTSpline cr;
	// Use this for initialization
	void Awake () {
		myTrans = transform;
		targets = new Vector3 [transform.childCount];
		// Child order sets the order of points along the spline.
		for (int i = 0; i < myTrans.childCount; i++) {
			targets [i] = myTrans.GetChild (i).position;
		
		}
		cr = new LTSpline (targets);
	}
	/// <summary>
	/// This overload eases out. The onComplete overload moves at constant speed.
	/// </summary>
	public void pomeriMe(float time, bool rotation){
		LeanTween.move (karakter, cr, time).setOrientToPath(rotation).setEase(LeanTweenType.easeOutQuad);
	}



	public void pomeriMe(float time, bool rotation, System.Action onComplete){
		LeanTween.move (karakter, cr, time).setOrientToPath(rotation).setEase(LeanTweenType.linear).setOnComplete(onComplete);
		
		
	
	}

	void OnDrawGizmos(){
		myTrans = transform;
		targets = new Vector3 [transform.childCount];
		for (int i = 0; i < myTrans.childCount; i++) {
			targets [i] = myTrans.GetChild (i).position;
		}
		cr = new LTSpline (targets);
		Gizmos.color = Color.red;
		if(cr != null)
		cr.gizmoDraw(-1);
		
	}
}
