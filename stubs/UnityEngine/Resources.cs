// Stand-in for the Unity engine: the Resources folder, read from disk under Resources.root.
// Text files load as TextAssets, images (.png .jpg .tga .bmp) as Texture2D through StbImageSharp.
using System.IO;
using System.Linq;
using StbImageSharp;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>
        /// Assets/Resources under the working directory; tests may point it elsewhere.
        /// </summary>
        public static string root = Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources");

        static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".bmp" };

        static bool IsImage(string file) => imageExtensions.Contains(Path.GetExtension(file).ToLowerInvariant());

        static string[] Files(string path)
        {
            string full = Path.Combine(root, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return new string[0];
            return Directory.GetFiles(dir, Path.GetFileName(full) + ".*").Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full)).OrderBy(f => f).ToArray();
        }

        static Object LoadFile(string file)
        {
            if (IsImage(file))
            {
                ImageResult image = ImageResult.FromMemory(File.ReadAllBytes(file), ColorComponents.RedGreenBlueAlpha);
                byte[] flipped = new byte[image.Data.Length];
                int row = image.Width * 4;
                for (int y = 0; y < image.Height; y++)
                    System.Array.Copy(image.Data, y * row, flipped, (image.Height - 1 - y) * row, row);
                var tex = new Texture2D(image.Width, image.Height, TextureFormat.RGBA32, false);
                tex.LoadRawTextureData(flipped);
                tex.name = Path.GetFileNameWithoutExtension(file);
                return tex;
            }
            return new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
        }

        public static Object Load(string path) => Files(path).Select(LoadFile).FirstOrDefault();

        public static T Load<T>(string path) where T : Object =>
            Files(path).Where(f => IsImage(f) == typeof(Texture).IsAssignableFrom(typeof(T))).Select(LoadFile).OfType<T>().FirstOrDefault();

        /// <summary>
        /// Every asset of that type in the folder and its subfolders, by file name.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f)
                .Where(f => IsImage(f) == typeof(Texture).IsAssignableFrom(typeof(T))).Select(LoadFile).OfType<T>().ToArray();
        }
    }
}
