/*
 * Singleton exposing a UnityEvent that broadcasts states such as AfterLoadPlayerData.
 */
using UnityEngine.Events;

public class IdleEventManager : Singleton<IdleEventManager>
{
    public enum State
    {
        AfterLoadPlayerData,
    }

    public UnityEvent<State> state = new UnityEvent<State>();
}
