/*
 * An on-screen button configured by SetUp with a label, visibility and a list of callbacks.
 * Pressing it calls every callback in list order with the button's GameObject name.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;

public class VirtualButton : MonoBehaviour
{
    public List<Action<string>> Callbacks;

    public TextMeshProUGUI T;
    void Start()
    {

    }
    void Update()
    {

    }

    public void SetUp(List<Action<string>> callbacks, string buttonText, bool buttonInUse)
    {
        // The list is stored by reference, so later changes to it affect what a press calls.
        this.Callbacks = callbacks;
        this.T.text = buttonText;

        this.gameObject.SetActive(buttonInUse);
    }
    /// <summary>
    /// Requires SetUp to have run first so that Callbacks is set.
    /// </summary>
    public void INPUT_OnPress()
    {
        foreach (Action<string> c in Callbacks)
        {
            c(this.name);
        }
    }
}
