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
    public bool IsOnShowTutorial { get { return BadCollect.inTuto == true;} }

    private void OnEnable()
    {
    }

    public void ShowTutorial()
    {
    }

    public void ShowHelpArrow(bool isLeftArrow)
    {
    }

    public void HiddenAll()
    {
    }

    public void ShowAvoidImage()
    {
    }
}
