namespace LuaFramework
{
    using LuaInterface;
    using System;
    using UnityEngine;

    /// <summary>
    /// Forwards view and item creation, layer lookup and parent setup to the shared PanelManager.
    /// </summary>
    public class PanelMgrEx
    {
        private PanelManager originPanel;
        private static PanelMgrEx _instance;

        private PanelMgrEx()
        {
            // The manager is looked up once, on first GetInstance, so it must already be
            // registered with AppFacade by then; a manager registered later is never picked up.
            this.originPanel = AppFacade.Instance.GetManager<PanelManager>("PanelManager");
        }

        /// <summary>
        /// Created lazily on the first call; every caller then shares this one instance and its
        /// manager.
        /// </summary>
        public static PanelMgrEx GetInstance()
        {
            if (_instance == null)
            {
                _instance = new PanelMgrEx();
            }
            return _instance;
        }

        public void ClearItem(GameObject gameObject)
        {
            if (gameObject != null)
            {
                this.DestroyGameObject(gameObject);
            }
        }

        public void CloseView(GameObject gameObject)
        {
            this.DestroyGameObject(gameObject);
        }

        public UnityEngine.Object LoadPrefabInLocalByFile(string file_path)
        {
            UnityEngine.Object prefab = null;
#if UNITY_EDITOR
            prefab = UnityEditor.AssetDatabase.LoadAssetAtPath(file_path, typeof(GameObject));
#endif
            return prefab;
        }

        public UnityEngine.Object LoadPrefabInLocal(string base_file, string layout_file)
        {
            string path = "Assets/LuaFramework/AssetBundleRes/ui/" + base_file.ToLower() + "/prefab/" + layout_file + ".prefab";
            return LoadPrefabInLocalByFile(path);
        }

        public void CreateView(string base_file, string layout_file, string layerName, LuaFunction func = null)
        {
            originPanel.CreateView(base_file, layout_file, layerName, func);
        }

        public void DestroyGameObject(GameObject gameObject)
        {
            if (gameObject != null)
            {
                // Unity destroys the object at the end of the current frame, so it stays usable
                // until then.
                UnityEngine.Object.Destroy(gameObject);
            }
        }

        public Transform GetParent(string layerName)
        {
            return this.originPanel.GetParent(layerName);
        }

        public void InitParent()
        {
            this.originPanel.InitParent();
        }

        public void LoadItem(string base_file, string layout_file, LuaFunction func = null)
        {
            this.originPanel.LoadItem(base_file, layout_file, func);
        }
    }
}
