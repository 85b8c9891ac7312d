using UnityEngine;

public class BossWeapon : MonoBehaviour {
    public int strength;
    public Transform boss;
    
    /// <summary>
    /// Assumes anything entering this trigger carries PlayerControllerPelveza; other colliders
    /// would fail here.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        other.GetComponent<PlayerControllerPelveza>().AnimGotHit(strength);
    }
}
