// Stand-in for tolua's LuaFunction: hands each call on to an NLua function, so callbacks run real Lua.
using System;

namespace LuaInterface
{
    public class LuaFunction : IDisposable
    {
        private NLua.LuaFunction function;

        public LuaFunction(NLua.LuaFunction function)
        {
            this.function = function;
        }

        public object[] Call(params object[] args) => function.Call(args);

        public void Dispose()
        {
            function?.Dispose();
            function = null;
        }
    }
}
