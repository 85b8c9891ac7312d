/*
 * A hint trigger placed under a ControlsTutorial parent. The tagged Player entering it shows this
 * object's message once, and the Player leaving it hides the message and destroys the hint object.
 */
using UnityEngine;

public class HintManagement : MonoBehaviour {

	public string message = string.Empty;

	private GameObject player ;
	private bool used;
	
	private ControlsTutorial manager;
	
	// Use this for initialization
	void Awake () {
		player = GameObject.FindGameObjectWithTag ("Player");
		manager = transform.parent.GetComponent<ControlsTutorial>();
	}

	void OnTriggerEnter (Collider other) {
		if(other.gameObject == player && !used){
			manager.setShowMsg(true);
			manager.setMessage(message);
			used = true;
		}
	}

	void OnTriggerExit(Collider other){
		if(other.gameObject == player){
			manager.setShowMsg(false);
			Destroy(this.gameObject);
		}
	}
}
