using UnityEngine;

/// <summary>
/// Interface to implement for custom Virtual Button callback handlers
/// </summary>
public interface IVirtualButtonEventHandler
{
    /// <summary>
    /// The button is passed in, so one handler can serve several buttons.
    /// </summary>
    void OnButtonPressed( VirtualButtonBehaviour vb );
    void OnButtonReleased( VirtualButtonBehaviour vb );
}
