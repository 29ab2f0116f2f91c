/*
 * Reads JSON text assets from Resources folders into plain data classes, then builds Unity
 * GameObjects from them. A static, structure or item file names a render id. That render file
 * supplies a mesh id, a texture id, a location and a list of child render ids. Each mesh id
 * becomes a Unity Mesh, and each texture id becomes a Material through GetMaterial. The loaders
 * return default-filled objects instead of null when a file is missing, and the Create methods
 * detect this through render_has_texture_set being false or structure_levels being null. Every
 * method is static and nothing is cached, so each call reloads and reparses its files.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Deriving from MonoBehaviour lets the static methods call Destroy unqualified; the class keeps no
/// instance state.
/// </summary>
class SbAssembler : MonoBehaviour
{

    /// <summary>
    /// Parses one render file into a RenderFile; CreateStatic, CreateStructure and CreateItem all
    /// call it for both top-level and child renders.
    /// </summary>
    public static RenderFile GetRenderJson(string fileID)
    {
        //load the file 
        TextAsset targetFile = Resources.Load<TextAsset>("RENDER/" + fileID);

        if(targetFile == null)
        {
            // A missing render comes back with render_has_texture_set false and render_children
            // null, and every caller skips a render whose texture flag is false before touching
            // its children.
            return new RenderFile();
        }
        JObject jsonFile = JObject.Parse(targetFile.text);

        RenderFile newRender = new RenderFile();

        newRender.template_has_mesh = (bool)jsonFile["render_template"]["template_has_mesh"];

        // Only the first mesh_set entry is read; when template_has_mesh is false, polymesh_id
        // stays 0 and callers still ask GetMeshJson for id 0.
        if (newRender.template_has_mesh)
        {
            newRender.polymesh_id = (int)jsonFile["render_template"]["template_mesh"]["mesh_set"][0]["polymesh_id"];
        }

        newRender.render_scale = new Vector3((float)jsonFile["render_scale"][0], (float)jsonFile["render_scale"][1], (float)jsonFile["render_scale"][2]);

        // The flag is read as an integer and must equal 1; otherwise render_loc stays
        // Vector3.zero, so the render gets no offset.
        if ((int)jsonFile["render_has_loc"] == 1)
        {
            newRender.render_loc = new Vector3((float)jsonFile["render_loc"][0], (float)jsonFile["render_loc"][1], (float)jsonFile["render_loc"][2]);
        }

        newRender.render_children = new List<int>();

        foreach (JToken child in (JArray)jsonFile["render_children"])
        {
            newRender.render_children.Add((int)child);
        }

        newRender.render_has_texture_set = (bool)jsonFile["render_has_texture_set"];

        if (newRender.render_has_texture_set)
        {
            // Both keys must be present for either to be copied; otherwise texture_id stays 0 and
            // texture_transparent stays null, which GetMaterial treats as non-alpha.
            if (jsonFile["render_texture_set"][0]["texture_data"]["texture_id"] != null && jsonFile["render_texture_set"][0]["texture_data"]["texture_transparent"] != null)
            {
                newRender.texture_id = (int)jsonFile["render_texture_set"][0]["texture_data"]["texture_id"];
                newRender.texture_transparent = (string)jsonFile["render_texture_set"][0]["texture_data"]["texture_transparent"];
            }
        }

        newRender.render_collides = (bool)jsonFile["render_collides"];

        newRender.render_target_bone = (string)jsonFile["render_target_bone"];

        return newRender;
    }

    /// <summary>
    /// Parses a rune file into three lists of render ids plus naming and skeleton fields; a missing
    /// file yields a RuneFile whose lists are null.
    /// </summary>
    public static RuneFile GetRuneJson(string fileID)
    {
        //load the file 
        TextAsset targetFile = Resources.Load<TextAsset>("COBJECTS/RUNE/" + fileID);

        if (targetFile == null)
        {
            return new RuneFile();
        }
        JObject jsonFile = JObject.Parse(targetFile.text);

        RuneFile newRune = new RuneFile();

        //Core information
        newRune.obj_name = (string)jsonFile["obj_name"];
        newRune.rune_type = (string)jsonFile["rune_type"];
        newRune.rune_sub_type = (string)jsonFile["rune_sub_type"];
        newRune.rune_skeleton = (int)jsonFile["rune_skeleton"];

        //Rune armor
        newRune.rune_body_parts = new List<int>();
        foreach (JToken child in (JArray)jsonFile["rune_body_parts"])
        {
            // Body-part entries are objects whose body_part_render value is kept, while hair and
            // beard below are plain integer arrays.
            newRune.rune_body_parts.Add((int)child["body_part_render"]);
        }

        newRune.rune_hair = new List<int>();
        foreach (JToken child in (JArray)jsonFile["rune_hair"])
        {
            newRune.rune_hair.Add((int)child);
        }

        newRune.rune_beard = new List<int>();
        foreach (JToken child in (JArray)jsonFile["rune_beard"])
        {
            newRune.rune_beard.Add((int)child);
        }



        return newRune;
    }

    /// <summary>
    /// Parses a mesh file into vertex, normal, UV and index lists ready to be copied into a Unity
    /// Mesh.
    /// </summary>
    public static MeshFile GetMeshJson(string fileID)
    {
        //load the file 
        TextAsset targetFile = Resources.Load<TextAsset>("MESH/" + fileID);

        if (targetFile == null)
        {
            // A missing mesh, such as id 0 for a render without one, is an empty mesh.
            return new MeshFile { mesh_vertices = new(), mesh_normals = new(), mesh_uv = new(), mesh_indices = new(), mesh_extra_indices = new() };
        }
        JObject jsonFile = JObject.Parse(targetFile.text);

        MeshFile newMesh = new MeshFile();

        // The start, end and reference points are each stored as three-element JSON arrays.
        newMesh.mesh_start_point = new Vector3((float)jsonFile["mesh_start_point"][0], (float)jsonFile["mesh_start_point"][1], (float)jsonFile["mesh_start_point"][2]);
        newMesh.mesh_end_point = new Vector3((float)jsonFile["mesh_end_point"][0], (float)jsonFile["mesh_end_point"][1], (float)jsonFile["mesh_end_point"][2]);
        newMesh.mesh_ref_point = new Vector3((float)jsonFile["mesh_ref_point"][0], (float)jsonFile["mesh_ref_point"][1], (float)jsonFile["mesh_ref_point"][2]);
        newMesh.mesh_distance = (float)jsonFile["mesh_distance"];


        newMesh.mesh_uv = new List<Vector2>();
        newMesh.mesh_indices = new List<int>();

        newMesh.mesh_extra_indices = new List<List<int>>();

        newMesh.mesh_vertices = new List<Vector3>();
        newMesh.mesh_normals = new List<Vector3>();

        foreach (JToken coord in (JArray)jsonFile["mesh_uv"])
        {
            newMesh.mesh_uv.Add(new Vector2((float)coord[0], (float)coord[1]));
        }

        foreach (JToken indice in (JArray)jsonFile["mesh_indices"])
        {
            newMesh.mesh_indices.Add((int)indice);
        }

        foreach (JToken extraIndice in (JArray)jsonFile["mesh_extra_indices"])
        {
            List<int> toAdd = new List<int>();
            // Only the third element of each extra-indices entry is kept, and it must itself be an
            // array of integers; the first two elements are ignored.
            foreach (JToken ind in (JArray)extraIndice[2])
            {
                toAdd.Add((int)ind);
            }
            newMesh.mesh_extra_indices.Add(toAdd);
        }


        // Vertices and normals are parallel lists read from triples, and the UV list is read from
        // pairs; the Create methods assign all of them to one Mesh, where Unity expects equal
        // lengths.
        foreach (JToken vertice in (JArray)jsonFile["mesh_vertices"])
        {
            newMesh.mesh_vertices.Add(new Vector3((float)vertice[0], (float)vertice[1], (float)vertice[2]));
        }

        foreach (JToken normal in (JArray)jsonFile["mesh_normals"])
        {
            newMesh.mesh_normals.Add(new Vector3((float)normal[0], (float)normal[1], (float)normal[2]));
        }

        return newMesh;
    }


    /// <summary>
    /// Parses a structure file, looking first in the STRUCTURE folder and then in ASSETSTRUCTURE.
    /// </summary>
    public static StructureFile GetStructureJson(string fileID)
    {
        //load the file 
        TextAsset targetFile = Resources.Load<TextAsset>("COBJECTS/STRUCTURE/" + fileID);

        if (targetFile == null)
        {
            targetFile = Resources.Load<TextAsset>("COBJECTS/ASSETSTRUCTURE/" + fileID);
        }

        if(targetFile == null)
        {
            // When both lookups fail, structure_levels stays null, and CreateStructure uses that
            // null to abort.
            return new StructureFile();
        }
        JObject jsonFile = JObject.Parse(targetFile.text);

        StructureFile newStructure = new StructureFile();

        newStructure.obj_name = (string)jsonFile["obj_name"];
        newStructure.obj_scale = new Vector3((float)jsonFile["obj_scale"][0], (float)jsonFile["obj_scale"][1], (float)jsonFile["obj_scale"][2]);
        newStructure.obj_render_object = (int)jsonFile["obj_render_object"];

        newStructure.obj_icon = (int)jsonFile["obj_icon"];

        newStructure.structure_levels = new List<int>();

        foreach (JToken structure in jsonFile["structure_levels"])
        {
            JObject structObj = (JObject)structure;
            // Each level entry must be an object; its level_value is later used directly as a
            // render id.
            newStructure.structure_levels.Add((int)structObj["level_value"]);
        }

        // The key is optional, and when it is absent the id stays 0.
        if(jsonFile["asset_structure_template_id"] != null)
        {
            newStructure.asset_structure_template_id = (int)jsonFile["asset_structure_template_id"];
        }


        return newStructure;
    }

    /// <summary>
    /// Parses a static object file; the returned fileId doubles as a found flag, since a missing
    /// file gives 0.
    /// </summary>
    public static StaticFile GetStaticJson(string fileID)
    {
        //load the file 
        TextAsset targetFile = Resources.Load<TextAsset>("COBJECTS/STATIC/" + fileID);

        if (targetFile == null)
        {
            return new StaticFile() { fileId = 0 };
        }
        JObject jsonFile = JObject.Parse(targetFile.text);


        // fileId comes from converting the requested id string, so a non-numeric id makes
        // Convert.ToInt32 throw a FormatException after the JSON has already been parsed.
        return new StaticFile()
        {
            fileId = Convert.ToInt32(fileID),
            obj_name = (string)jsonFile["obj_name"],
            obj_scale = new Vector3((float)jsonFile["obj_scale"][0], (float)jsonFile["obj_scale"][1], (float)jsonFile["obj_scale"][2]),
            obj_render_object = (int)jsonFile["obj_render_object"],
            obj_icon = (int)jsonFile["obj_icon"],
            static_collision_detect = (bool)jsonFile["static_collision_detect"]
        };
    }

    /// <summary>
    /// Parses an item file; a missing file yields defaults, including render id 0.
    /// </summary>
    public static ItemFile GetItemJson(string fileID)
    {
        //load the file 
        TextAsset targetFile = Resources.Load<TextAsset>("COBJECTS/ITEM/" + fileID);

        if(targetFile == null)
        {
            return new ItemFile();
        }

        JObject jsonFile = JObject.Parse(targetFile.text);

        return new ItemFile()
        {
            obj_name = (string)jsonFile["obj_name"],
            obj_scale = new Vector3((float)jsonFile["obj_scale"][0], (float)jsonFile["obj_scale"][1],
            (float)jsonFile["obj_scale"][2]),
            obj_render_object = (int)jsonFile["obj_render_object"],
            obj_icon = (int)jsonFile["obj_icon"]
        };
    }

    /// <summary>
    /// Builds a static object as one mesh object with at most one level of textured child renders,
    /// and returns null when the top render has no texture set.
    /// </summary>
    public static GameObject CreateStatic(string filePath)
    {
        //load the actual static file 
        StaticFile staticFile = GetStaticJson(filePath);

        if (staticFile == null)
        {
            return null;
        }

        //load the child render file 
        RenderFile parentRenderFile = GetRenderJson(staticFile.obj_render_object.ToString());

        // This also catches a missing render file, because the default RenderFile has the flag
        // false.
        if (!parentRenderFile.render_has_texture_set)
        {
            return null;
        }

        //create the base game object 
        GameObject baseObject = new GameObject(staticFile.obj_name);
        baseObject.AddComponent<MeshFilter>();
        baseObject.AddComponent<MeshRenderer>();

        //create the mesh data for base 
        MeshFile parentMeshFile = GetMeshJson(parentRenderFile.polymesh_id.ToString());

        //create the mesh for the base game object 
        Mesh baseMesh = new Mesh();

        // The filter takes the mesh before it is filled, and later assignments modify the same
        // Mesh instance.
        baseObject.GetComponent<MeshFilter>().mesh = baseMesh;

        // Vertices must be set before triangles, because Unity rejects triangle indices that point
        // past the current vertex count.
        baseMesh.vertices = parentMeshFile.mesh_vertices.ToArray();
        baseMesh.triangles = parentMeshFile.mesh_indices.ToArray();
        baseMesh.uv = parentMeshFile.mesh_uv.ToArray();
        baseMesh.normals = parentMeshFile.mesh_normals.ToArray();


        //Create the material for the parent 
        baseObject.GetComponent<MeshRenderer>().materials = new Material[1] { GetMaterial(parentRenderFile.texture_id, parentRenderFile.texture_transparent) };

        //set the location of the render 
        baseObject.transform.position = parentRenderFile.render_loc;
        

        //apply all the children objects
        foreach (int childRenderID in parentRenderFile.render_children)
        {
            //load the render data for the child 
            RenderFile childRender = GetRenderJson(childRenderID.ToString());

            //load the mesh data for the child 
            MeshFile childMesh = GetMeshJson(childRender.polymesh_id.ToString());

            // The child's mesh has already been loaded by this point, but only a child with a
            // texture set gets a GameObject; children of the child are not followed.
            if (childRender.render_has_texture_set)
            {
                //create the child object 
                GameObject newChild = new GameObject(childRenderID.ToString());
                newChild.AddComponent<MeshFilter>();
                newChild.AddComponent<MeshRenderer>();


                //create the mesh for the child 
                Mesh newChildMesh = new Mesh();
                newChild.GetComponent<MeshFilter>().mesh = newChildMesh;

                newChildMesh.vertices = childMesh.mesh_vertices.ToArray();
                newChildMesh.triangles = childMesh.mesh_indices.ToArray();
                newChildMesh.uv = childMesh.mesh_uv.ToArray();
                newChildMesh.normals = childMesh.mesh_normals.ToArray();

                //Create the material for the child 
                newChild.GetComponent<MeshRenderer>().materials = new Material[1] { GetMaterial(childRender.texture_id, childRender.texture_transparent) };

                // World position is parent location plus child location; for example, a parent at
                // (1,0,0) and a child at (0,2,0) give a world position of (1,2,0).
                newChild.transform.position = parentRenderFile.render_loc + childRender.render_loc;

                // Assigning Transform.parent keeps the world position, so the child's local
                // position becomes its own render_loc, (0,2,0) in the example above.
                newChild.transform.parent = baseObject.transform;
            }
        }


        //return the base object 
        return baseObject;
    }

    /// <summary>
    /// Fields read from one render file by GetRenderJson.
    /// </summary>
    public class RenderFile
    {
        public bool template_has_mesh;
        /// <summary>
        /// Stays 0 unless template_has_mesh is true.
        /// </summary>
        public int polymesh_id;

        public Vector3 render_scale;
        /// <summary>
        /// Stays Vector3.zero unless render_has_loc equals 1.
        /// </summary>
        public Vector3 render_loc;

        /// <summary>
        /// Render ids of the children; null when the render file was missing.
        /// </summary>
        public List<int> render_children;

        /// <summary>
        /// Gatekeeper flag that every Create method checks before building anything from this
        /// render.
        /// </summary>
        public bool render_has_texture_set;
        public int texture_id;
        /// <summary>
        /// Compared against "ALPHA" in GetMaterial; null when the texture data lacked either key.
        /// </summary>
        public string texture_transparent;

        public bool render_collides;

        public string render_target_bone;
    }

    /// <summary>
    /// Geometry read by GetMeshJson; a missing file gives empty but non-null lists.
    /// </summary>
    public class MeshFile
    {
        //geometry
        public Vector3 mesh_start_point;
        public Vector3 mesh_end_point;
        public Vector3 mesh_ref_point;
        public float mesh_distance;

        public List<Vector3> mesh_vertices;
        public List<Vector3> mesh_normals;
        public List<Vector2> mesh_uv;
        public List<int> mesh_indices;
        /// <summary>
        /// One list per JSON entry, each holding that entry's third element.
        /// </summary>
        public List<List<int>> mesh_extra_indices;
    }

    /// <summary>
    /// Fields read by GetStructureJson; structure_levels holds render ids, one per level.
    /// </summary>
    public class StructureFile
    {
        public string obj_name;
        public Vector3 obj_scale;
        public int obj_render_object;

        public int obj_icon;

        public List<int> structure_levels;

        /// <summary>
        /// Zero when the file has no template id.
        /// </summary>
        public int asset_structure_template_id;
    }

    /// <summary>
    /// Fields read by GetStaticJson.
    /// </summary>
    public class StaticFile
    {
        /// <summary>
        /// The numeric file id, or 0 when the file was not found.
        /// </summary>
        public int fileId;

        public string obj_name;
        public Vector3 obj_scale;
        public int obj_render_object;

        public int obj_icon;

        public bool static_collision_detect;
    }

    /// <summary>
    /// Fields read by GetItemJson; obj_render_object is the render id that CreateItem builds from.
    /// </summary>
    public class ItemFile
    {
        public string obj_name;
        public Vector3 obj_scale;

        public int obj_render_object;
        public int obj_icon;
    }

    /// <summary>
    /// Fields read by GetRuneJson.
    /// </summary>
    public class RuneFile
    {
        public string obj_name;
        public string rune_type;
        public string rune_sub_type;
        public int rune_skeleton;

        /// <summary>
        /// Render ids taken from each body part's body_part_render value.
        /// </summary>
        public List<int> rune_body_parts;
        public List<int> rune_hair;
        public List<int> rune_beard;
    }

    public class SkeletonFile
    {

    }

    /// <summary>
    /// Builds an empty parent with one child object per textured structure level, and each level
    /// holds one layer of textured child renders; every built mesh gets a non-convex MeshCollider.
    /// </summary>
    public static GameObject CreateStructure(string filePath)
    {
        //load the structure json file 
        StructureFile structFile = GetStructureJson(filePath);

        if (structFile == null)
        {
            return null;
        }
        
        //create the parent game object 
        GameObject baseObject = new GameObject(structFile.obj_name);

        //abort when there are no structure levels 
        if(structFile.structure_levels == null)
        {
            // Destroy is deferred until the end of the frame, so the object exists briefly even
            // though null is returned.
            Destroy(baseObject);
            return null;
        }

        // The parent stays at the origin, so each level's world position set below equals its
        // local position after it is parented.
        foreach (int levelID in structFile.structure_levels)
        {
            //create the game object with associated mesh filter/renderer
            GameObject structureLevel = new GameObject(levelID.ToString());
            structureLevel.AddComponent<MeshFilter>();
            structureLevel.AddComponent<MeshRenderer>();

            // The level id is used directly as a render id.
            RenderFile childRenderFile = GetRenderJson(levelID.ToString());

            if (!childRenderFile.render_has_texture_set)
            {
                // A level whose render is missing or untextured leaves no object behind, and the
                // loop moves on to the next level.
                Destroy(structureLevel);
                continue;
            }

            //load the mesh file with respect to poly mesh id 
            MeshFile childMeshFile = GetMeshJson(childRenderFile.polymesh_id.ToString());

            //create the mesh for the child object 
            Mesh mesh = new Mesh();

            // The same Mesh instance is filled below and later shared with the level's
            // MeshCollider.
            structureLevel.GetComponent<MeshFilter>().mesh = mesh;

            // Vertices come first so the triangle indices assigned next are in range.
            mesh.vertices = childMeshFile.mesh_vertices.ToArray();
            mesh.triangles = childMeshFile.mesh_indices.ToArray();
            mesh.uv = childMeshFile.mesh_uv.ToArray();
            mesh.normals = childMeshFile.mesh_normals.ToArray();

            //Configure the material. 
            structureLevel.GetComponent<MeshRenderer>().materials = new Material[1] { GetMaterial(childRenderFile.texture_id, childRenderFile.texture_transparent) };
            //adjust the location by render loc 
            structureLevel.transform.position = childRenderFile.render_loc;

            //summon all the children objects of the child 
            foreach (int childrenID in childRenderFile.render_children)
            {
                RenderFile newChildRender = GetRenderJson(childrenID.ToString());
                MeshFile newChildMeshFile = GetMeshJson(newChildRender.polymesh_id.ToString());


                if (newChildRender.render_has_texture_set)
                {
                    //create game object 
                    GameObject newChild = new GameObject(childrenID.ToString());
                    newChild.AddComponent<MeshFilter>();
                    newChild.AddComponent<MeshRenderer>();

                    
                    //create the new mesh 
                    Mesh newChildMesh = new Mesh();
                    newChild.GetComponent<MeshFilter>().mesh = newChildMesh;

                    newChildMesh.vertices = newChildMeshFile.mesh_vertices.ToArray();
                    newChildMesh.triangles = newChildMeshFile.mesh_indices.ToArray();
                    newChildMesh.uv = newChildMeshFile.mesh_uv.ToArray();
                    newChildMesh.normals = newChildMeshFile.mesh_normals.ToArray();

                    
                    //add material to new child
                    newChild.GetComponent<MeshRenderer>().materials = new Material[1] { GetMaterial(newChildRender.texture_id, newChildRender.texture_transparent) };

                    //adjust child location by render + child render
                    newChild.transform.position = childRenderFile.render_loc + newChildRender.render_loc;
                    // Parenting keeps the world position, so the child's local offset from the
                    // level is its own render_loc.
                    newChild.transform.parent = structureLevel.transform;

                    // Non-convex means the collider follows the actual triangles instead of a
                    // convex hull.
                    newChild.AddComponent<MeshCollider>();
                    newChild.GetComponent<MeshCollider>().sharedMesh = newChildMesh;
                    newChild.GetComponent<MeshCollider>().convex = false;
                    

                }
            }
            // The level's collider is added after its children have been built, reusing the
            // level's own mesh.
            structureLevel.AddComponent<MeshCollider>();
            structureLevel.GetComponent<MeshCollider>().sharedMesh = mesh;
            structureLevel.GetComponent<MeshCollider>().convex = false;

            //set parent for the level 
            structureLevel.transform.parent = baseObject.transform;
        }

        return baseObject;
    }

    /// <summary>
    /// Builds an item exactly as CreateStatic builds a static object, but turns any exception
    /// during the build into a null result.
    /// </summary>
    public static GameObject CreateItem(string filepath)
    {
        //load the actual item file 
        ItemFile itemFile = GetItemJson(filepath);

        if (itemFile == null)
        {
            return null;
        }

        //load the child render file 
        RenderFile parentRenderFile = GetRenderJson(itemFile.obj_render_object.ToString());

        // Never null for the shown loader, which returns a default object on a missing file; the
        // texture check below is what catches that case.
        if(parentRenderFile == null)
        {
            return null;
        }
        if (!parentRenderFile.render_has_texture_set)
        {
            return null;
        }

        //create the base game object 
        GameObject baseObject = new GameObject(itemFile.obj_name);

        // Exceptions from parsing child render or mesh files, for example, land in the catch block
        // below.
        try
        {
            baseObject.AddComponent<MeshFilter>();
            baseObject.AddComponent<MeshRenderer>();

            //create the mesh data for base 
            MeshFile parentMeshFile = GetMeshJson(parentRenderFile.polymesh_id.ToString());

            //create the mesh for the base game object 
            Mesh baseMesh = new Mesh();

            baseObject.GetComponent<MeshFilter>().mesh = baseMesh;

            baseMesh.vertices = parentMeshFile.mesh_vertices.ToArray();
            baseMesh.triangles = parentMeshFile.mesh_indices.ToArray();
            baseMesh.uv = parentMeshFile.mesh_uv.ToArray();
            baseMesh.normals = parentMeshFile.mesh_normals.ToArray();


            //Create the material for the parent 
            baseObject.GetComponent<MeshRenderer>().materials = new Material[1] { GetMaterial(parentRenderFile.texture_id, parentRenderFile.texture_transparent) };

            //set the location of the render 
            baseObject.transform.position = parentRenderFile.render_loc;


            //apply all the children objects
            foreach (int childRenderID in parentRenderFile.render_children)
            {
                //load the render data for the child 
                RenderFile childRender = GetRenderJson(childRenderID.ToString());

                //load the mesh data for the child 
                MeshFile childMesh = GetMeshJson(childRender.polymesh_id.ToString());

                if (childRender.render_has_texture_set)
                {
                    //create the child object 
                    GameObject newChild = new GameObject(childRenderID.ToString());
                    newChild.AddComponent<MeshFilter>();
                    newChild.AddComponent<MeshRenderer>();


                    //create the mesh for the child 
                    Mesh newChildMesh = new Mesh();
                    newChild.GetComponent<MeshFilter>().mesh = newChildMesh;

                    newChildMesh.vertices = childMesh.mesh_vertices.ToArray();
                    newChildMesh.triangles = childMesh.mesh_indices.ToArray();
                    newChildMesh.uv = childMesh.mesh_uv.ToArray();
                    newChildMesh.normals = childMesh.mesh_normals.ToArray();

                    //Create the material for the child 
                    newChild.GetComponent<MeshRenderer>().materials = new Material[1] { GetMaterial(childRender.texture_id, childRender.texture_transparent) };

                    // Child world position is parent render_loc plus child render_loc; parenting
                    // below keeps it.
                    newChild.transform.position = parentRenderFile.render_loc + childRender.render_loc;

                    newChild.transform.parent = baseObject.transform;
                }
            }


            //return the base object 
            return baseObject;
        }
        catch (Exception)
        {
            // Destroying the base also destroys any children already parented to it, but only at
            // the end of the frame.
            Destroy(baseObject);
            return null;
        }
        
    }

    /// <summary>
    /// Creates a new material for every call, loading the texture by id and then choosing a shader
    /// from the transparency tag.
    /// </summary>
    public static Material GetMaterial(int textureID, string textureTrans)
    {
        Material newMaterial = new Material(Shader.Find("Standard"));
        // The result is null when no Texture exists at that path.
        Texture textureLoad = Resources.Load("TEXTURE/" + textureID.ToString()) as Texture;
        try
        {
            // Repeat lets UVs outside 0 to 1 tile; a null texture throws here, and the empty catch
            // lets the material continue with no texture.
            textureLoad.wrapMode = TextureWrapMode.Repeat;
        }
        catch
        {
        }


        newMaterial.mainTexture = textureLoad;

        // The comparison is exact and case-sensitive, so "alpha" or null both select the
        // Mobile/Diffuse shader.
        if (textureTrans == "ALPHA")
        {
            newMaterial.shader = Shader.Find("Nature/Tree Creator Leaves");
        }
        else
        {
            newMaterial.shader = Shader.Find("Mobile/Diffuse");
        }
        return newMaterial;
    }

    /// <summary>
    /// Converts a float array to a Vector3, returning zero for null or fewer than three elements;
    /// any extra elements are ignored.
    /// </summary>
    private static Vector3 ToVec3(float[] arr)
    {
        if (arr == null || arr.Length < 3) return Vector3.zero;
        return new Vector3(arr[0], arr[1], arr[2]);
    }

    /// <summary>
    /// Treats the array as Euler angles in radians, converting them to the degrees Quaternion.Euler
    /// expects; for example, [0, 1.5708, 0] becomes about (0, 90, 0), a quarter turn about Y.
    /// </summary>
    private static Quaternion ToQuat(float[] radArr)
    {
        if (radArr == null || radArr.Length < 3) return Quaternion.identity;
        // Quaternion.Euler applies the Z, then X, then Y rotation.
        return Quaternion.Euler(new Vector3(radArr[0], radArr[1], radArr[2]) * Mathf.Rad2Deg);
    }
}
