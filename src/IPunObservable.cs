/// <summary>
/// This interface is used as definition of methods that PUN will call on scripts that are assigned to a PhotonView. 
/// </summary>
/// <remarks>
/// OnPhotonSerializeView is the one used to serialize data in a PhotonStream.
/// </remarks>
public interface IPunObservable
{
    /// <summary>
    /// Called by PUN several times per second, so that your script can write and read synchronization data for the PhotonView.
    /// </summary>
    /// <remarks>
    /// This method will be called in scripts that are assigned as PhotonView.observed, on both client sides. 
    /// Your code defines what is being sent (content) and how your data is used by receiving clients.<br/>
    /// 
    /// To make use of this method, the PhotonStream is essential. It will be in "writing" mode" on the client that controls a 
    /// PhotonView (PhotonStream.isWriting == true) and in "reading mode" on the remote clients that just receive that the
    /// controlling client sends.<br/>
    /// 
    /// Use PhotonStream.Serialize() to read or write the values that should be synchronized.
    /// 
    /// On the receiving side, the values will get applied in the same order. 
    /// Whatever you do while "writing" gets sent in the same order and with the same type to the receiving clients.
    /// </remarks>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
