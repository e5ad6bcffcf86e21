namespace Braletra.Core.Helper.Delegates
{
    /// <summary>
    /// state of the connection to the device as shown in the status bar
    /// </summary>
    public enum ConnectionStatus
    {
        /// <summary>
        /// no device found (yet) or the connection got lost
        /// </summary>
        Unconnected,
        /// <summary>
        /// the device answered the identification
        /// </summary>
        Connected,
        /// <summary>
        /// the user works without a device
        /// </summary>
        OfflineMode
    }

    /// <summary>
    /// signals the end of a data exchange: 0 ok, 1 failed, 2 corrupted data on the device
    /// </summary>
    public delegate void SignalEnd(int result);

    /// <summary>
    /// sends a status text of a running data exchange
    /// </summary>
    public delegate void SendStatusMessage(string message);

    /// <summary>
    /// sends the absolute progress of a running data exchange
    /// </summary>
    public delegate void SendProgress(int progress);

    /// <summary>
    /// sends the maximum progress value of a running data exchange
    /// </summary>
    public delegate void SendMaxProgressValue(int maxValue);

    /// <summary>
    /// reports a changed connection state
    /// </summary>
    public delegate void SetConnectionState(ConnectionStatus status);
}
