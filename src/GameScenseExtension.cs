using System;

public static class GameScenseExtension
{
    public static string ToSceneName(this GameScense scene)
    {
        return scene == GameScense.LOADING ? SceneName.LOADING_SCENE : SceneName.MAIN_SCENE;
    }

    /// <summary>
    /// After delayTime the scene is activated; progressCb gets the progress each frame and (1, true)
    /// at the end. A request while a scene is loading is ignored.
    /// </summary>
    public static void DeferredLoad(this GameScense scene, float delayTime, bool showLoading, Action<float, bool> progressCb)
    {
        GameManager.Ins.DeferredLoad(scene, delayTime, showLoading, progressCb);
    }
}
