using UnityEngine;

public class LookAt : MonoBehaviour {
	public Transform target;
	private Transform myTrans;

	// Use this for initialization
	protected virtual void Start () {
		myTrans = transform;
	}
	
	// Update is called once per frame
	protected void Update () {
		// target must be assigned before the first frame; the rotation is recomputed every frame.
		transform.rotation = Quaternion.LookRotation (target.position - myTrans.position);
	}
}
