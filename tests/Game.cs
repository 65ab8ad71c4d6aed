using System.IO;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using Xunit;

// The tests share the scene, the singletons and the working folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The first scene, started once through Main as Unity would; Lua callbacks; asset files in the
/// working folder, which is the editor's project folder.
/// </summary>
static class Game
{
    static readonly NLua.Lua lua = new NLua.Lua();

    static Game()
    {
        var canvas = new GameObject("Canvas");
        new GameObject("UI").transform.SetParent(canvas.transform);
        new GameObject("GameManager").AddComponent<Main>().SendMessage("Start");
    }

    public static PanelMgrEx Panels => PanelMgrEx.GetInstance();

    public static ResourceManager Resources => AppFacade.Instance.GetManager<ResourceManager>("ResourceManager");

    /// <summary>
    /// A Lua function that keeps its argument in the global that Got reads.
    /// </summary>
    public static LuaFunction Callback()
    {
        lua.DoString("got = nil function keep(arg) got = arg end");
        return new LuaFunction(lua.GetFunction("keep"));
    }

    public static object Got => lua["got"];

    public static void NewWorkingFolder() => Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);

    public static void Asset(string path, byte[] bytes)
    {
        path = "Assets/LuaFramework/AssetBundleRes/" + path;
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, bytes);
    }

    public static byte[] Png(int width, int height) => new byte[] { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, (byte)width, 0, 0, 0, (byte)height };

    public static byte[] Jpg(int width, int height) => new byte[] { 0xFF, 0xD8, 0xFF, 0xC0, 0, 17, 8, 0, (byte)height, 0, (byte)width, 3 };
}
