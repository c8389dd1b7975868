/// <summary>
/// Receiver for a tracker init error code and an error flag.
/// </summary>
public interface IQCARErrorHandler
{
    void SetErrorCode(TrackerBehaviour.InitError errorCode);
    void SetErrorOccurred(bool errorOccurred);
}
