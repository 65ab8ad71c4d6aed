using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Carried by the first scene's manager object: registers the managers, then finds the UI root.
    /// </summary>
    public class Main : MonoBehaviour
    {
        void Start()
        {
            AppFacade.Instance.AddManager("ResourceManager", gameObject.AddComponent<ResourceManager>());
            AppFacade.Instance.AddManager("PanelManager", gameObject.AddComponent<PanelManager>());
            // PanelMgrEx takes its manager on the first GetInstance, so this comes last.
            PanelMgrEx.GetInstance().InitParent();
        }
    }
}
