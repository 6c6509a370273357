/*
 * Copies a given string into the text of an inspector-assigned label.
 */
using UnityEngine;

public class VictoryLabelSetter : MonoBehaviour {

    [SerializeField]
    private UILabel victoryLabel;

    public void SetVictoryLabel(string label)
    {
        victoryLabel.text = label;
    }
}
