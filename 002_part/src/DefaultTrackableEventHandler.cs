using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// The app's copy of the SDK's trackable handler: tmN is true while image target "tN" is
    /// detected or tracked, and false once it is lost. The selfie menu reads these flags.
    /// </summary>
    public class DefaultTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
    {
        public static bool tm1, tm2, tm3, tm4, tm5, tm6;

        private TrackableBehaviour mTrackableBehaviour;

        void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            if (mTrackableBehaviour != null)
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }

        public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
        {
            bool found = newStatus == TrackableBehaviour.Status.DETECTED || newStatus == TrackableBehaviour.Status.TRACKED;
            switch (mTrackableBehaviour.TrackableName)
            {
                case "t1": tm1 = found; break;
                case "t2": tm2 = found; break;
                case "t3": tm3 = found; break;
                case "t4": tm4 = found; break;
                case "t5": tm5 = found; break;
                case "t6": tm6 = found; break;
            }
        }
    }
}
