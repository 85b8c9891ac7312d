using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Records recent attack inputs to detect named combos and counts consecutive hits for the combo
/// UI.
/// </summary>
public class ComboCtrl : MonoBehaviour
{
    [System.Serializable]
    public class ComboSequenceHolder
    {
        public string comboName;
        public List<AttackType> sequence;
    }

    public static ComboCtrl instance;

    internal class ComboTracker
    {
        internal float hitTime;
        internal float endTime;
        internal AttackType type;

        /// <summary>
        /// Each input stays valid for comboInputCheckTime seconds, e.g. hit at 10.0 with a 0.8
        /// window expires at 10.8.
        /// </summary>
        public ComboTracker(float hitTime, AttackType type)
        {
            this.hitTime = hitTime;
            // Reads the singleton, so a tracker can only be built after Awake has set instance.
            this.endTime = hitTime + ComboCtrl.instance.comboInputCheckTime;
            this.type = type;
        }
    }

    public List<ComboSequenceHolder> combos;			// Attack sequences

    [Header("**************")]
    public float comboInputCheckTime;			// How much time player has to make next input for sequence to qualify as combo
    public int comboSequenceLength;				// Number of consecutive inputs required to qualify as combo
    public ComboUI comboText;					// UI text element for notifying player of combo in real time

    float lastHitTime;							// Time of last hit
    private int _comboCount;					// Hit combo counte store
    private Queue<ComboTracker> inputSequence;	// Queue that tracks attack sequence

    [Header("Hit count combo")]
    public float addComboCountTime = 3f;        // interval between two clicks that can add to combo count


    // Current combo
    int currentComboIndex = -1;

	// Track hit combo count
    private int hitCount
    {
        // Setting the count also restarts the break timer and refreshes the UI with the current
        // combo name, if any.
        get
        { return _comboCount; }
        set {
            _comboCount = value;
            lastHitTime = Time.time;
            string comboName = string.Empty;

            if (currentComboIndex != -1)
            {
                comboName = combos[currentComboIndex].comboName;
            }

            comboText.NotifyUI(_comboCount, comboName);
			}
    }


    /// <summary>
    /// Find combo index if any from current input sequence
    /// </summary>
    /// <returns>Combo index or -1, if combo not found</returns>
    int GetComboIndexIfAny()
    {
        // Fewer inputs than the sequence length can never match a combo.
        if (inputSequence.Count < comboSequenceLength)
            return -1;

        // Copied so the match check leaves the live queue untouched.
        Queue<ComboTracker> temp = new Queue<ComboTracker>(inputSequence);
        List<AttackType> current = new List<AttackType>();
        for (int i = 0; i < comboSequenceLength; i++)
        {
            current.Add(temp.Dequeue().type);
        }

        for (int i = 0; i < combos.Count; i++)
        {
            // First matching entry wins, so duplicate sequences in the list make the later ones
            // unreachable.
            if (combos[i].sequence.SequenceEqual(current))
                return i;
        }

        return -1;
    }

    /// <summary>
    /// Update input sequence queue on each frame
    /// </summary>
    void UpdateInputSequenceQueue()
    {
        // Pop one input sequence item each frame, if its time is not within threshold
        if (inputSequence.Count > 0 && inputSequence.Peek().endTime <= Time.time)
            inputSequence.Dequeue();
    }

    /// <summary>
    /// Update time for hit combo count
    /// </summary>
    void UpdateHitComboCountTime()
    {
        // With no hit for addComboCountTime seconds, the count returns to zero and the UI is
        // refreshed.
        if (lastHitTime + addComboCountTime <= Time.time)
        {
            BreakCombo();       //  restart combo 
        }
    }

    /// <summary>
    /// Perform player attack
    /// </summary>
    /// <param name="type">Attack type. Returns combo index if any or -1 if combo not found</param>
    public int DoAttack(AttackType type)
    {
        // ATTACK_NONE resets the combo index but leaves the queue and hit count unchanged.
        if (type == AttackType.ATTACK_NONE)
        {
            Debug.LogError("Ne moze attack type none druze.");
            currentComboIndex = -1;
            return currentComboIndex;
        }

        //record input sequence in queue
        inputSequence.Enqueue(new ComboTracker(Time.time, type));



        // DequeueOnExceed
        if (inputSequence.Count == comboSequenceLength + 1)
        {
            inputSequence.Dequeue();
        }
        else if (inputSequence.Count > comboSequenceLength + 1)
        {
            Debug.LogError("Hjustone imamo frku.");
        }

        // Check if there is any combo from input sequence
        currentComboIndex = GetComboIndexIfAny();

        if (currentComboIndex != -1)
        {
            // Cleared after a match so the same inputs cannot trigger the combo again on the next
            // attack.
            inputSequence.Clear();
        }

        // Add to hit count
        hitCount++;

        if (currentComboIndex > -1)
        {
            Debug.Log("Combo index: " + currentComboIndex.ToString());
        }

        return (currentComboIndex);
    }

    public void BreakCombo()
    {
        hitCount = 0;
    }

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Built in Start, so DoAttack before Start would hit a null queue.
        inputSequence = new Queue<ComboTracker>();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateInputSequenceQueue();
        UpdateHitComboCountTime();
    }

    /// <summary>
    /// Keyboard test hook; nothing calls it.
    /// </summary>
    void Test()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            DoAttack(AttackType.ATTACK_LIGHT);
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            DoAttack(AttackType.ATTACK_HARD);
        }
    }
}
