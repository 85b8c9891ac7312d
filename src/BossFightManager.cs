/*
 * Plays the boss entrance on Start. The boss is moved along bossPutanja over 4 seconds and its
 * "akcija" animation fires at 3.8 seconds. Two seconds later BossController is enabled and the
 * camera is switched, which hands the fight over to the controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossFightManager : MonoBehaviour {

    public Path bossPutanja;
    public Animator bossAnimController;
    public BossController bossController;

	// Use this for initialization
	void Start () {

        StartCoroutine(ulaznaSekvenca());
	}
	
    IEnumerator ulaznaSekvenca()
    {
        bossPutanja.pomeriMe(4f, true);
        yield return new WaitForSeconds(3.8f);
        bossAnimController.SetTrigger("akcija");
        yield return new WaitForSeconds(2f);
        bossController.enabled = true;
        ViewportTrigger.currentTrigger.EnableKaradjokinaCamera();
    }
}
