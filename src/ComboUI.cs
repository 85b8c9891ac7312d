/*
 * Writes the hit count and combo name to two Text elements. A count of 5 shows as "x5 combo", and
 * a null name clears the name text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboUI : MonoBehaviour
{
    private const string COMBO_PATTERN = "x{0} combo";

    public Text comboText;
    public Text comboNameText;


    public void NotifyUI(int hitCount, string comboName)
    {
        comboText.text = string.Format(COMBO_PATTERN, hitCount);

        if (comboName == null)
            comboName = string.Empty;
        comboNameText.text = comboName;
    }
}
