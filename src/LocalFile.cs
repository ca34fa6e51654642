/// <summary>
/// Holds one compile-time string constant, RemoteConfig, whose value equals its name.
/// </summary>
public static class LocalFile
{
    public const string RemoteConfig = "RemoteConfig";
}
