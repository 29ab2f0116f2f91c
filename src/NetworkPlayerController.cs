using UnityEngine;
using Mirror;

public class NetworkPlayerController : NetworkBehaviour
{
    // The point the server moves this object toward; it starts where the object stands.
    private Vector3 destination;

    // Start is called before the first frame update
    void Start()
    {
        destination = transform.position;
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
        destination = location;
    }

    public void FixedUpdate()
    {
        if (!isServer) { return; }
        transform.position = Vector3.MoveTowards(transform.position, destination, GetComponent<AbstractObject>().movementSpeed * Time.fixedDeltaTime);
    }
}
