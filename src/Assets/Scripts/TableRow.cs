/*
 * Writes one statistics row's values into its Text fields; any field without an assigned Text is
 * skipped instead of throwing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TableRow : MonoBehaviour
{
    [SerializeField] private Text numberText;
    [SerializeField] private Text fullNameText;
    [SerializeField] private Text theoryText;
    [SerializeField] private Text practiceText;

    /// <summary>
    /// Theory and practice default to empty strings, leaving those cells blank when omitted.
    /// </summary>
    public void Initialize(int number, string fullName, 
                           string theory = "", string practice = "")
    {
        if (numberText != null) numberText.text = number.ToString();
        if (fullNameText != null) fullNameText.text = fullName;
        if (theoryText != null) theoryText.text = theory;
        if (practiceText != null) practiceText.text = practice;
    }
}
