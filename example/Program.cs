// Does Unity's and tolua's part, no more: lays out the first scene, starts Main, and hands the
// loaders Lua functions as callbacks. Run from this folder, the editor's project folder.
using LuaFramework;
using LuaInterface;
using UnityEngine;

var canvas = new GameObject("Canvas");
foreach (string layer in new[] { "Main", "UI", "Top" })
{
    new GameObject(layer).transform.SetParent(canvas.transform);
}
new GameObject("GameManager").AddComponent<Main>().SendMessage("Start");

using var lua = new NLua.Lua();
lua.DoString(@"
    function onView(go) print('view ' .. go.name .. ' under ' .. go.transform.parent.name) end
    function onSprite(objs) print('sprite ' .. objs[0].texture.width .. 'x' .. objs[0].texture.height) end");
PanelMgrEx.GetInstance().CreateView("Login", "LoginView", "UI", new LuaFunction(lua.GetFunction("onView")));
AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadSpriteEx("login_asset", "bg", new LuaFunction(lua.GetFunction("onSprite")));
