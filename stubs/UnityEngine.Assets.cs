// Stand-in for Unity's assets (Material, Shader, Texture2D, Sprite) and the Resources loader.
// Unity is the host and is not rebuilt: this carries only what the project calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        internal Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            ints = new Dictionary<string, int>(source.ints);
        }

        public void SetInt(string propertyName, int value) => ints[propertyName] = value;

        public int GetInt(string propertyName) => ints.GetValueOrDefault(propertyName);
    }

    public class Shader : Object
    {
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }

        public int height { get; private set; }

        /// <summary>
        /// Takes the size from a PNG or JPEG header; false for anything else. Pixels are not decoded.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                return Resize(data, 16, 20, 4);
            }
            bool jpeg = data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8;
            for (int i = 2; jpeg && i + 8 < data.Length; i += 2 + (data[i + 2] << 8 | data[i + 3]))
            {
                // A start-of-frame segment (C0 to CF, less the DHT, JPG and DAC markers) holds the size.
                byte marker = data[i + 1];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    return Resize(data, i + 7, i + 5, 2);
                }
            }
            return false;
        }

        private bool Resize(byte[] data, int widthAt, int heightAt, int size)
        {
            width = data.Skip(widthAt).Take(size).Aggregate(0, (n, b) => n << 8 | b);
            height = data.Skip(heightAt).Take(size).Aggregate(0, (n, b) => n << 8 | b);
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The file path.* under the output's Resources folder: a .mat gives a Material named after
        /// the file, anything else null.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(file);
            string found = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(file) + ".*").FirstOrDefault() : null;
            return Path.GetExtension(found) == ".mat" ? new Material { name = Path.GetFileNameWithoutExtension(found) } : null;
        }
    }
}
