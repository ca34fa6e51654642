using System;

public static class GameConfig
{
    /// <summary>
    /// Raised by the app-open ad when it is shown and when it closes.
    /// </summary>
    public static Action OnDoneAdLoadAOA;
    public static Action OnClosedAOA;
}
