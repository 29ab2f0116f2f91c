/*
 * Turns the records held by the GameLoader on the object named "AssetData" into Unity GameObjects
 * with meshes, materials and colliders. CreateStructure makes a root with one child per structure
 * level, while CreateStatic puts a single render record on its root. Both give each textured child
 * render of a record its own child object. Each render record takes the first mesh of its mesh
 * set, plus a material that GetMaterial builds from its first texture-set entry. SetupLod runs
 * last, after all parenting, so one LODGroup covers the renderers beneath the root.
 */
using System.Collections.Generic;
using UnityEngine;

public class StructureCache : MonoBehaviour
{
    /// <summary>
    /// Takes the structure id as decimal text and parses it with Convert.ToInt32, which throws on
    /// non-numeric text; e.g. "1450" looks up Structures[1450]. Returns null when the loader, the
    /// record or its level list is missing.
    /// </summary>
    public static GameObject CreateStructure(string filePath)
    {
        GameLoader g = GameObject.Find("AssetData")?.GetComponent<GameLoader>();
        if (g == null)
        {
            Debug.LogError("No Data Found");
            return null;
        }

        StructureData structure = g.Structures.GetValueOrDefault(System.Convert.ToInt32(filePath));

        if (structure == null)
        {
            return null;
        }

        // The root is created before the level list is checked, which is why that branch destroys
        // it. Destroy removes it at the end of the frame, not at once.
        GameObject obj = new GameObject(structure.obj_name);

        if(structure.structure_levels == null)
        {
            Destroy(obj);
            return null;
        }

        // level_value is both the Renders key and the level object's name: value 1203 gives a
        // child "1203" built from Renders[1203].
        foreach (StructureLevel sl in structure.structure_levels)
        {
            GameObject lvl = new GameObject(sl.level_value.ToString());
            lvl.AddComponent<MeshFilter>();
            lvl.AddComponent<MeshRenderer>();

            RenderData result = g.Renders.GetValueOrDefault(sl.level_value);

            // Levels without a render record or a texture set are dropped one at a time while the
            // rest still build. The level object already exists at this point, so it is destroyed.
            if (result == null)
            {
                Destroy(lvl);
                continue;
            }

            if (!result.render_has_texture_set)
            {
                Destroy(lvl);
                continue;
            }

            // Only the first mesh in the set is used, and a missing id gives an empty mesh.
            MeshData meshData = g.Meshes.GetValueOrDefault(result.render_template.template_mesh.mesh_set[0].polymesh_id) ?? new MeshData();

            Mesh mesh = new Mesh();
            lvl.GetComponent<MeshFilter>().mesh = mesh;

            //Load Mesh
            var vertices = new List<Vector3>();
            foreach (float[] v in meshData.mesh_vertices)
            {
                Vector3 mv = new Vector3(v[0], v[1], v[2]);
                vertices.Add(mv);
            }
            // Vertices must be set before triangles, because Unity checks each index against the
            // current vertex count. Each index triple in mesh_indices makes one triangle.
            mesh.vertices = vertices.ToArray();

            mesh.triangles = meshData.mesh_indices;

            var uv = new List<Vector2>();
            foreach (float[] v in meshData.mesh_uv)
            {
                Vector2 mv = new Vector2(v[0], v[1]);
                uv.Add(mv);
            }
            // uv and normals are taken in the same order as the vertices and should have one entry
            // per vertex. Only the first two or three floats of each entry are read.
            mesh.uv = uv.ToArray();

            var normals = new List<Vector3>();
            foreach (float[] v in meshData.mesh_normals)
            {
                Vector3 mv = new Vector3(v[0], v[1], v[2]);
                normals.Add(mv);
            }
            mesh.normals = normals.ToArray();

            // Only the first texture-set entry becomes a material, so each level renders its whole
            // mesh with one material.
            Material mat = GetMaterial(result.render_texture_set[0].texture_data.texture_id, result.render_texture_set[0].texture_data.texture_transparent);

            lvl.GetComponent<MeshRenderer>().materials = new Material[1] { mat };

            // render_has_loc is an int flag compared with 1; any other value leaves the level at
            // the origin.
            if (result.render_has_loc == 1)
            {
                lvl.transform.position = new Vector3(result.render_loc[0], result.render_loc[1], result.render_loc[2]);
            }

            // Children go through the same mesh and material steps as the level, but are placed by
            // adding offsets and are parented to the level.
            foreach (int c in result.render_children)
            {
                // A dangling child id is skipped, like a child without a texture set.
                RenderData childRender = g.Renders.GetValueOrDefault(c);
                if (childRender == null)
                {
                    continue;
                }

                MeshData meshData2 = g.Meshes.GetValueOrDefault(childRender.render_template.template_mesh.mesh_set[0].polymesh_id) ?? new MeshData();

                // A child without a texture set gets no object at all.
                if (childRender.render_has_texture_set)
                {
                    GameObject child = new GameObject(c.ToString());
                    child.AddComponent<MeshFilter>();
                    child.AddComponent<MeshRenderer>();

                    Mesh mesh1 = new Mesh();
                    child.GetComponent<MeshFilter>().mesh = mesh1;

                    //Load Mesh
                    var vertices1 = new List<Vector3>();
                    foreach (float[] v in meshData2.mesh_vertices)
                    {
                        Vector3 mv = new Vector3(v[0], v[1], v[2]);
                        vertices1.Add(mv);
                    }
                    mesh1.vertices = vertices1.ToArray();

                    mesh1.triangles = meshData2.mesh_indices;

                    var uv1 = new List<Vector2>();
                    foreach (float[] v in meshData2.mesh_uv)
                    {
                        Vector2 mv = new Vector2(v[0], v[1]);
                        uv1.Add(mv);
                    }
                    mesh1.uv = uv1.ToArray();

                    var normals1 = new List<Vector3>();
                    foreach (float[] v in meshData2.mesh_normals)
                    {
                        Vector3 mv = new Vector3(v[0], v[1], v[2]);
                        normals1.Add(mv);
                    }
                    mesh1.normals = normals1.ToArray();

                    Material mat1 = GetMaterial(childRender.render_texture_set[0].texture_data.texture_id, childRender.render_texture_set[0].texture_data.texture_transparent);

                    child.GetComponent<MeshRenderer>().materials = new Material[1] { mat1 };

                    // The world position is the sum of both render_loc vectors, e.g. (10, 0, 5) +
                    // (1, 2, 0) = (11, 2, 5). Assigning the parent afterwards keeps that world
                    // position.
                    child.transform.position = new Vector3(result.render_loc[0], result.render_loc[1], result.render_loc[2]) + new Vector3(childRender.render_loc[0], childRender.render_loc[1], childRender.render_loc[2]);
                    child.transform.parent = lvl.transform;
                    // A non-convex MeshCollider shares the render mesh, so collisions follow the
                    // drawn triangles; Unity allows such colliders only on static or kinematic
                    // bodies.
                    child.AddComponent<MeshCollider>();
                    child.GetComponent<MeshCollider>().sharedMesh = mesh1;
                    child.GetComponent<MeshCollider>().convex = false;
                }
                
            }

            // The level gets its collider after its children and is parented last. The root stays
            // at the origin, so world positions are kept.
            lvl.AddComponent<MeshCollider>();
            lvl.GetComponent<MeshCollider>().sharedMesh = mesh;
            lvl.GetComponent<MeshCollider>().convex = false;
            lvl.transform.parent = obj.transform;
        }

        // Called after every level is parented so the LODGroup finds all renderers. If every level
        // was dropped, SetupLod only warns and the empty root is still returned.
        SetupLod(obj, 400f);
        return obj;
    }

    /// <summary>
    /// Uses the same id parsing and loader lookup as CreateStructure, but the static's
    /// obj_render_object names a single render record whose mesh goes on the root itself. A missing
    /// or untextured render returns null before any GameObject is made.
    /// </summary>
    public static GameObject CreateStatic(string filePath)
    {
        GameLoader g = GameObject.Find("AssetData")?.GetComponent<GameLoader>();
        if (g == null)
        {
            Debug.LogError("No Data Found");
            return null;
        }

        StaticData staticData = g.Statics.GetValueOrDefault(System.Convert.ToInt32(filePath));

        if(staticData == null)
        {
            return null;
        }

        RenderData result = g.Renders.GetValueOrDefault(staticData.obj_render_object);

        if (result == null || !result.render_has_texture_set)
        {
            return null;
        }

        GameObject obj = new GameObject(staticData.obj_name);
        obj.AddComponent<MeshFilter>();
        obj.AddComponent<MeshRenderer>();

        MeshData meshData = g.Meshes.GetValueOrDefault(result.render_template.template_mesh.mesh_set[0].polymesh_id) ?? new MeshData();

        //Create Obj
        Mesh mesh = new Mesh();
        obj.GetComponent<MeshFilter>().mesh = mesh;

        //Load Mesh
        var vertices = new List<Vector3>();
        foreach (float[] v in meshData.mesh_vertices)
        {
            Vector3 mv = new Vector3(v[0], v[1], v[2]);
            vertices.Add(mv);
        }
        mesh.vertices = vertices.ToArray();

        mesh.triangles = meshData.mesh_indices;

        var uv = new List<Vector2>();
        foreach (float[] v in meshData.mesh_uv)
        {
            Vector2 mv = new Vector2(v[0], v[1]);
            uv.Add(mv);
        }
        mesh.uv = uv.ToArray();

        var normals = new List<Vector3>();
        foreach (float[] v in meshData.mesh_normals)
        {
            Vector3 mv = new Vector3(v[0], v[1], v[2]);
            normals.Add(mv);
        }
        mesh.normals = normals.ToArray();

        Material mat = GetMaterial(result.render_texture_set[0].texture_data.texture_id, result.render_texture_set[0].texture_data.texture_transparent);

        obj.GetComponent<MeshRenderer>().materials = new Material[1] { mat };

        if (result.render_has_loc == 1)
        {
            obj.transform.position = new Vector3(result.render_loc[0], result.render_loc[1], result.render_loc[2]);
        }

        foreach (int c in result.render_children)
        {
            RenderData childRender = g.Renders.GetValueOrDefault(c);
            if (childRender == null)
            {
                continue;
            }

            MeshData meshData2 = g.Meshes.GetValueOrDefault(childRender.render_template.template_mesh.mesh_set[0].polymesh_id) ?? new MeshData();

            if (childRender.render_has_texture_set)
            {
                GameObject child = new GameObject(c.ToString());
                child.AddComponent<MeshFilter>();
                child.AddComponent<MeshRenderer>();

                Mesh mesh1 = new Mesh();
                child.GetComponent<MeshFilter>().mesh = mesh1;

                //Load Mesh
                var vertices1 = new List<Vector3>();
                foreach (float[] v in meshData2.mesh_vertices)
                {
                    Vector3 mv = new Vector3(v[0], v[1], v[2]);
                    vertices1.Add(mv);
                }
                mesh1.vertices = vertices1.ToArray();

                mesh1.triangles = meshData2.mesh_indices;

                var uv1 = new List<Vector2>();
                foreach (float[] v in meshData2.mesh_uv)
                {
                    Vector2 mv = new Vector2(v[0], v[1]);
                    uv1.Add(mv);
                }
                mesh1.uv = uv1.ToArray();

                var normals1 = new List<Vector3>();
                foreach (float[] v in meshData2.mesh_normals)
                {
                    Vector3 mv = new Vector3(v[0], v[1], v[2]);
                    normals1.Add(mv);
                }
                mesh1.normals = normals1.ToArray();

                Material mat1 = GetMaterial(childRender.render_texture_set[0].texture_data.texture_id, childRender.render_texture_set[0].texture_data.texture_transparent);

                child.GetComponent<MeshRenderer>().materials = new Material[1] { mat1 };

                child.transform.position = new Vector3(result.render_loc[0], result.render_loc[1], result.render_loc[2]) + new Vector3(childRender.render_loc[0], childRender.render_loc[1], childRender.render_loc[2]);
                child.transform.parent = obj.transform;
                child.AddComponent<MeshCollider>();
                child.GetComponent<MeshCollider>().sharedMesh = mesh1;
                child.GetComponent<MeshCollider>().convex = false;
            }

        }

        SetupLod(obj, 400f);
        return obj;
    }

    /// <summary>
    /// Returns a new Material on each call rather than a shared one. The texture comes from
    /// Resources at "TEXTURE/" plus the id, e.g. 512 loads TEXTURE/512. If nothing loads or the
    /// asset is not a Texture, the cast gives null, the empty catch absorbs the failed wrapMode
    /// write, and the material has no main texture.
    /// </summary>
    public static Material GetMaterial(int textureID, string textureTrans)
    {
        //Load Mat
        Material material = new Material(Shader.Find("Standard"));

        Texture texture1 = Resources.Load("TEXTURE/" + textureID.ToString()) as Texture;
        try
        {
            texture1.wrapMode = TextureWrapMode.Repeat;
        }
        catch { }
        material.mainTexture = texture1;

        // This is an exact, case-sensitive match: only "ALPHA" selects the leaves shader, and any
        // other value, null included, gets Mobile/Diffuse. The Standard shader used at creation is
        // always replaced.
        if (textureTrans == "ALPHA")
        {
            material.shader = Shader.Find("Nature/Tree Creator Leaves");
        }
        else
        {
            material.shader = Shader.Find("Mobile/Diffuse");
        }

        return material;
    }

    /// <summary>
    /// Two-level LOD: every renderer stays visible while the camera is within about
    /// maxVisibleDistance, then everything is culled.
    /// </summary>
    public static void SetupLod(GameObject gameObject, float maxVisibleDistance = 400f)
    {
        // Add or get LODGroup
        var lodGroup = gameObject.GetComponent<LODGroup>();
        // Reusing an existing LODGroup keeps repeat calls on one object from stacking groups.
        if (lodGroup == null)
            lodGroup = gameObject.AddComponent<LODGroup>();

        // Include all renderers (MeshRenderer, SkinnedMeshRenderer, etc.)
        var renderers = gameObject.GetComponentsInChildren<Renderer>();
        // With no renderers, the group stays on the object but is left without LODs.
        if (renderers.Length == 0)
        {
            Debug.LogWarning("[LODUtility] No renderers found on " + gameObject.name + " or its children.");
            return;
        }

        // Level 0 draws everything while the object's screen-relative height exceeds 1. Below
        // that, level 1 applies, and it has no renderers, so nothing is drawn. With a 60° vertical
        // field of view and an LOD bias of 1, size 400 keeps it visible up to about 400 / (2 · tan
        // 30°) ≈ 346 units.
        LOD[] lods = new LOD[2];
        lods[0] = new LOD(1f, renderers); // Fully visible
        lods[1] = new LOD(0f, new Renderer[0]); // Hidden after 100%

        lodGroup.SetLODs(lods);
        // With no fading, objects disappear at once at the threshold.
        lodGroup.fadeMode = LODFadeMode.None;
        lodGroup.animateCrossFading = false;
        // Recomputes bounds from the renderers, then sizes the group by the distance instead: the
        // full-height transition of the visible level is then crossed at about that distance.
        lodGroup.RecalculateBounds();
        // Order matters here: RecalculateBounds also sets size, so size is written after it for
        // the new value to stick.
        lodGroup.size = maxVisibleDistance;
    }
}
