/*
 * Manages the enemies placed under this object through a static instance. EnemyBeh calls AddEnemy
 * and EnemyDead to keep a live count, and LazyBeg is activated when that count reaches zero. Fajt
 * gives each child Animator the fight controller and enables the matching EnemyBeh, one per frame.
 * A repeating timer sends one idle enemy at the player every sendTurkEvery seconds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class KurciIduUFajt : MonoBehaviour
{
    public static KurciIduUFajt instance;
    public RuntimeAnimatorController fajtAnimController;
    public GameObject LazyBeg;
    int brTuraka;

    public float sendTurkEvery = 60f;    // 1 min po defaultu

    private void Awake()
    {
        instance = this;
    }   

    void Start () {
        // The first call also waits one interval: with 60, the calls come at 60 s, 120 s and so
        // on.
        InvokeRepeating("UBoj", sendTurkEvery, sendTurkEvery);
    }
	void UBoj()
    {
        if(brTuraka > 0)
        {
            EnemyBeh[] tura = GetComponentsInChildren<EnemyBeh>().Where(x => x.currentState == EnemyBeh.TURAKSTATE.IDLE).ToArray();

            if(tura.Length > 0)
            {
                tura[0].ChangeState(EnemyBeh.TURAKSTATE.CHASE);

                Debug.Log("Ide turchin");
            }
        }
    }

    public  void Fajt()
    {

        StartCoroutine(FajtIEnum());
    }
    IEnumerator FajtIEnum()
    {
        var rac = GetComponentsInChildren<Animator>();
        // Passing true also returns components on inactive children. The loop pairs rac[i] with
        // eb[i], so both arrays must list the enemies in the same order.
        var eb = GetComponentsInChildren<EnemyBeh>(true);
        for(int i = 0; i < rac.Length; i++) { 
        yield return null;
        rac[i].runtimeAnimatorController = fajtAnimController;
        // Enabling the component runs EnemyBeh.OnEnable, which calls AddEnemy, so the count grows
        // as enemies are released.
        eb[i].enabled = true;
        }
            
    }

    public void AddEnemy()
    {
        brTuraka++;
    }

    public void EnemyDead()
    {
        brTuraka--;
        if(brTuraka == 0)
        {
            LazyBeg.SetActive(true);
        }
    }
}
