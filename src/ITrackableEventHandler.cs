using UnityEngine;

/// <summary>
/// Both the old and the new status are passed, so implementers can react to transitions only.
/// </summary>
public interface ITrackableEventHandler
{
    // Reports changes of a trackable status
    void OnTrackableStateChanged( TrackableBehaviour.Status previousStatus,
                                TrackableBehaviour.Status newStatus );
}
