/*
 * MaskableGraphic that clears its mesh on every rebuild, so it draws nothing but can still be hit
 * by raycasts and masked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LuaFramework
{
    /// <summary>
    /// A simple, graphic-less raycast target.
    /// </summary>

    public class EmptyRaycast : MaskableGraphic
    {
        protected EmptyRaycast()
        {
            useLegacyMeshGeneration = false;
        }

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.Clear();
        }
    }
}
