using DG.Tweening;
using UnityEngine;


public class VfxController : Singleton<VfxController>
{
    /// <summary>
    /// Serialized references assigned in the Inspector.
    /// </summary>
    [SerializeField] private ParticleSystem fxCollectMoney;
    [SerializeField] private GameObject trailMoney;
    [SerializeField] private float timeMoveTrailMoney; 
    /// <summary>
    /// Transforms listed in the Inspector for the money trail.
    /// </summary>
    [SerializeField] private Transform[] trailPoints;

    private void Start()
    {

    }

    public void ShowFxCollectMoney(Vector3 position)
    {
    }

    public void ShowTrailCollectMoney(Vector3 position)
    {
    }

    private void UpdateTrailPointsSafeAre()
    {
    }
}
