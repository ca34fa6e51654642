using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// ExecuteInEditMode makes Start run in the editor as well as in play mode.
/// </summary>
[ExecuteInEditMode]
public class MySafeArea : UIBehaviour
{
    [SerializeField] bool horizontal = true;
    /// <summary>
    /// Ranges default to (0, 1) for each axis.
    /// </summary>
    [SerializeField] Vector2 horizontalRange = new Vector2(0, 1);
    [SerializeField] bool vertical;
    [SerializeField] Vector2 verticalRange = new Vector2(0, 1);

    [NonSerialized] RectTransform cachedRectTransform;
    /// <summary>
    /// Records whether cachedRectTransform has been filled, separately from the reference itself.
    /// </summary>
    [NonSerialized] bool cachedRectTransformSet;

    protected override void Start()
    {
    }

    /// <summary>
    /// ContextMenu lets UpdateSafeArea be run by hand from the Inspector.
    /// </summary>
    [ContextMenu("Update Safe Area")]
    public void UpdateSafeArea()
    {
    }
}
