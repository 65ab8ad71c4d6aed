// Stand-in for Unity's editor asset database: loads from the project folder, which is the working
// folder. Unity is the host and is not rebuilt.
using System;
using System.IO;

namespace UnityEditor
{
    public static class AssetDatabase
    {
        /// <summary>
        /// Null when no file is at path, else a new object of that type named after the file.
        /// </summary>
        public static UnityEngine.Object LoadAssetAtPath(string path, Type type)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            var asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
            asset.name = Path.GetFileNameWithoutExtension(path);
            return asset;
        }
    }
}
