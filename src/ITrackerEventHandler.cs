using UnityEngine;

/// <summary>
/// A custom handler that implements the ITrackerEventHandler interface.
/// </summary>
public interface ITrackerEventHandler
{
    // Called by Tracker after it has processed a new Camera input image and updated its internal list of
    // Trackables.  The state of all Trackables will be valid, and you can now use the public Tracker API
    // to supply per-frame updates.
    void OnTrackablesUpdated();
}
