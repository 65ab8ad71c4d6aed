using LuaInterface;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Creates views under the UI root's layers, and items, from local prefabs.
    /// </summary>
    public class PanelManager : MonoBehaviour
    {
        private Transform parent;

        /// <summary>
        /// The UI root is the scene's GameObject named "Canvas".
        /// </summary>
        public void InitParent()
        {
            parent = GameObject.Find("Canvas").transform;
        }

        public Transform GetParent(string layerName)
        {
            return parent.Find(layerName);
        }

        public void CreateView(string base_file, string layout_file, string layerName, LuaFunction func = null)
        {
            CreateObject(base_file, layout_file, GetParent(layerName), func);
        }

        public void LoadItem(string base_file, string layout_file, LuaFunction func = null)
        {
            CreateObject(base_file, layout_file, null, func);
        }

        /// <summary>
        /// Calls func once with the prefab's copy under layer, then disposes it. A missing prefab is
        /// logged, and func is neither called nor disposed.
        /// </summary>
        private void CreateObject(string base_file, string layout_file, Transform layer, LuaFunction func)
        {
            GameObject prefab = PanelMgrEx.GetInstance().LoadPrefabInLocal(base_file, layout_file) as GameObject;
            if (prefab == null)
            {
                Debug.Log("CreateObject prefab not exist : " + base_file + "  layout_file:" + layout_file);
                return;
            }
            GameObject go = Instantiate(prefab, layer);
            if (func != null)
            {
                func.Call(go);
                func.Dispose();
            }
        }
    }
}
