/*
 * Drives a regular enemy as a state machine over a NavMeshAgent and an Animator, with health in
 * the sibling HPManager. The enemy registers with KurciIduUFajt when enabled and reports its death
 * there, which keeps that manager's enemy count. In IDLE a coroutine looks for the player once a
 * second, and CHASE runs until the enemy is within reach. An attack leads to COOLDOWN, and
 * COOLDOWN and HIT both return to IDLE, so the enemy must find the player again before it chases.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBeh : MonoBehaviour {
    public enum TURAKSTATE
    {
        IDLE = 0,
        CHASE = 1,
        ATTACK = 2,
        COOLDOWN = 3,
        HIT = 4,
        DEATH = 5
    }

    public TURAKSTATE currentState;

    Animator animController;
    NavMeshAgent agent;
    /// <summary>
    /// IDLE uses this for facing before any detection, so it needs a value before then;
    /// CheckForGeorge replaces it with whatever it finds.
    /// </summary>
    public Transform plejer;
    public float cooldownAfterAttack;
    public float cooldownAfterHit;
    float coolDownCounterAttack;
    float coolDownCounterHit;

    public GameObject areaUdarca;
    HPManager hpManager;


    // Use this for initialization
    void OnEnable()
    {
        // This counts once per enable, so disabling and re-enabling the component adds to the
        // count again.
        KurciIduUFajt.instance.AddEnemy();
        hpManager = GetComponent<HPManager>();
        agent = GetComponent<NavMeshAgent>();
        animController = GetComponentInChildren<Animator>();

        ChangeState(TURAKSTATE.IDLE);
    }

    void Start()
    {
        hpManager = GetComponent<HPManager>();
        agent = GetComponent<NavMeshAgent>();
        animController = GetComponentInChildren<Animator>();

        ChangeState(TURAKSTATE.IDLE);
    }

    // Update is called once per frame
    void Update()
    {
        switch (currentState)
        {
            case TURAKSTATE.IDLE:
                transform.rotation = Quaternion.LookRotation(plejer.position - transform.position);
                break;
            case TURAKSTATE.CHASE:
                agent.SetDestination(plejer.position);

                // 1.2 units is the attack reach; closer than that, the enemy attacks and enters
                // COOLDOWN in the same call.
                if (Vector3.Distance(transform.position, plejer.position) < 1.2f)
                {
                    ChangeState(TURAKSTATE.ATTACK);
                }

                break;

            case TURAKSTATE.COOLDOWN:
                transform.rotation = Quaternion.LookRotation(plejer.position - transform.position);
                coolDownCounterAttack += Time.deltaTime;

                if (coolDownCounterAttack > cooldownAfterAttack)
                {
                    // Going back to IDLE restarts the detection scan instead of resuming the
                    // chase.
                    ChangeState(TURAKSTATE.IDLE);
                }

                break;

            case TURAKSTATE.HIT:
                transform.rotation = Quaternion.LookRotation(plejer.position - transform.position);
                coolDownCounterHit += Time.deltaTime;

                if (coolDownCounterHit > cooldownAfterHit)
                {
                    ChangeState(TURAKSTATE.IDLE);
                }

                break;
        }
    }

    public void ChangeState(TURAKSTATE nextState)
    {
        currentState = nextState;

        switch (currentState)
        {
            case TURAKSTATE.IDLE:
                // Each entry into IDLE starts a new scan coroutine, and a scan ends by itself once
                // it sees that the state has left IDLE.
                StartCoroutine(CheckForGeorge());
                break;

            case TURAKSTATE.CHASE:
                agent.Resume();
                animController.SetBool("run", true);
                break;

            case TURAKSTATE.ATTACK:
                animController.SetBool("run", false);
                animController.SetTrigger("attack");
                agent.Stop();
                ChangeState(TURAKSTATE.COOLDOWN);
                break;

            case TURAKSTATE.COOLDOWN:
                coolDownCounterAttack = 0f;

                break;

            case TURAKSTATE.HIT:
                agent.Stop();
                animController.SetBool("run", false);
                animController.SetTrigger("hit");
                coolDownCounterHit = 0f;

                break;

            case TURAKSTATE.DEATH:
                agent.Stop();
                animController.SetBool("run", false);
                animController.SetTrigger("death");

                agent.enabled = false;
                GetComponent<Collider>().enabled = false;


                // Removes only this component; the GameObject stays in the scene on its death
                // trigger.
                Destroy(this);
                break;
        }
    }

    IEnumerator CheckForGeorge()
    {
        while (true)
        {
            if (currentState == TURAKSTATE.IDLE)
            {
                // The mask 256 is 1 << 8, so only colliders on layer 8 within 5 units are found.
                // Any hit sets plejer and switches the enemy to CHASE.
                Collider[] sviKolajderi = Physics.OverlapSphere(this.transform.position, 5f, 256);
                for (int i = 0; i < sviKolajderi.Length; i++)
                {
                    plejer = sviKolajderi[i].gameObject.transform;
                    ChangeState(TURAKSTATE.CHASE);
                }

                yield return new WaitForSeconds(1f);
            }
            else
            {
                break;
            }
        }
    }

    public void TakeHit(int amount)
    {
        if (hpManager.TakeDamage(amount))
        {
            ChangeState(TURAKSTATE.DEATH);
            // Reports the death after switching state, which drops the manager's count by one.
            KurciIduUFajt.instance.EnemyDead();
        }
        else
        {
            ChangeState(TURAKSTATE.HIT);
        }
    }
}
