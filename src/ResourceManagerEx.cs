using UnityEngine;
using System.Collections.Generic;
using LuaFramework;
using LuaInterface;
using System.IO;

public static class ResourceManagerEx
{
    /// <summary>
    /// Bundle-name prefixes whose sprites sit directly in ui/&lt;prefix&gt;/, with no texture
    /// subfolder.
    /// </summary>
    static List<string> NoTextureFolder = new List<string>() { "alphasingle", "alphaCommon", "alphaMain" };
    static Vector2 HalfVec = new Vector2(0.5f, 0.5f);

    /// <summary>
    /// Recursive search under path, which must end with "/". Returns the first file, at any depth,
    /// whose name starts with spriteName inside a folder named abNames[1]. Returns empty when
    /// nothing matches.
    /// </summary>
    static string GetIconFilePathInDeep(string path, string[] abNames, string spriteName)
    {
        if (Directory.Exists(path))
        {
            DirectoryInfo directory = new DirectoryInfo(path);
            DirectoryInfo[] dirInfoArray = directory.GetDirectories();
            foreach (DirectoryInfo info in dirInfoArray)
            {
                string fullName = path + info.Name + "/";
                string fileName = fullName + spriteName;
                // A folder with the wanted name is searched in full but is not recursed into
                // again. If it holds no match, the loop moves on to its siblings.
                if (info.Name == abNames[1])
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(fullName);
                    // 自动搜素子级子目录
                    FileInfo[] fileInfoArray = dirInfo.GetFiles("*", SearchOption.AllDirectories);
                    for (int i = 0, l = fileInfoArray.Length; i < l; i++)
                    {
                        if (fileInfoArray[i].Name.StartsWith(spriteName))
                        {
                            path = fileInfoArray[i].FullName;
                            return path;
                        }
                    }
                }
                else
                {
                    fileName = GetIconFilePathInDeep(fullName, abNames, spriteName);
                    if (fileName != string.Empty)
                    {
                        return fileName;
                    }
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Maps a bundle name and sprite name to a project-relative file for local loading, or to
    /// empty. The order is goodsIcon, then icon (jpg, png, deep search), then the alpha folders,
    /// then "&lt;name&gt;_asset" ui textures.
    /// </summary>
    static string GetRealPath(string abName, string spriteName)
    {
        string path = string.Empty;

        if (abName.StartsWith("icon_goodsIcon_"))
        {
            if (spriteName.EndsWith(".png"))
            {
                // The file's existence is not checked on this branch.
                return "Assets/LuaFramework/AssetBundleRes/icon/goodsIcon/" + spriteName;
            }
            else
            {
                return "Assets/LuaFramework/AssetBundleRes/icon/goodsIcon/" + spriteName + ".png";
            }
        }
        else if (abName.StartsWith("icon_"))
        {
            string[] abNames = abName.Split('_');
            // abNames[1] names the icon folder, e.g. "icon_skill_asset" gives "skill".
            if (abNames.Length >= 2)
            {
                string fileName = "Assets/LuaFramework/AssetBundleRes/iconjpg/" + spriteName;

                if (!spriteName.EndsWith("jpg"))
                {
                    fileName += ".jpg";
                }

                // A jpg in iconjpg wins over a png with the same name.
                if (File.Exists(fileName))
                {
                    return fileName;
                }

                string folderName = abNames[1];
                string pngName = spriteName;
                if (!pngName.EndsWith(".png"))
                {
                    pngName += ".png";
                }
                fileName = "Assets/LuaFramework/AssetBundleRes/icon/" + folderName + "/" + pngName;
                if (File.Exists(fileName))
                {
                    return fileName;
                }
                // pngName carries ".png", so the prefix match looks for "<name>.png".
                fileName = GetIconFilePathInDeep("Assets/LuaFramework/AssetBundleRes/icon/", abNames, pngName);
                if (fileName != string.Empty)
                {
                    return fileName;
                }
            }
        }

        // Icon names that found nothing fall through to the checks below.
        bool bSpec = false;
        //特殊处理
        foreach (string folder in NoTextureFolder)
        {
            if (abName.StartsWith(folder))
            {
                bSpec = true;
                // Returned without checking that the file exists.
                path = "Assets/LuaFramework/AssetBundleRes/ui/" + folder + "/" + spriteName + ".png";
                return path;
            }
        }
        // 非特殊处理
        if (!bSpec)
        {
            if (!abName.EndsWith("_asset"))
            {
                Debug.Log("you forgot add _asset suffix in abName!");
                return string.Empty;
            }
            // 去掉_asset
            string uiFolder = abName.Substring(0, abName.Length - 6);
            string textureFolder = "Assets/LuaFramework/AssetBundleRes/ui/" + uiFolder + "/texture/";
            path = textureFolder + spriteName;
            // png is preferred over jpg when both exist.
            if (File.Exists(path + ".png"))
            {
                return path + ".png";
            }
            else if (File.Exists(path + ".jpg"))
            {
                return path + ".jpg";
            }
            // 当前目录和当前目录texture子目录中没有则查找本地其他目录并返回
            if (Directory.Exists(textureFolder))
            {
                DirectoryInfo directory = new DirectoryInfo(textureFolder);
                // 自动搜素子级子目录
                FileInfo[] fileInfoArray = directory.GetFiles("*", SearchOption.AllDirectories);
                // Fallback: the first file anywhere below the texture folder whose name starts
                // with spriteName, in enumeration order.
                for (int i = 0, l = fileInfoArray.Length; i < l; i++)
                {
                    if (fileInfoArray[i].Name.StartsWith(spriteName))
                    {
                        path = fileInfoArray[i].FullName;
                        return path;
                    }
                }
            }
        }
        return string.Empty;
    }

    static Texture2D LoadTextureInLocal(string file_path)
    {
        #region 适配代码 临时处理
        // Returns null for an empty or missing path, and the callers treat that as not found.
        if (string.IsNullOrEmpty(file_path) || !File.Exists(file_path))
        {
            return null;
        }
        FileStream fileStream = new FileStream(file_path, FileMode.Open, FileAccess.Read);
        fileStream.Seek(0, SeekOrigin.Begin);
        byte[] bytes = new byte[fileStream.Length];
        fileStream.Read(bytes, 0, (int)fileStream.Length);
        fileStream.Close();
        fileStream.Dispose();
        fileStream = null;

        int width = 300;
        int height = 372;

        // 300x372 is only the initial size. LoadImage resizes the texture to the image's own
        // dimensions.
        Texture2D texture = new Texture2D(width, height);
        texture.LoadImage(bytes);
        return texture;

        #endregion
    }

    static Sprite LoadSpriteInLocal(string file_path)
    {
        Texture2D texture = LoadTextureInLocal(file_path);
        if (texture == null)
        {
            return null;
        }
        // The sprite covers the whole texture, with a centred pivot.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), HalfVec);
        return sprite;
    }

    //获取Sprite统一接口
    public static void LoadSpriteEx(this ResourceManager mgr, string abName, string spriteName, LuaFunction func, uint level = 1)
    {
        // Does nothing when local resources are off, and the callback then never runs.
        if (AppConst.IsUseLocalResource)
        {
            string path = GetRealPath(abName, spriteName);
            Sprite sprite = LoadSpriteInLocal(path);

            if (sprite != null)
            {
                if (func != null)
                {
                    List<UnityEngine.Object> objlist = new List<UnityEngine.Object>();
                    objlist.Add(sprite);
                    // The callback gets one argument, an Object array holding just the sprite. The
                    // LuaFunction is disposed after this single call, and on failure it is neither
                    // called nor disposed.
                    func.Call(new object[] { objlist.ToArray() });
                    func.Dispose();
                    func = null;
                }
            }
            else
            {
                Debug.Log("LoadSpriteEx sprite not exist : " + path + "  abName:" + abName + "  spriteName:" + spriteName);
            }
        }
    }

    /// <summary>
    /// 加载本地纹理统一接口
    /// </summary>
    public static void LoadTextureEx(this ResourceManager mgr, string abName, string spriteName, LuaFunction func, uint level = 1)
    {
        if (AppConst.IsUseLocalResource)
        {
            string path = GetRealPath(abName, spriteName);
            Texture2D texture = LoadTextureInLocal(path);
            if (texture != null)
            {
                if (func != null)
                {
                    List<UnityEngine.Object> objlist = new List<UnityEngine.Object>();
                    objlist.Add(texture);
                    // Same contract as LoadSpriteEx: one call with a one-element array, then the
                    // function is disposed.
                    func.Call(new object[] { objlist.ToArray() });
                    func.Dispose();
                    func = null;
                }
            }
            else
            {
                Debug.Log("LoadTextureEx sprite not exist : " + path + "  abName:" + abName + "  spriteName:" + spriteName);
            }
        }
    }

    //获取Shader路径
    public static string GetRealPathShader(string abName, string resName)
    {
        // Only these two bundle names map to shader folders. Any other name returns empty.
        string path = string.Empty;
        //specail
        if (abName == "scene_shader")
        {
            path = "Assets/LuaFramework/AssetBundleRes/scene/shader/";
        }
        else if (abName == "particle_shader")
        {
            path = "Assets/LuaFramework/AssetBundleRes/scene/effect/shader/";
        }

        if (path != string.Empty)
            return path + resName + ".shader";
        else
            return path;
    }

    public static void LoadShaderEx(this ResourceManager mgr, string abName, string[] assetNames, LuaFunction func, uint level = 1)
    {
        if (func == null)
            return;
#if UNITY_EDITOR
        if (AppConst.IsUseLocalResource)
        {
            // One call with the shaders found, in the order asked; a missing one is logged and left out.
            List<UnityEngine.Object> objlist = new List<UnityEngine.Object>();
            foreach (string name in assetNames)
            {
                string path = GetRealPathShader(abName, name);
                UnityEngine.Object shader = UnityEditor.AssetDatabase.LoadAssetAtPath(path, typeof(Shader));
                if (shader != null)
                {
                    objlist.Add(shader);
                }
                else
                {
                    Debug.Log("LoadShaderEx shader not exist : " + path + "  abName:" + abName + "  shaderName:" + name);
                }
            }
            func.Call(new object[] { objlist.ToArray() });
            func.Dispose();
        }
#endif
    }
}
