/// <summary>
/// String constants used in Firebase event names, such as load and the _fail suffix.
/// </summary>
public static class FirebaseEvent
{
    public const string load = "load";
    public const string fail = "_fail";
}
