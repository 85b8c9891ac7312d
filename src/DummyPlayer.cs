/*
 * Moves this object in its local space from the Horizontal and Vertical axes, and keeps
 * plejerAreaUdarca active only while Space is held.
 */
using UnityEngine;

public class DummyPlayer : MonoBehaviour {

    public float speed;
    public GameObject plejerAreaUdarca;

    void FixedUpdate ()
    {
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");

        
        transform.Translate(new Vector3(h, 0, v) * speed* Time.deltaTime);

    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            plejerAreaUdarca.SetActive(true);
        }
        else
        {
            plejerAreaUdarca.SetActive(false);
        }
    }
}
