public class SceneController : Singleton<SceneController>
{
    /// <summary>
    /// While set, the camera's Transition follows its target.
    /// </summary>
    public bool followTarget;
}
