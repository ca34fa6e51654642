/// <summary>
/// Lists compile-time string keys such as Level, PlayerCoin and Skin; every key's value is
/// identical to its member name.
/// </summary>
public struct TrackName
{
    public const string Level = "Level";
    public const string Floor = "Floor";
    public const string PlayerCoin = "PlayerCoin";
    public const string Revived = "Revived";
    public const string MaxLevel = "MaxLevel";
    public const string Notice = "Notice";
    public const string Result = "Result";
    public const string Skin = "Skin";
    public const string Time = "Time";
}
