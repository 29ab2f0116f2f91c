using UnityEngine;
using Mirror;
using Mirror.Authenticators;

/// <summary>
/// Holds no behaviour; Start and Update are empty.
/// </summary>
public class LoadCharactersMessage : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
