/*
 * Writes four fields read from InputController.obj into its text label every frame, labelled H, V,
 * MH and MV.
 */
using UnityEngine;
using TMPro;

public class DebugText : MonoBehaviour
{
    public TextMeshProUGUI text;
    void Start()
    {
        text = this.GetComponent<TextMeshProUGUI>();
    }
    void Update()
    {
        text.text = "H: " + InputController.obj.h + "\nV: " + InputController.obj.v + "\nMH: " + InputController.obj.mh + "\nMV: " + InputController.obj.mv;
    }
}
