// Stand-in for the Vuforia (QCAR) behaviours the AR scene uses. The camera stand-in (a run or a test) reports
// a trackable's new status with OnTrackerUpdate; the registered handlers hear it with the previous one.
using System.Collections.Generic;
using UnityEngine;

public class TrackableBehaviour : MonoBehaviour
{
    public enum Status { UNKNOWN, UNDEFINED, NOT_FOUND, DETECTED, TRACKED }

    public string TrackableName = string.Empty;
    Status status = Status.UNKNOWN;
    readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

    public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Add(handler);

    public void OnTrackerUpdate(Status newStatus)
    {
        var previous = status;
        status = newStatus;
        foreach (var h in handlers.ToArray()) h.OnTrackableStateChanged(previous, newStatus);
    }
}

public class TrackerBehaviour : MonoBehaviour
{
    public enum InitError { INIT_ERROR_NO_ERROR, INIT_DEVICE_NOT_SUPPORTED, INIT_NO_CAMERA_ACCESS, INIT_LICENSE_ERROR }
}

public class VirtualButtonBehaviour : MonoBehaviour { }
