/*
 * Drives a boss as a state machine over a NavMeshAgent and an Animator, with health held by the
 * sibling HPManager and shown on a slider. ChangeState does each state's entry work (animation
 * triggers, stopping or resuming the agent, resetting timers), and Update runs the ongoing work of
 * CHARGE, COOLDOWN and HIT, moving on when a distance or timer condition is met. Damage arrives
 * through TakeHit, which picks DEATH, a single TAUNT below half health, or HIT.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossController : MonoBehaviour {

    public enum BOSSSTATE
    {
        CHARGE = 0,
        ATTACK = 1,
        COOLDOWN = 2,
        HIT = 3,
        DEATH = 4,
        TAUNT = 5
    }

    public GameObject hpCanvasGO;
    public Slider hpSlider;

    /// <summary>
    /// Assign this through ChangeState; writing it directly skips the entry work for the state.
    /// </summary>
    public BOSSSTATE currentState;

    Animator animController;
    public RuntimeAnimatorController animControllerRuntime;
    NavMeshAgent agent;
    public Transform plejer;
    public float cooldownAfterAttack;
    public float cooldownAfterHit;
    float coolDownCounterAttack;
    float coolDownCounterHit;

    public GameObject areaUdarca;
    HPManager hpManager;

    /// <summary>
    /// Start overwrites this with half of maxHP, so a value set in the Inspector is not kept.
    /// </summary>
    public int hpPosleKojegKrece;
    bool taundted = false;

    // Use this for initialization
    void Start()
    {
        hpCanvasGO.SetActive(true);
        taundted = false;

        hpManager = GetComponent<HPManager>();
        // Integer division: a maxHP of 100 gives 50, and a maxHP of 101 also gives 50.
        hpPosleKojegKrece = hpManager.maxHP / 2;
        agent = GetComponent<NavMeshAgent>();
        agent.enabled = true;


        animController = GetComponentInChildren<Animator>();

        animController.runtimeAnimatorController = animControllerRuntime;

        ChangeState(BOSSSTATE.CHARGE);
    }

    // Update is called once per frame
    void Update()
    {
        switch (currentState)
        {
            case BOSSSTATE.CHARGE:
                agent.SetDestination(plejer.position);

                // 1.7 units is the boss's reach; within it the boss attacks and drops into
                // COOLDOWN in the same call.
                if (Vector3.Distance(transform.position, plejer.position) < 1.7f)
                {
                    ChangeState(BOSSSTATE.ATTACK);
                }

                break;

            case BOSSSTATE.COOLDOWN:
                // Keeps the boss facing the player while it waits, since the agent is stopped.
                transform.rotation = Quaternion.LookRotation(plejer.position - transform.position);
                coolDownCounterAttack += Time.deltaTime;

                if (coolDownCounterAttack > cooldownAfterAttack)
                {
                    ChangeState(BOSSSTATE.CHARGE);
                }

                break;

            case BOSSSTATE.HIT:
                transform.rotation = Quaternion.LookRotation(plejer.position - transform.position);
                coolDownCounterHit += Time.deltaTime;

                if (coolDownCounterHit > cooldownAfterHit)
                {
                    ChangeState(BOSSSTATE.CHARGE);
                }

                break;
        }
    }

    public void ChangeState(BOSSSTATE nextState)
    {
        currentState = nextState;

        switch (currentState)
        {
            case BOSSSTATE.CHARGE:
                agent.Resume();
                animController.SetBool("run", true);
                break;

            case BOSSSTATE.ATTACK:
                animController.SetBool("run", false);
                animController.SetTrigger("attack");
                agent.Stop();
                // ATTACK is never held across frames: it fires the trigger and at once hands over
                // to COOLDOWN, which resets the attack timer.
                ChangeState(BOSSSTATE.COOLDOWN);
                break;

            case BOSSSTATE.COOLDOWN:
                coolDownCounterAttack = 0f;

                break;

            case BOSSSTATE.HIT:
                agent.Stop();
                animController.SetBool("run", false);
                animController.SetTrigger("hit");
                coolDownCounterHit = 0f;

                break;

            case BOSSSTATE.TAUNT:
                agent.Stop();
                animController.SetTrigger("taunt");
                animController.SetBool("run", false);
                // TAUNT has no Update branch, so this delayed call is what returns the boss to
                // CHARGE after 2 seconds.
                Invoke("ContinueFight", 2f);
                break;

            case BOSSSTATE.DEATH:
                agent.Stop();
                animController.SetBool("run", false);
                animController.SetTrigger("death");
                agent.enabled = false;
                GetComponent<Collider>().enabled = false;


                // Removes only this component, so the GameObject stays in the scene with its
                // Animator on the death trigger.
                Destroy(this);
                break;
        }
    }

    private void ContinueFight()
    {
        ChangeState(BOSSSTATE.CHARGE);
    }

    public void TakeHit(int amount)
    {
        bool dead = hpManager.TakeDamage(amount);
        // The slider shows hp after the damage, which may be zero or negative.
        hpSlider.value = hpManager.hp;
        if (dead)
        {
            ChangeState(BOSSSTATE.DEATH);
        }
        else if (hpManager.hp < hpPosleKojegKrece && !taundted) //menjanje faze
        {
            // This branch runs at most once per fight. With maxHP 100 the threshold is 50, so a
            // hit taking hp from 60 to 45 causes a taunt instead of a flinch, and later hits go to
            // HIT.
            taundted = true;
            ChangeState(BOSSSTATE.TAUNT);
        }
        else
        {
            ChangeState(BOSSSTATE.HIT);
        }
    }
}
