using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Android back key: it runs the back action of the newest panel that is still shown. The host puts one in
/// the scene.
/// </summary>
public class AndroidBack : MonoBehaviour
{
    public static AndroidBack instance;

    List<KeyValuePair<CanvasGroup, Action>> stack = new List<KeyValuePair<CanvasGroup, Action>>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A panel shown again replaces its older entry.
    /// </summary>
    public void PushBackStack(CanvasGroup group, Action onBack)
    {
        stack.RemoveAll(entry => entry.Key == group);
        stack.Add(new KeyValuePair<CanvasGroup, Action>(group, onBack));
    }

    void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape)) return;
        // Entries whose panel was hidden or destroyed since are dropped on the way.
        while (stack.Count > 0)
        {
            KeyValuePair<CanvasGroup, Action> top = stack[stack.Count - 1];
            stack.RemoveAt(stack.Count - 1);
            if (IsShown(top.Key))
            {
                top.Value();
                return;
            }
        }
    }

    /// <summary>
    /// A panel counts as shown while it is active and visible or still taking input: the panels are pushed as they
    /// start to fade in from alpha 0, and they cut input (or go inactive) as they start to hide.
    /// </summary>
    bool IsShown(CanvasGroup group)
    {
        return group && group.gameObject.activeInHierarchy && (group.alpha > 0 || group.interactable);
    }
}
