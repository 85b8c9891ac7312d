/*
 * Holds an integer health value that Start resets to maxHP. TakeDamage subtracts the amount and
 * reports death at zero or below: for example, hp 10 minus 10 is 0 and returns true.
 */
using UnityEngine;

public class HPManager : MonoBehaviour {
    public int maxHP;
    public int hp;
	// Use this for initialization
	void Start ()
    {
        hp = maxHP;
	}
	
    public bool TakeDamage(int amount)
    {
        hp -= amount;

        if(hp <= 0)
        {
            return true;
        }
        return false;
    }

    public void Regenerate(int amount)
    {
        hp += amount;
    }
}
