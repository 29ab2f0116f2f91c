/*
 * Reads JSON records from folders under ARCANE_DUMP and turns them into Unity GameObjects with
 * meshes, materials and, for structures, colliders. Each Get...Json method maps a file id to a
 * path. It returns a default-filled record when the file is absent, and otherwise copies selected
 * JSON fields into a plain data class. The Create methods chain these readers: an object record
 * names a render id, the render record names a polymesh id and a texture id, and the mesh record
 * supplies the vertices, indices, UVs and normals for a new Mesh. GetMaterial loads the texture
 * from Resources and picks a shader. Render children are read one level deep and parented under
 * the object built from their render.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

// Builds 3D assets from JSON flat files
internal class ShadowbaneAssembler : MonoBehaviour
{
    /// <summary>
    /// Prefix for every reader's path; it ends in a slash so subfolder names are appended directly.
    /// As a relative path it resolves against the process's current directory, and since it is
    /// public and static, changing it redirects all readers at once.
    /// </summary>
    public static string ARCANE_DUMP = "Assets/ARCANE_DUMP/";
    public string fileName;

    public void Start() { 



    }


    /// <summary>
    /// A missing render file leaves every field at its default: both flags false, polymesh_id and
    /// texture_id 0, render_loc Vector3.zero and render_children null.
    /// </summary>
    public class RenderFile
    {
        public bool template_has_mesh;
        public int polymesh_id; // if there is a mesh, get the polymesh id
        public Vector3 render_scale;
        public Vector3 render_loc;
        public List<int> render_children;
        public bool render_has_texture_set;
        public int texture_id;
        /// <summary>
        /// Compared only against "ALPHA" in GetMaterial; it stays null when the render has no
        /// texture set or when either texture field is missing.
        /// </summary>
        public string texture_transparent;
        public bool render_collides;
        public string render_target_bone;
    }

    /// <summary>
    /// mesh_indices is assigned straight to Mesh.triangles, so it is read as three vertex indices
    /// per triangle; mesh_extra_indices keeps only the third element of each extra-index entry.
    /// </summary>
    public class MeshFile
    {
        public Vector3 mesh_start_point;
        public Vector3 mesh_end_point;
        public Vector3 mesh_ref_point;
        public float mesh_distance;
        public List<Vector3> mesh_vertices;
        public List<Vector3> mesh_normals;
        public List<Vector2> mesh_uv;
        public List<int> mesh_indices;
        public List<List<int>> mesh_extra_indices;
    }

    /// <summary>
    /// Filled from either the STRUCTURE or the ASSETSTRUCTURE folder; asset_structure_template_id
    /// stays 0 when the JSON lacks that key.
    /// </summary>
    public class StructureFile
    {
        public string obj_name;
        public Vector3 obj_scale;
        public int obj_render_object;
        public int obj_icon;
        public List<int> structure_levels;
        public int asset_structure_template_id;
    }

    /// <summary>
    /// fileId holds the parsed id when the file was found and 0 when it was absent.
    /// </summary>
    public class StaticFile
    {
        public int fileId;
        public string obj_name;
        public Vector3 obj_scale;
        public int obj_render_object;
        public int obj_icon;
        public bool static_collision_detect;
    }

    public class ItemFile
    {
        public string obj_name;
        public Vector3 obj_scale;
        public int obj_render_object;
        public int obj_icon;
    }

    /// <summary>
    /// rune_body_parts holds the body_part_render value of each body part entry, while rune_hair
    /// and rune_beard hold the bare integers of their arrays.
    /// </summary>
    public class RuneFile
    {
        public string obj_name;
        public string rune_type;
        public string rune_sub_type;
        public int rune_skeleton;
        public List<int> rune_body_parts;
        public List<int> rune_hair;
        public List<int> rune_beard;
    }

    public class SkeletonFile
    {
    }

    /// <summary>
    /// Reads RENDER/&lt;id&gt;.json. With no file, it returns a RenderFile at defaults rather than
    /// null, so callers test render_has_texture_set instead of null. A missing required key, such
    /// as render_scale or render_collides, makes the indexer or the cast throw.
    /// </summary>
    public static RenderFile GetRenderJson(string fileID)
    {
        string filepath = ARCANE_DUMP + "RENDER/" + fileID + ".json";
        if (!File.Exists(filepath))
        {
            return new RenderFile();
        }

        RenderFile r = new();
        
        // Read JSON file
        using (StreamReader file = File.OpenText(filepath))
        using (Newtonsoft.Json.JsonTextReader reader = new(file))
        {
            // The whole file is parsed into one JObject before any field is read, and a root that
            // is not an object fails this cast.
            JObject o = (JObject)JToken.ReadFrom(reader);

            var loc = (JArray)o["render_loc"];

            r.template_has_mesh = (bool)o["render_template"]["template_has_mesh"];

            // Mesh set
            if (r.template_has_mesh)
            {
                // Only the first entry of mesh_set is read; any further mesh sets in the template
                // are not looked at.
                r.polymesh_id = (int)o["render_template"]["template_mesh"]["mesh_set"][0]["polymesh_id"];
            }

            // Scale
            r.render_scale = new Vector3((float)o["render_scale"][0], (float)o["render_scale"][1], (float)o["render_scale"][2]);

            // Transform Location
            if ((int)o["render_has_loc"] == 1) {
                // Reached only when render_has_loc is exactly 1. For any other value render_loc
                // keeps Vector3.zero, which the Create methods then use as a world position.
                r.render_loc = new Vector3((float)o["render_loc"][0], (float)o["render_loc"][1], (float)o["render_loc"][2]);
            }


            // render_children must be present as an array; an empty array yields an empty list.
            var children = (JArray)o["render_children"];
            r.render_children = new List<int>();
            foreach (var token in children)
            {
                r.render_children.Add((int)token);
            }

            r.render_has_texture_set = (bool)o["render_has_texture_set"];
            if (r.render_has_texture_set)
            {
                // Both texture fields must be present before either is copied. If one is missing,
                // texture_id stays 0 and texture_transparent stays null, so GetMaterial later
                // loads TEXTURE/0.
                if (o["render_texture_set"][0]["texture_data"]["texture_id"] != null
                    && o["render_texture_set"][0]["texture_data"]["texture_transparent"] != null)
                {
                    r.texture_id = (int)o["render_texture_set"][0]["texture_data"]["texture_id"];
                    r.texture_transparent = (string)o["render_texture_set"][0]["texture_data"]["texture_transparent"];
                }
            }




            r.render_collides = (bool)o["render_collides"];
            r.render_target_bone = (string)o["render_target_bone"];
        }

        return r;
    }



    /// <summary>
    /// Reads COBJECTS/RUNE/&lt;id&gt;.json; an absent file gives a RuneFile whose lists are null.
    /// Body part entries are objects whose body_part_render integer is kept, while hair and beard
    /// entries must be plain integers or the cast throws.
    /// </summary>
    public static RuneFile GetRuneJson(string fileID)
    {
        string filepath = ARCANE_DUMP + "COBJECTS/RUNE/" + fileID + ".json";
        if (!File.Exists(filepath))
        {
            return new RuneFile();
        }

        RuneFile r = new();
        

        using (StreamReader file = File.OpenText(filepath))
        using (Newtonsoft.Json.JsonTextReader reader = new(file))
        {
            JObject o = (JObject)JToken.ReadFrom(reader);

            r.obj_name = (string)o["obj_name"];
            r.rune_type = (string)o["rune_type"];
            r.rune_sub_type = (string)o["rune_sub_type"];
            r.rune_skeleton = (int)o["rune_skeleton"];
            r.rune_body_parts = new();
            JArray body_parts;

            foreach (var curr in (JArray)o["rune_body_parts"])
                r.rune_body_parts.Add((int)curr["body_part_render"]);
            body_parts = (JArray)o["rune_body_parts"];

            // The logged count is the JSON array length, which equals rune_body_parts.Count
            // because each entry adds exactly one item above.
            Debug.Log("Body Parts Count: " + body_parts.Count);

            r.rune_hair = new();
            foreach (var curr in (JArray)o["rune_hair"])
                r.rune_hair.Add((int)curr);

            r.rune_beard = new();
            foreach (var curr in (JArray)o["rune_beard"])
                r.rune_beard.Add((int)curr);

        }

        return r;
    }


    /// <summary>
    /// Reads MESH/&lt;id&gt;.json. Vertices and normals are rebuilt from each entry's first three
    /// numbers, so longer entries drop their extra components and entries with fewer than three
    /// throw on the index.
    /// </summary>
    public static MeshFile GetMeshJson(string fileID)
    {
        string filepath = ARCANE_DUMP + "MESH/" + fileID + ".json";
        if (!File.Exists(filepath))
        {
            // A missing mesh, such as id 0 for a render without one, is an empty mesh.
            return new MeshFile { mesh_vertices = new(), mesh_normals = new(), mesh_uv = new(), mesh_indices = new(), mesh_extra_indices = new() };
        }

        MeshFile m = new();



        using (StreamReader file = File.OpenText(filepath))
        using (Newtonsoft.Json.JsonTextReader reader = new(file))
        {
            JObject o = (JObject)JToken.ReadFrom(reader);
            var verts = (JArray)o["mesh_vertices"];
            var indices = (JArray)o["mesh_indices"];
            var extraindices = (JArray)o["mesh_extra_indices"];
            var normals = (JArray)o["mesh_normals"];
            var uv = (JArray)o["mesh_uv"];


            m.mesh_start_point = new Vector3((float)o["mesh_start_point"][0], (float)o["mesh_start_point"][1], (float)o["mesh_start_point"][2]);
            m.mesh_end_point = new Vector3((float)o["mesh_end_point"][0], (float)o["mesh_end_point"][1], (float)o["mesh_end_point"][2]);
            m.mesh_ref_point = new Vector3((float)o["mesh_ref_point"][0], (float)o["mesh_ref_point"][1], (float)o["mesh_ref_point"][2]);
            m.mesh_distance = (float)o["mesh_distance"];

            m.mesh_indices = new();
            m.mesh_vertices = new();
            m.mesh_normals = new();
            m.mesh_uv = new();

            foreach (var token in uv)
            {
                // Unity accepts a uv array only when its length equals the vertex count, so UV
                // entries pair with mesh_vertices by position, with u at index 0 and v at index 1.
                m.mesh_uv.Add(new Vector2((float)token[0], (float)token[1]));
            }

            foreach (var token in indices)
            {
                m.mesh_indices.Add((int)token);
            }
            m.mesh_extra_indices = new();
            foreach (var token in extraindices)
            {
                var curr = new List<int>();

                // Only element 2 of each extra-index entry is read, and it must itself be an array
                // of integers; elements 0 and 1 are skipped.
                foreach (var sub in (JArray)token[2])
                    curr.Add((int)sub);

                m.mesh_extra_indices.Add(curr);
            }


            foreach (var token in verts)
            {
                var components = new List<float>();
                // Children() yields the numbers in order, so for example [1.5, 0, -2] becomes
                // Vector3(1.5, 0, -2).
                foreach (var comps in token.Children())
                {
                    components.Add((float)comps);
                }

                Vector3 v = new(components[0], components[1], components[2]);
                m.mesh_vertices.Add(v);
            }

            foreach (var token in normals)
            {
                var components = new List<float>();
                foreach (var comps in token.Children())
                {
                    components.Add((float)comps);
                }

                Vector3 v = new(components[0], components[1], components[2]);
                m.mesh_normals.Add(v);
            }



            
        }

        return m;
    }


    /// <summary>
    /// Looks in COBJECTS/STRUCTURE first and falls back to COBJECTS/ASSETSTRUCTURE with the same
    /// id, so when both exist the STRUCTURE file wins. With neither, structure_levels is null,
    /// which CreateStructure takes as nothing to build.
    /// </summary>
    public static StructureFile GetStructureJson(string fileID)
    {
        string filepath = ARCANE_DUMP + "COBJECTS/STRUCTURE/" + fileID + ".json";
        if (!File.Exists(filepath))
        {
            filepath = ARCANE_DUMP + "COBJECTS/ASSETSTRUCTURE/" + fileID + ".json";
        }
        if (!File.Exists(filepath))
        {
            return new StructureFile();
        }

        StructureFile s = new();
        
        using (StreamReader file = File.OpenText(filepath))
        using (Newtonsoft.Json.JsonTextReader reader = new(file))
        {
            // The list is created before parsing, so a file that is read successfully always
            // yields a non-null list, even when it has no levels.
            s.structure_levels = new();

            JObject o = (JObject)JToken.ReadFrom(reader);

            s.obj_name = (string)o["obj_name"];

            s.obj_scale = new Vector3((float)o["obj_scale"][0], (float)o["obj_scale"][1], (float)o["obj_scale"][2]);


            s.obj_render_object = (int)o["obj_render_object"];

            s.obj_icon = (int)o["obj_icon"];

            // Each level is an object whose level_value is kept; CreateStructure later uses that
            // value as a render id.
            foreach (var curr in o["structure_levels"])
            {
                JObject level = (JObject)curr;

                s.structure_levels.Add((int)level["level_value"]);
            }

            // The template id is optional; without the key it stays 0.
            if (o["asset_structure_template_id"] != null)
            {
                s.asset_structure_template_id = (int)o["asset_structure_template_id"];
                
            }


        }

        return s;
    }

    /// <summary>
    /// Reads COBJECTS/STATIC/&lt;id&gt;.json. Once the file exists, fileID goes through
    /// Convert.ToInt32: "42" sets fileId to 42, while a non-numeric id naming an existing file
    /// throws FormatException.
    /// </summary>
    public static StaticFile GetStaticJson(string fileID)
    {
        string filepath = ARCANE_DUMP + "COBJECTS/STATIC/" + fileID + ".json";
        if (!File.Exists(filepath))
        {
            Debug.Log("File Not Found");
            // Every other field stays at its default, so obj_render_object is 0 and the caller's
            // render lookup reads RENDER/0.
            return new StaticFile { fileId = 0 };
        }

        StaticFile s = new();
        s.fileId = Convert.ToInt32(fileID);
  

        using (StreamReader file = File.OpenText(filepath))
        using (Newtonsoft.Json.JsonTextReader reader = new(file))
        {
            JObject o = (JObject)JToken.ReadFrom(reader);

            s.obj_name = (string)o["obj_name"];

            s.obj_scale = new Vector3((float)o["obj_scale"][0], (float)o["obj_scale"][1], (float)o["obj_scale"][2]);


            s.obj_render_object = (int)o["obj_render_object"];

            s.obj_icon = (int)o["obj_icon"];

            s.static_collision_detect = (bool)o["static_collision_detect"];

        }

        return s;
    }


    /// <summary>
    /// Reads COBJECTS/ITEM/&lt;id&gt;.json into name, scale, render id and icon; an absent file
    /// gives defaults with obj_render_object 0.
    /// </summary>
    public static ItemFile GetItemJson(string fileID)
    {
        string filepath = ARCANE_DUMP + "COBJECTS/ITEM/" + fileID + ".json";
        if (!File.Exists(filepath))
        {
            return new ItemFile();
        }

        ItemFile i = new();

        using (StreamReader file = File.OpenText(filepath))
        using (Newtonsoft.Json.JsonTextReader reader = new(file))
        {
            JObject o = (JObject)JToken.ReadFrom(reader);

            i.obj_name = (string)o["obj_name"];

            i.obj_scale = new Vector3((float)o["obj_scale"][0], (float)o["obj_scale"][1], (float)o["obj_scale"][2]);

            i.obj_render_object = (int)o["obj_render_object"];

            i.obj_icon = (int)o["obj_icon"];

        }

        return i;
    }






    /// <summary>
    /// The argument is a static file id, not a path, and goes straight to GetStaticJson. A render
    /// without a texture set makes this return null before any GameObject exists. Otherwise the
    /// result is one object carrying the render's mesh and material, with one child per textured
    /// render child.
    /// </summary>
    public static GameObject CreateStatic(string filePath)
    {
        // making a static object

        var staticFile = GetStaticJson(filePath);
        if (staticFile == null)
            return null;
        var r = GetRenderJson(staticFile.obj_render_object.ToString());

        if (!r.render_has_texture_set)
            return null;

        // Created only after the texture check, so the early returns leave no stray object in the
        // scene.
        GameObject emp = new(staticFile.obj_name);
        emp.AddComponent<MeshFilter>();
        emp.AddComponent<MeshRenderer>();

        var mesh = GetMeshJson(r.polymesh_id.ToString());
        Mesh viz = new();

        emp.GetComponent<MeshFilter>().mesh = viz;
        // Vertices are set before triangles because Unity checks triangle indices against the
        // current vertex count; on a fresh Mesh the reverse order would reject the triangles.
        viz.vertices = mesh.mesh_vertices.ToArray();
        viz.triangles = mesh.mesh_indices.ToArray();
        viz.uv = mesh.mesh_uv.ToArray();
        viz.normals = mesh.mesh_normals.ToArray();


        // GetMaterial builds a new Material on every call, so each object gets its own instance.
        emp.GetComponent<MeshRenderer>().materials = new Material[] { GetMaterial(r.texture_id, r.texture_transparent) };

        emp.transform.position = r.render_loc;

        // Only direct children are handled; a child's own render_children list is never read.
        foreach (int childID in r.render_children) {
            var childRender = GetRenderJson(childID.ToString());
            // The mesh is loaded even when the child is then skipped.
            var childMesh = GetMeshJson(childRender.polymesh_id.ToString());

            if (childRender.render_has_texture_set)
            {
                GameObject childObject = new(childID.ToString());

                childObject.AddComponent<MeshFilter>();
                childObject.AddComponent<MeshRenderer>();

                Mesh childViz = new();

                childObject.GetComponent<MeshFilter>().mesh = childViz;
                childViz.vertices = childMesh.mesh_vertices.ToArray();
                childViz.triangles = childMesh.mesh_indices.ToArray();
                childViz.uv = childMesh.mesh_uv.ToArray();
                childViz.normals = childMesh.mesh_normals.ToArray();


                childObject.GetComponent<MeshRenderer>().materials = new Material[] { GetMaterial(childRender.texture_id, childRender.texture_transparent) };



                // The position is world-space, built as parent render_loc plus child render_loc.
                // For example, (10,0,5) plus (1,2,0) gives (11,2,5). Setting the parent afterwards
                // keeps that world position.
                childObject.transform.position = r.render_loc + childRender.render_loc;
                childObject.transform.parent = emp.transform;
            }

            
        }


        return emp;
    }

    /// <summary>
    /// Builds an empty parent named obj_name and, for each structure level, a textured child built
    /// from that level's render. Each level object and its textured render children get convex
    /// MeshColliders. Returns null when neither structure folder holds the file.
    /// </summary>
    public static GameObject CreateStructure(string filePath)
    {
        // making a structure object

        var structureFile = GetStructureJson(filePath);
        if (structureFile == null)
            return null;

        GameObject structureObject = new(structureFile.obj_name);
        

        // A missing structure file leaves structure_levels null, so the parent created just above
        // is destroyed before returning.
        if (structureFile.structure_levels == null)
        {
            Destroy(structureObject);
            return null;
        }

        // Each level value is used directly as a render id, and each level becomes its own child
        // of structureObject.
        foreach (var levelID in structureFile.structure_levels)
        {
            GameObject emp = new(levelID.ToString());
            emp.AddComponent<MeshFilter>();
            emp.AddComponent<MeshRenderer>();
            var r = GetRenderJson(levelID.ToString());

            // Levels whose render has no texture set are dropped, and the GameObject already made
            // for them is destroyed.
            if (!r.render_has_texture_set)
            {
                Destroy(emp);
                continue;
            }

            var mesh = GetMeshJson(r.polymesh_id.ToString());
            Mesh viz = new();
            emp.GetComponent<MeshFilter>().mesh = viz;
            viz.vertices = mesh.mesh_vertices.ToArray();
            viz.triangles = mesh.mesh_indices.ToArray();
            viz.uv = mesh.mesh_uv.ToArray();
            viz.normals = mesh.mesh_normals.ToArray();


            emp.GetComponent<MeshRenderer>().materials = new Material[] { GetMaterial(r.texture_id, r.texture_transparent) };

            emp.transform.position = r.render_loc;

            foreach (int childID in r.render_children)
            {
                var childRender = GetRenderJson(childID.ToString());
                var childMesh = GetMeshJson(childRender.polymesh_id.ToString());

                if (childRender.render_has_texture_set)
                {
                    GameObject childObject = new(childID.ToString());

                    childObject.AddComponent<MeshFilter>();
                    childObject.AddComponent<MeshRenderer>();

                    Mesh childViz = new();

                    childObject.GetComponent<MeshFilter>().mesh = childViz;
                    childViz.vertices = childMesh.mesh_vertices.ToArray();
                    childViz.triangles = childMesh.mesh_indices.ToArray();
                    childViz.uv = childMesh.mesh_uv.ToArray();
                    childViz.normals = childMesh.mesh_normals.ToArray();


                    childObject.GetComponent<MeshRenderer>().materials = new Material[] { GetMaterial(childRender.texture_id, childRender.texture_transparent) };



                    childObject.transform.position = r.render_loc + childRender.render_loc;
                    childObject.transform.parent = emp.transform;
                    // The collider shares the renderer's Mesh; with convex set, Unity collides
                    // against its convex hull rather than the exact shape.
                    childObject.AddComponent<MeshCollider>();
                    childObject.GetComponent<MeshCollider>().sharedMesh = childViz;
                    childObject.GetComponent<MeshCollider>().convex = true;

                }


            }

            emp.AddComponent<MeshCollider>();
            emp.GetComponent<MeshCollider>().sharedMesh = viz;
            emp.GetComponent<MeshCollider>().convex = true;

            // Parenting comes after the position is set, so each level keeps render_loc as its
            // world position under structureObject.
            emp.transform.parent = structureObject.transform;

        }


        return structureObject;
    }

    /// <summary>
    /// Builds the same kind of object as CreateStatic, but from an item record. Reading the item
    /// and render files happens before the try, so errors there still propagate. Exceptions while
    /// building the mesh, material or children destroy the partial object and return null.
    /// </summary>
    public static GameObject CreateItem(string filepath)
    {
        var item = GetItemJson(filepath);
        if (item == null)
            return null;

        var r = GetRenderJson(item.obj_render_object.ToString());
        if (r == null)
            return null;

        if (!r.render_has_texture_set)
            return null;

        GameObject emp = new(item.obj_name);
        try {
            emp.AddComponent<MeshFilter>();
            emp.AddComponent<MeshRenderer>();

            var mesh = GetMeshJson(r.polymesh_id.ToString());
            Mesh viz = new();

            emp.GetComponent<MeshFilter>().mesh = viz;
            viz.vertices = mesh.mesh_vertices.ToArray();
            viz.triangles = mesh.mesh_indices.ToArray();
            viz.uv = mesh.mesh_uv.ToArray();
            viz.normals = mesh.mesh_normals.ToArray();


            emp.GetComponent<MeshRenderer>().materials = new Material[] { GetMaterial(r.texture_id, r.texture_transparent) };
            emp.transform.position = r.render_loc;

            foreach (int childID in r.render_children)
            {
                var childRender = GetRenderJson(childID.ToString());
                var childMesh = GetMeshJson(childRender.polymesh_id.ToString());

                if (childRender.render_has_texture_set)
                {
                    GameObject childObject = new(childID.ToString());

                    childObject.AddComponent<MeshFilter>();
                    childObject.AddComponent<MeshRenderer>();

                    Mesh childViz = new();

                    childObject.GetComponent<MeshFilter>().mesh = childViz;
                    childViz.vertices = childMesh.mesh_vertices.ToArray();
                    childViz.triangles = childMesh.mesh_indices.ToArray();
                    childViz.uv = childMesh.mesh_uv.ToArray();
                    childViz.normals = childMesh.mesh_normals.ToArray();


                    childObject.GetComponent<MeshRenderer>().materials = new Material[] { GetMaterial(childRender.texture_id, childRender.texture_transparent) };
                    
                    childObject.transform.position = r.render_loc + childRender.render_loc;
                    childObject.transform.parent = emp.transform;
                }

            }


            return emp;
        } catch (Exception) {
            // Destroying emp also removes any children already parented to it.
            Destroy(emp);
            return null;
        }
    }

    /// <summary>
    /// Loads the texture from Resources at TEXTURE/&lt;textureID&gt; and picks a shader by the
    /// transparency string. Exactly "ALPHA" selects Nature/Tree Creator Leaves, and any other
    /// value, null included, selects Mobile/Diffuse. The Standard shader given to the constructor
    /// is always replaced before return.
    /// </summary>
    public static Material GetMaterial(int textureID, string textureTrans)
    {
        var mat = new Material(Shader.Find("Standard"));

        Texture txt;

        

        txt = Resources.Load("TEXTURE/" + textureID) as Texture;

        

        try
        {
            // Resources.Load returns null when nothing loadable as a Texture sits at that path,
            // and this assignment then throws. The empty catch lets the material come back with no
            // main texture. Repeat mode makes UVs outside 0..1 tile.
            txt.wrapMode = TextureWrapMode.Repeat;
        }
        catch { }



        mat.mainTexture = txt;
        if (textureTrans == "ALPHA")
        {
            mat.shader = Shader.Find("Nature/Tree Creator Leaves");
        }
        else
        {
            mat.shader = Shader.Find("Mobile/Diffuse");
        }
        return mat;
    }

    /// <summary>
    /// Returns Vector3.zero for null or arrays shorter than three instead of throwing; elements
    /// past the third are ignored.
    /// </summary>
    private static Vector3 ToVec3(float[] arr)
    {
        if (arr == null || arr.Length < 3) return Vector3.zero;
        return new Vector3(arr[0], arr[1], arr[2]);
    }

    /// <summary>
    /// Input angles are radians and are converted to degrees for Quaternion.Euler, so {π/2, 0, 0}
    /// becomes a 90° rotation about X. Null or short arrays give the identity rotation.
    /// </summary>
    private static Quaternion ToQuat(float[] radArr)
    {
        if (radArr == null || radArr.Length < 3) return Quaternion.identity;
        return Quaternion.Euler(new Vector3(radArr[0], radArr[1], radArr[2]) * Mathf.Rad2Deg);
    }
}
