using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// The resource manager component; its loaders are the ResourceManagerEx extension methods.
    /// </summary>
    public class ResourceManager : MonoBehaviour
    {
    }
}
