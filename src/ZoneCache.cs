/*
 * Assembles a zone as a root GameObject named after the zone, with one child per prop entry.
 * StructureCache builds each child from the same GameLoader records, and each is placed by its
 * entry's spawn location and Y rotation.
 */
using System.Collections.Generic;
using UnityEngine;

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

        ZoneData zone = g.Zones.GetValueOrDefault(id);

        if(zone == null)
        {
            Debug.LogError("No zoneFile Found");
            return null;
        }

        GameObject obj = new GameObject(zone.zone_name);

        foreach (ZonePropInfo zpi in zone.zone_prop_info)
        {
            PropBasicZone prop = zpi.prop_data.prop_basic_zone;

            GameObject propObject = null;

            // Structures are checked before Statics, so an id present in both is built as a
            // structure; an id in neither leaves propObject null.
            if (g.Structures.ContainsKey(prop.basic_zone_template_id))
            {
                propObject = StructureCache.CreateStructure(prop.basic_zone_template_id.ToString());
            }
            else if (g.Statics.ContainsKey(prop.basic_zone_template_id))
            {
                propObject = StructureCache.CreateStatic(prop.basic_zone_template_id.ToString());
            }

            // One prop that fails to build aborts the whole zone and returns null, removing the
            // root with the props already built under it; the message logs the zone id, not the
            // template id.
            if (propObject == null)
            {
                Debug.LogError("No Structure or Static File For: " + id.ToString());
                Destroy(obj);
                return null;
            }
            
            propObject.transform.parent = obj.transform;
            // The root is new, so it sits at the origin with no rotation. A spawn location of
            // (100, 5, -20) puts the prop at world (100, 5, -20), replacing any position the
            // builder took from render_loc.
            propObject.transform.position = obj.transform.position + new Vector3(prop.basic_zone_spawn_location[0], prop.basic_zone_spawn_location[1], prop.basic_zone_spawn_location[2]);
            // The builder's rotation is replaced by a pure Y rotation in degrees.
            propObject.transform.rotation = Quaternion.Euler(0, prop.basic_zone_y_rot, 0);
        }

        return obj;
    }
}
