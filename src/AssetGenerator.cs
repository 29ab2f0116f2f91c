/*
 * Builds the structure named by structureID on start and attaches it as a scaled child placed at
 * this object's position and rotation.
 */
using UnityEngine;

public class AssetGenerator : MonoBehaviour
{
    public int structureID = 0;
    // Start is called before the first frame update
    void Start()
    {
        // Zero skips creation entirely.
        if (structureID != 0)
        {
            var o = SbAssembler.CreateStructure(structureID.ToString());
            if (o != null)
            {
                o.transform.localScale = new Vector3(0.25f, 0.25f, 0.35f);
                o.transform.position = transform.position;
                o.transform.parent = transform;
                o.transform.rotation = transform.rotation;
            }
        }
    }
}
