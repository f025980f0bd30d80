/*
 * Drives a drop-down menu in which a click flips the open flag and enables the position and alpha
 * tweens on each child, plus the arrow's rotation and alpha tweens. Each call to TweenEnd counts
 * one finished tween, and once every child has reported twice, the children are shown or hidden to
 * match the open flag and the tweens are primed again. Awake fills the tween arrays by index from
 * Childs, so the three arrays stay aligned and Awake must run before the other methods use them.
 * Disabling the object closes the menu and resets every tween.
 */
using UnityEngine;

class MenuDropDown : MonoBehaviour
{
    public HideOnEnable[] Childs;
    TweenPosition[] ChildPos;
    TweenAlpha[] ChildAlpha;

    public TweenRotation ArrowRot;
    public TweenAlpha ArrowAlpha;

    bool m_open = false;
    /// <summary>
    /// Counts TweenEnd calls since the last reset and is compared against Childs.Length and twice
    /// that.
    /// </summary>
    int tweened = 0;

    void Awake()
    {
        ChildPos = new TweenPosition[Childs.Length];
        ChildAlpha = new TweenAlpha[Childs.Length];
        for (int i = 0; i < Childs.Length; i++)
        {
            ChildPos[i] = Childs[i].GetComponent<TweenPosition>();
            ChildAlpha[i] = Childs[i].GetComponent<TweenAlpha>();
        }
    }

    void OnEnable()
    {
        // Restarts the count on each enable so calls from an earlier enable do not carry over.
        tweened = 0;
        SetTweenersToShow();
    }

    void OnDisable()
    {
        m_open = false;

        if (Childs == null || 
            ChildPos == null || 
            ChildAlpha == null || 
            ArrowRot == null || 
            ArrowAlpha == null)
        {
            return;
        }

        for (int i = 0; i < Childs.Length; i++)
        {
            // Stops at the first child missing a tween, which leaves the arrow tweens untouched
            // and skips UpdateChilds.
            if (ChildPos[i] == null || ChildAlpha[i] == null)
                return;

            ChildPos[i].Toggle();
            ChildPos[i].Reset();
            ChildAlpha[i].Toggle();
            ChildAlpha[i].Reset();
        }
        ArrowRot.Toggle();
        ArrowRot.Reset();
        ArrowAlpha.Toggle();
        ArrowAlpha.Reset();
        // m_open is already false here, so every child is hidden and deactivated.
        UpdateChilds();
    }

    void OnClick()
    {
        m_open = !m_open;

        // Only opening activates children before the tweens run; when closing they stay active
        // until TweenEnd calls UpdateChilds.
        if (m_open)
        {
            UpdateChilds();
        }

        EnableTweeners();
    }

    void TweenEnd()
    {
        // With 3 children, the 3rd call primes the hide tweens and the 6th applies visibility,
        // zeroes the count and re-primes.
        tweened++;

        if (tweened == Childs.Length)
        {
            SetTweenersToHide();
        }

        if (tweened == Childs.Length * 2)
        {
            tweened = 0;
            UpdateChilds();
            SetTweenersToShow();
        }
    }

    void UpdateChilds()
    {
        // Each child's Hidden flag is set opposite to m_open and its active state equal to it.
        foreach (HideOnEnable go in Childs)
        {
            go.Hidden = !m_open;
            go.gameObject.active = m_open;
        }
    }

    void SetTweenersToHide()
    {
        for (int i = 0; i < Childs.Length; i++)
        {
            ChildPos[i].Toggle();
            ChildPos[i].enabled = false;
            ChildAlpha[i].Toggle();
            ChildAlpha[i].enabled = false;
        }
        ArrowRot.Toggle();
        ArrowRot.enabled = false;
        ArrowAlpha.Toggle();
        ArrowAlpha.enabled = false;
    }

    void SetTweenersToShow()
    {
        for (int i = 0; i < Childs.Length; i++)
        {
            ChildPos[i].Toggle();
            ChildPos[i].enabled = false;
            ChildAlpha[i].Toggle();
            ChildAlpha[i].enabled = false;
        }
        ArrowRot.Toggle();
        ArrowRot.enabled = false;
        ArrowAlpha.Toggle();
        ArrowAlpha.enabled = false;
    }

    void EnableTweeners()
    {
        for (int i = 0; i < Childs.Length; i++)
        {
            ChildPos[i].enabled = true;
            ChildAlpha[i].enabled = true;
        }
        ArrowRot.enabled = true;
        ArrowAlpha.enabled = true;
    }
}
