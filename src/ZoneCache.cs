using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Assembles one zone by placing each prop entry under a new named root.
/// </summary>
public class ZoneCache : MonoBehaviour
{
    public GameObject CreateZone(int id)
    {
        GameLoader g = GameObject.Find("AssetData")?.GetComponent<GameLoader>();
        if (g == null)
        {
            Debug.LogError("No Data Found");
            return null;
        }

        ZoneData temp = g.Zones.GetValueOrDefault(id);

        if(temp == null)
        {
            Debug.LogError("No zoneFile Found");
            return null;
        }

        GameObject obj = new GameObject(temp.zone_name);

        // A structure id takes priority over a static id when both tables contain the same id.
        foreach (ZonePropInfo zpi in temp.zone_prop_info)
        {
            PropBasicZone temp2 = zpi.prop_data.prop_basic_zone;

            GameObject temp3 = null;

            if (g.Structures.ContainsKey(temp2.basic_zone_template_id))
            {
                temp3 = StructureCache.CreateStructure(temp2.basic_zone_template_id.ToString());
            }
            else if (g.Statics.ContainsKey(temp2.basic_zone_template_id))
            {
                temp3 = StructureCache.CreateStatic(temp2.basic_zone_template_id.ToString());
            }

            // One prop that fails to build aborts the whole zone and returns null, removing the
            // root with the props already built under it; the message logs the zone id, not the
            // template id.
            if (temp3 == null)
            {
                Debug.LogError("No Structure or Static File For: " + id.ToString());
                Destroy(obj);
                return null;
            }
            
            temp3.transform.parent = obj.transform;
            temp3.transform.position = obj.transform.position + new Vector3(temp2.basic_zone_spawn_location[0], temp2.basic_zone_spawn_location[1], temp2.basic_zone_spawn_location[2]);
            // Only yaw is applied, in degrees; any rotation set inside the template is replaced.
            temp3.transform.rotation = Quaternion.Euler(0, temp2.basic_zone_y_rot, 0);
        }

        return obj;
    }
}
