using UnityEngine;

/// <summary>
/// Use to retrieve input, dispatch events and detect input on any Object
/// </summary>
public class InputController : Singleton<InputController>
{
    [SerializeField] private Camera _camera;
    
    private Vector3 pointStart;
    private Vector3 pointDrag;
    private Vector3 pointEnd;
    
    public static System.Action<Vector3> doMouseDown;
    public static System.Action<Vector3,Vector3> doMouseDrag;
    public static System.Action<Vector3> doMouseUp;

    private Collider2D[] results = new Collider2D[5];
    
    private void Update()
    {


#if UNITY_EDITOR
        ProcessForEditor();

#else
        ProcessForMobile();
#endif
    }

    void ProcessForEditor()
    {
        if(Input.GetMouseButtonDown(0))
        {
            MouseDown();
        }
        
        if(Input.GetMouseButton(0))
        {
            MouseDrag();
        }

        if(Input.GetMouseButtonUp(0))
        {
            MouseUp();
        }
    }
    void ProcessForMobile()
    {
        if(Input.GetMouseButtonDown(0))
        {
            MouseDown();
        }
        else if(Input.GetMouseButton(0))
        {
            MouseDrag();
        }
        else if(Input.GetMouseButtonUp(0))
        {
            MouseUp();
        }
    }

    void MouseDown()
    {
        pointStart = GameManager.Ins.cam.ScreenToWorldPoint(Input.mousePosition);
        
      
        doMouseDown?.Invoke(pointStart);

    }
    void MouseDrag()
    {
        pointDrag = GameManager.Ins.cam.ScreenToWorldPoint( Input.mousePosition);
        doMouseDrag?.Invoke(pointStart, pointDrag);
    }
    void MouseUp()
    {
        pointStart = Vector3.zero;
        pointDrag = Vector3.zero;
        pointEnd = GameManager.Ins.cam.ScreenToWorldPoint(Input.mousePosition);
        
        
        doMouseUp?.Invoke(pointEnd);
    }

    /// <summary>
    /// True where an active 2D collider lies under the point.
    /// </summary>
    public bool OverCollider(Vector3 position)
    {
        return Physics2D.OverlapPointNonAlloc(position, results) > 0;
    }
}
