/*
 * Drives a tutorial overlay whose visibility is mirrored in the static BadCollect.inTuto flag;
 * ShowTutorial sets it, HiddenAll clears it, and in between callers pick one arrow or show the
 * avoid image.
 */
using UnityEngine;

public class UITutorial : MonoBehaviour
{
    [SerializeField] private GameObject leftArrow;
    [SerializeField] private GameObject rightArrow;
    [SerializeField] private GameObject avoidGo;

    /// <summary>
    /// Reads the static BadCollect.inTuto flag, so every UITutorial instance reports the same
    /// tutorial state.
    /// </summary>
    public bool IsOnShowTutorial { get { return BadCollect.inTuto;} }

    private void OnEnable()
    {
        leftArrow.SetActive(false);
        rightArrow.SetActive(false);
        avoidGo.SetActive(false);
    }

    public void ShowTutorial()
    {
        gameObject.SetActive(true);
        BadCollect.inTuto = true;
    }

    public void ShowHelpArrow(bool isLeftArrow)
    {
        leftArrow.SetActive(isLeftArrow);
        rightArrow.SetActive(!isLeftArrow);
    }

    public void HiddenAll()
    {
        // Calling OnEnable by hand reuses its reset, so all three children start hidden on the
        // next show.
        OnEnable();
        gameObject.SetActive(false);
        BadCollect.inTuto = false;
    }

    public void ShowAvoidImage()
    {
        avoidGo.SetActive(true);
    }
}
