/*
 * Drives the tutorial character: trigger contact picks a dance animation, and while it overlaps an
 * obstacle the tutorial UI shows a direction arrow, cleared again on exit.
 */
using System;
using DG.Tweening;
using Firebase.Analytics;
using UnityEngine;

public class PlayerTutorial : MonoBehaviour
{
    [SerializeField] private Animator animator;

    private StageScript _stageParent;
    private bool _isLoggedTutorialShow;

    private void OnTriggerEnter(Collider other)
    {
        // The dance comes from this object's own name after its last underscore, not from the
        // collider: a name ending in _CapLeft gives 4, _CapRight 2, and other endings leave it
        // unchanged.
        string[] str = name.Split('_');
        string t = str[str.Length - 1];
        if (t=="CapRight")
        {
            animator.SetInteger("AminNumberDance", 2);
        }
        else if (t == "CapLeft")
        {
            animator.SetInteger("AminNumberDance", 4);
        }
        else if (t == "CapMiddle")
        {
            animator.SetInteger("AminNumberDance", UnityEngine.Random.Range(0, 1));
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Obstacle"))
        {
            HiddenSuggestDirection();
        }
    }

    /// <summary>
    /// Inside an obstacle, the hint points to the side away from it.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Obstacle"))
        {
            // isLeft is true when the obstacle's x is greater than this character's.
            ShowSuggestDirection(other.transform.position.x > transform.position.x);
        }
    }
    
    public void SetFloatAnimator(int progress, float currentScale)
    {
        animator.speed = currentScale;
    }

    public void Init(int animNumber)
    {
        // Sets y to 0.25 and starts both the run and dance parameters from the same number.
        transform.position = new Vector3(transform.position.x,0.25f,transform.position.z);
        animator.SetInteger("AnimNumber", animNumber);
        animator.SetInteger("AminNumberDance", animNumber);
    }

    private void ShowSuggestDirection(bool isLeft)
    {
        UITutorial tutorial = UIController.Ins.uiTutorial;
        // The tutorial opens only when not already showing, while the arrow is refreshed on every
        // physics step of the overlap.
        if (!tutorial.IsOnShowTutorial)
        {
            tutorial.ShowTutorial();
            LogEventTutorialShow();
        }
        tutorial.ShowHelpArrow(isLeft);
    }

    private void HiddenSuggestDirection()
    {
        UIController.Ins.uiTutorial.HiddenAll();
    }

    public void SetParent(StageScript parent)
    {
        _stageParent = parent;
    }

    private void LogEventTutorialShow()
    {
        // The analytics event is sent at most once per instance of this component.
        if (_isLoggedTutorialShow) return;
        _isLoggedTutorialShow = true;
        AnalyticUtils.LogEvent(EventName.SHOW_TUTORIAL);
    }
}
