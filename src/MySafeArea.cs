/*
 * Fits a RectTransform's anchors to the screen's safe area, horizontally by default and vertically
 * when that option is turned on. It runs at Start, including in edit mode, and from the
 * component's context menu.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class MySafeArea : UIBehaviour
{
    [SerializeField] bool horizontal = true;
    [SerializeField] Vector2 horizontalRange = new Vector2(0, 1);
    [SerializeField] bool vertical;
    [SerializeField] Vector2 verticalRange = new Vector2(0, 1);

    [NonSerialized] RectTransform cachedRectTransform;
    [NonSerialized] bool cachedRectTransformSet;

    protected override void Start()
    {
        UpdateSafeArea();
    }

    [ContextMenu("Update Safe Area")]
    public void UpdateSafeArea()
    {
        // The RectTransform is looked up once and then reused by later calls.
        if (!cachedRectTransformSet)
        {
            cachedRectTransform = GetComponent<RectTransform>();
            cachedRectTransformSet = true;
        }
        Rect safe = Screen.safeArea;
        Vector2 anchorMin = cachedRectTransform.anchorMin;
        Vector2 anchorMax = cachedRectTransform.anchorMax;
        if (horizontal)
        {
            // Safe-area pixels become anchor fractions, clamped to the configured range. Example:
            // width 1000, safe.x 50 and safe.width 900 give anchors 0.05 to 0.95.
            anchorMin.x = Mathf.Clamp(safe.x / Screen.width, horizontalRange.x, horizontalRange.y);
            anchorMax.x = Mathf.Clamp((safe.x + safe.width) / Screen.width, horizontalRange.x, horizontalRange.y);
        }
        if (vertical)
        {
            // Vertical anchors follow the same rule using the safe area's y and height, each
            // clamped to verticalRange.
            anchorMin.y = Mathf.Clamp(safe.y / Screen.height, verticalRange.x, verticalRange.y);
            anchorMax.y = Mathf.Clamp((safe.y + safe.height) / Screen.height, verticalRange.x, verticalRange.y);
        }
        // An axis that is turned off keeps its existing anchors, because the copied values are
        // written back unchanged.
        cachedRectTransform.anchorMin = anchorMin;
        cachedRectTransform.anchorMax = anchorMax;
    }
}
