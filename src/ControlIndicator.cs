/*
 * Shows a control's name in a text label, and lets callers show or hide the indicator's own
 * GameObject.
 */
using UnityEngine;
using TMPro;

public class ControlIndicator : MonoBehaviour
{
    public GameObject GO;
    public TextMeshProUGUI Text;

    public void SetActive(bool isActive)
    {
        this.gameObject.SetActive(isActive);
    }

    public void Setup(string controlName)
    {
        Text.text = controlName;
    }
}
