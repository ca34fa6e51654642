/*
 * Plays money-collection effects from pooled objects: a particle burst at a point, and a trail
 * that tweens through trailPoints in order before hiding itself and pulsing the HUD money. At
 * Start the trail points are clamped into the screen safe area in world space, so the path stays
 * on the visible screen.
 */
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
        UpdateTrailPointsSafeArea();
    }

    public void ShowFxCollectMoney(Vector3 position)
    {
        Poolers.Ins.GetObject(fxCollectMoney.gameObject, position, Quaternion.identity).GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// A pooled trail runs from the point through trailPoints, then the HUD money pulses.
    /// </summary>
    public void ShowTrailCollectMoney(Vector3 position)
    {
        Transform trail = Poolers.Ins.GetObject(trailMoney, position, Quaternion.identity).m_transform;
        Sequence move = DOTween.Sequence();
        foreach (Transform point in trailPoints)
        {
            // Each leg gets an equal share of timeMoveTrailMoney; with 0.9 and three points, each
            // DOMove lasts 0.3.
            move.Append(trail.DOMove(point.position, timeMoveTrailMoney / trailPoints.Length));
        }
        move.OnComplete(() =>
        {
            // Deactivating hands the trail back to Poolers, which reuses inactive items.
            trail.gameObject.SetActive(false);
            UIController.Ins.gamePlay.PlayMoneyScale();
        });
    }

    private void UpdateTrailPointsSafeArea()
    {
        Rect safe = Screen.safeArea;
        // Safe area corners are converted to world space; the clamp below limits only x and y,
        // leaving each point's z unchanged.
        Vector3 min = GameManager.Ins.cam.ScreenToWorldPoint(new Vector3(safe.x, safe.y));
        Vector3 max = GameManager.Ins.cam.ScreenToWorldPoint(new Vector3(safe.x + safe.width, safe.y + safe.height));
        foreach (Transform point in trailPoints)
        {
            Vector3 p = point.position;
            point.position = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), p.z);
        }
    }
}
