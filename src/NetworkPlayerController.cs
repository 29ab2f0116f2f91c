using UnityEngine;
using Mirror;

public class NetworkPlayerController : NetworkBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Client entry point; the Command runs on the server and needs this object's authority.
    /// </summary>
    public void callMovement(Vector3 location)
    {
        cmdMoveRequest(location);
    }

    [Command]
    private void cmdMoveRequest(Vector3 location)
    {
    }

    public void FixedUpdate()
    {
        if (!isServer) { return; }
    }
}
