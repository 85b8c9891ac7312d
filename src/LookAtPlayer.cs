using UnityEngine;

public class LookAtPlayer : LookAt {

	// Use this for initialization
	protected override void Start () {
		base.Start ();
		// Runs after base caching; needs an active object tagged Player, otherwise this throws.
		target = GameObject.FindWithTag ("Player").transform;
	}

}
