/*
 * Applies amountOfDamage when something enters this trigger, and playerWeapon chooses the side:
 * player weapons hit enemies or the boss, while other weapons hit the player.
 */
using UnityEngine;

public class DamageDealer : MonoBehaviour {
    public int amountOfDamage;
    public bool playerWeapon;

    /// <summary>
    /// Player weapons hurt only layer 9 objects; enemy weapons hurt only the player.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (playerWeapon)
        {
            if (other.gameObject.layer == 9)
            {
                EnemyBeh enemy = other.gameObject.GetComponent<EnemyBeh>();
                if (enemy != null)
                {
                    enemy.TakeHit(amountOfDamage);
                }
                else
                {
                    // Anything on layer 9 without an EnemyBeh is taken to be the boss, so it must
                    // carry a BossController.
                    other.gameObject.GetComponent<BossController>().TakeHit(amountOfDamage);
                }
                
            }
        }
        else
        {
            PlayerControllerPelveza player = other.GetComponent<PlayerControllerPelveza>();
            if (player != null)
            {
                player.AnimGotHit(amountOfDamage);
            }
        }
    }
}
