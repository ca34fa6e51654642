/// <summary>
/// Keeps the loading and main scene names as compile-time string constants.
/// </summary>
public class SceneName
{
    public const string LOADING_SCENE = "LoadingScene";
    public const string MAIN_SCENE = "MainScene";
}
