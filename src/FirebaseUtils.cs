using Firebase.Analytics;
using UnityEngine;
using Firebase;
using Firebase.Extensions;

public class FirebaseUtils : Singleton<FirebaseUtils>
{
    public delegate void InitializedHandler(bool success);

    public event InitializedHandler OnInitialized;
    /// <summary>
    /// Init is the default value of the static field until it is set elsewhere.
    /// </summary>
    public enum FirebaseStatus { Init, Ready, Failed }
    public static FirebaseStatus firebaseStatus;
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Checks Firebase's dependencies, sets the status and raises OnInitialized; analytics events
    /// queued until then are sent.
    /// </summary>
    public void Init()
    {
        var check = FirebaseApp.CheckAndFixDependenciesAsync();
        check.ContinueWithOnMainThread(task =>
        {
            firebaseStatus = check.Result == DependencyStatus.Available ? FirebaseStatus.Ready : FirebaseStatus.Failed;
            OnInitialized?.Invoke(IsReady());
            AnalyticUtils.SendQueue();
        });
    }

    /// <summary>
    /// Static, so callers can check status without touching the instance.
    /// </summary>
    public static bool IsReady()
    {
        return firebaseStatus == FirebaseStatus.Ready;
    }

    public static bool IsFailed()
    {
        return firebaseStatus == FirebaseStatus.Failed;
    }
}
