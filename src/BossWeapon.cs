using UnityEngine;

public class BossWeapon : MonoBehaviour {
    public int strength;
    public Transform boss;
    
    /// <summary>
    /// Hurts only the player; other colliders entering this trigger are passed over.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        PlayerControllerPelveza player = other.GetComponent<PlayerControllerPelveza>();
        if (player != null)
        {
            player.AnimGotHit(strength);
        }
    }
}
