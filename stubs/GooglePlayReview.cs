// Stand-in for the Google Play In-App Review plug-in (Google.Play.Review): the store's flows
// complete at once with NoError and log; no review is shown.
using UnityEngine;

namespace Google.Play.Review
{
    public enum ReviewErrorCode { NoError, ErrorRequestingFlow, ErrorLaunchingFlow }

    public class PlayReviewInfo { }

    public class PlayAsyncOperation<TResult> : CustomYieldInstruction
    {
        readonly TResult result;
        internal PlayAsyncOperation(TResult result) { this.result = result; }
        public bool IsDone => true;
        public ReviewErrorCode Error => ReviewErrorCode.NoError;
        public override bool keepWaiting => !IsDone;
        public TResult GetResult() => result;
    }

    public class ReviewManager
    {
        public PlayAsyncOperation<PlayReviewInfo> RequestReviewFlow()
        {
            Debug.Log("[PlayReview] RequestReviewFlow");
            return new PlayAsyncOperation<PlayReviewInfo>(new PlayReviewInfo());
        }

        public PlayAsyncOperation<object> LaunchReviewFlow(PlayReviewInfo info)
        {
            Debug.Log("[PlayReview] LaunchReviewFlow");
            return new PlayAsyncOperation<object>(null);
        }
    }
}
