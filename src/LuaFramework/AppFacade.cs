using System.Collections.Generic;

namespace LuaFramework
{
    /// <summary>
    /// Holds the game's managers by name.
    /// </summary>
    public class AppFacade
    {
        private static AppFacade _instance;
        private Dictionary<string, object> managers = new Dictionary<string, object>();

        /// <summary>
        /// Made on first use.
        /// </summary>
        public static AppFacade Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AppFacade();
                }
                return _instance;
            }
        }

        public void AddManager(string typeName, object manager)
        {
            managers[typeName] = manager;
        }

        /// <summary>
        /// Null when no manager of that type is registered under typeName.
        /// </summary>
        public T GetManager<T>(string typeName) where T : class
        {
            object manager;
            managers.TryGetValue(typeName, out manager);
            return manager as T;
        }
    }
}
