/*
 * Serializable bundle of the UI widgets for one challenge's skip row.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ChallengePanel {
    public Button skipButton;
    public Text nameText;
    public Image skipImage;
    public Text skipPrice;
}
