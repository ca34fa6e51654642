/// <summary>
/// Four session states, Idle, Run, Die and Pause, valued 0 to 3 in order.
/// </summary>
public enum GameState
{
    Idle,
    Run,
    Die,
    Pause,
}
