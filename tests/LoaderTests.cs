/*
 * Drives the loaders through the shared scene that Game starts: views and items made from prefab
 * files, and sprites, textures and shaders read from files written into a working folder. Each
 * callback is a Lua function that keeps its argument, and Game.Got reads that argument back, so a
 * null Got means the loader never called back. xUnit builds a new test class instance for each
 * test, so each constructor gives its test a fresh, empty folder.
 */
using System.Linq;
using LuaFramework;
using UnityEngine;
using Xunit;

public class ViewTests
{
    public ViewTests()
    {
        Game.NewWorkingFolder();
        // An empty file is enough, because the stub asset database only checks that the file
        // exists and names the object after it.
        Game.Asset("ui/login/prefab/LoginView.prefab", new byte[0]);
    }

    [Fact]
    public void CreateViewHandsLuaACopyUnderTheLayerAndCloseViewDestroysIt()
    {
        Game.Panels.CreateView("Login", "LoginView", "UI", Game.Callback());
        var view = (GameObject)Game.Got;
        Transform layer = Game.Panels.GetParent("UI");
        // The stub's Instantiate names the copy after the prefab plus "(Clone)" and parents it to
        // the layer.
        Assert.Equal("LoginView(Clone)", view.name);
        Assert.Same(layer, view.transform.parent);

        Game.Panels.CloseView(view);
        Assert.True(view == null);
        // The stub's Destroy takes the view out of its parent at once, so the layer is empty again
        // straight away.
        Assert.Equal(0, layer.childCount);
    }

    [Fact]
    public void LoadItemHandsLuaAnUnparentedCopy()
    {
        Game.Panels.LoadItem("Login", "LoginView", Game.Callback());
        var item = (GameObject)Game.Got;
        Assert.Equal("LoginView(Clone)", item.name);
        Assert.Null(item.transform.parent);

        // A null item is expected to be ignored before the real one is destroyed.
        Game.Panels.ClearItem(null);
        Game.Panels.ClearItem(item);
        Assert.True(item == null);
    }

    [Fact]
    public void AMissingPrefabCallsNothingBack()
    {
        Game.Panels.CreateView("Login", "Missing", "UI", Game.Callback());
        // Callback set got back to nil, so Got stays null unless the loader calls back.
        Assert.Null(Game.Got);
    }
}

public class ResourceTests
{
    public ResourceTests()
    {
        Game.NewWorkingFolder();
    }

    /// <summary>
    /// The loaders hand Lua an array of objects, which comes back here as Object[].
    /// </summary>
    static Object[] Loaded => (Object[])Game.Got;

    [Fact]
    public void LoadSpriteExAndLoadTextureExHandLuaTheWholeImage()
    {
        Game.Asset("ui/login/texture/bg.png", Game.Png(4, 2));
        Game.Resources.LoadSpriteEx("login_asset", "bg", Game.Callback());
        var sprite = (Sprite)Assert.Single(Loaded);
        // The sprite starts at the origin and covers the whole 4 by 2 image that the PNG header
        // gives.
        Assert.Equal(new Rect(0, 0, 4, 2), sprite.rect);

        Game.Resources.LoadTextureEx("login_asset", "bg", Game.Callback());
        Assert.Equal(2, ((Texture2D)Assert.Single(Loaded)).height);
    }

    [Theory]
    [InlineData("icon_skill_asset", "a", 1)]
    [InlineData("icon_skill_asset", "g", 9)]
    [InlineData("icon_skill_asset", "b", 3)]
    [InlineData("icon_skill_asset", "h", 11)]
    [InlineData("icon_goodsIcon_1", "c", 4)]
    [InlineData("alphaCommon_asset", "d", 5)]
    [InlineData("login_asset", "e", 6)]
    [InlineData("login_asset", "f", 8)]
    public void GetRealPathTakesTheFirstRuleThatHolds(string abName, string spriteName, int width)
    {
        // Each case has a rival file that also fits, and the width tells which file was loaded:
        // iconjpg/a.jpg beats icon/skill/a.png, icon/skill beats icon/common/skill, b is found
        // deeper under icon/common/skill, h falls back to ui/icon_skill/texture, e.png beats
        // e.jpg, and f is found as f_big.png in a subfolder.
        Game.Asset("iconjpg/a.jpg", Game.Jpg(1, 1));
        Game.Asset("icon/skill/a.png", Game.Png(2, 2));
        Game.Asset("icon/skill/g.png", Game.Png(9, 9));
        Game.Asset("icon/common/skill/g.png", Game.Png(10, 10));
        Game.Asset("icon/common/skill/deep/b.png", Game.Png(3, 3));
        Game.Asset("icon/goodsIcon/c.png", Game.Png(4, 4));
        Game.Asset("ui/icon_skill/texture/h.jpg", Game.Jpg(11, 11));
        Game.Asset("ui/alphaCommon/d.png", Game.Png(5, 5));
        Game.Asset("ui/login/texture/e.png", Game.Png(6, 6));
        Game.Asset("ui/login/texture/e.jpg", Game.Jpg(7, 7));
        Game.Asset("ui/login/texture/more/f_big.png", Game.Png(8, 8));

        Game.Resources.LoadTextureEx(abName, spriteName, Game.Callback());
        Assert.Equal(width, ((Texture2D)Assert.Single(Loaded)).width);
    }

    [Fact]
    public void NothingIsCalledBackWithoutTheAssetSuffixOrWithLocalResourcesOff()
    {
        Game.Asset("ui/login/texture/bg.png", Game.Png(4, 2));
        Game.Asset("scene/shader/Water.shader", new byte[0]);
        Game.Resources.LoadSpriteEx("login", "bg", Game.Callback());
        Assert.Null(Game.Got);

        // The flag is static and shared by all tests, so finally puts it back even when a call
        // throws.
        AppConst.IsUseLocalResource = false;
        try
        {
            Game.Resources.LoadSpriteEx("login_asset", "bg", Game.Callback());
            Game.Resources.LoadShaderEx("scene_shader", new[] { "Water" }, Game.Callback());
        }
        finally
        {
            AppConst.IsUseLocalResource = true;
        }
        Assert.Null(Game.Got);
    }

    [Fact]
    public void GetRealPathShaderKnowsTheSceneAndParticleBundles()
    {
        Assert.Equal("Assets/LuaFramework/AssetBundleRes/scene/shader/Water.shader", ResourceManagerEx.GetRealPathShader("scene_shader", "Water"));
        Assert.Equal("Assets/LuaFramework/AssetBundleRes/scene/effect/shader/Glow.shader", ResourceManagerEx.GetRealPathShader("particle_shader", "Glow"));
        // Any other bundle gives an empty path.
        Assert.Equal("", ResourceManagerEx.GetRealPathShader("ui_shader", "Water"));
    }

    [Fact]
    public void LoadShaderExHandsOnTheShadersFoundInOrder()
    {
        Game.Asset("scene/shader/Water.shader", new byte[0]);
        Game.Asset("scene/shader/Sky.shader", new byte[0]);
        // The missing name is skipped, and the rest arrive in the order asked for, each a Shader
        // named after its file.
        Game.Resources.LoadShaderEx("scene_shader", new[] { "Water", "Missing", "Sky" }, Game.Callback());
        Assert.Equal(new[] { "Water", "Sky" }, Loaded.Select(shader => shader.name));
        Assert.All(Loaded, shader => Assert.IsType<Shader>(shader));
    }
}
