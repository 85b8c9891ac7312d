/*
 * Cycles through this object's children one at a time, showing each for 2 seconds after a 2-second
 * start delay. StartListing and CallBack invoke each other in turn to do this.
 */
using UnityEngine;

public class BrowseControls : MonoBehaviour {

    private GameObject[] kontrole;
    private int i;

	// Use this for initialization
	void Start () {

        kontrole = new GameObject[transform.childCount];
        for(int j = 0; j < kontrole.Length; j++)
        {
            kontrole[j] = transform.GetChild(j).gameObject;
        }
        Invoke("StartListing", 2f);
	}

    void StartListing()
    {
        if(i < kontrole.Length)
        {
            if(kontrole[i] != null)
            {
                kontrole[i].SetActive(true);
                Invoke("CallBack", 2f);
            }
            else
            {
                // A destroyed child ends the cycle here, because no further invoke is scheduled.
                return;
            }
        }
    }

    void CallBack()
    {
        Invoke("StartListing", 2f);
        kontrole[i].SetActive(false);
        i++;
    }
}
