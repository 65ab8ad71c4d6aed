// Stand-in for Unity's UI (UnityEngine.UI and UnityEngine.EventSystems): graphics, masks, scroll
// views and the stencil material pool. Unity is the host and is not rebuilt: this carries the
// members that the project calls and the engine entry points that call the project's overrides.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class PointerEventData
    {
        public Vector2 delta { get; set; }
    }
}

namespace UnityEngine.UI
{
    public interface IMaskable
    {
        void RecalculateMasking();
    }

    public class CanvasRenderer
    {
        public bool hasPopInstruction { get; set; }

        public int popMaterialCount { get; set; }

        /// <summary>
        /// The vertices of the mesh that the last rebuild handed over.
        /// </summary>
        public int vertexCount { get; set; }
    }

    public class VertexHelper
    {
        private readonly List<Vector2> positions = new List<Vector2>();

        public int currentVertCount => positions.Count;

        public void Clear() => positions.Clear();

        public void AddVert(Vector2 position) => positions.Add(position);
    }

    public abstract class Graphic : UIBehaviour
    {
        private static readonly Material s_DefaultUI = new Material { name = "Default UI Material" };
        private Material m_Material;

        public Color color { get; set; } = new Color(1, 1, 1, 1);

        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();

        public virtual Material defaultMaterial => s_DefaultUI;

        /// <summary>
        /// Its own material, else defaultMaterial.
        /// </summary>
        public virtual Material material
        {
            get => m_Material != null ? m_Material : defaultMaterial;
            set
            {
                m_Material = value;
                SetMaterialDirty();
            }
        }

        protected bool useLegacyMeshGeneration { get; set; } = true;

        /// <summary>
        /// Unity redraws with the new material on the next rebuild; nothing here draws.
        /// </summary>
        public virtual void SetMaterialDirty()
        {
        }

        /// <summary>
        /// The canvas' rebuild: fills the mesh through OnPopulateMesh and hands it to the renderer.
        /// </summary>
        public void Rebuild()
        {
            var vh = new VertexHelper();
            OnPopulateMesh(vh);
            canvasRenderer.vertexCount = vh.currentVertCount;
        }

        /// <summary>
        /// The rect's four corners.
        /// </summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            vh.AddVert(new Vector2(0, 0));
            vh.AddVert(new Vector2(0, 1));
            vh.AddVert(new Vector2(1, 1));
            vh.AddVert(new Vector2(1, 0));
        }
    }

    public class MaskableGraphic : Graphic, IMaskable
    {
        public virtual void RecalculateMasking() => SetMaterialDirty();
    }

    public class Image : MaskableGraphic
    {
    }

    public class RawImage : MaskableGraphic
    {
    }

    public class Mask : UIBehaviour
    {
        public Graphic graphic => GetComponent<Graphic>();

        public bool showMaskGraphic { get; set; } = true;

        public virtual bool MaskEnabled() => IsActive() && graphic != null;

        public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;
    }

    public class ScrollRect : UIBehaviour
    {
        private bool dragging;

        public Vector2 normalizedPosition { get; set; }

        public virtual void OnBeginDrag(PointerEventData eventData) => dragging = true;

        /// <summary>
        /// While a drag that this view began is on, moves normalizedPosition by the event's delta.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (dragging)
            {
                normalizedPosition = new Vector2(normalizedPosition.x + eventData.delta.x, normalizedPosition.y + eventData.delta.y);
            }
        }

        public virtual void OnEndDrag(PointerEventData eventData) => dragging = false;
    }

    /// <summary>
    /// Shares one stencil copy of a base material per set of stencil values, counted per use.
    /// </summary>
    public static class StencilMaterial
    {
        private class Entry
        {
            public object key;
            public Material customMat;
            public int count;
        }

        private static readonly List<Entry> entries = new List<Entry>();

        public static Material Add(Material baseMat, int stencilID, StencilOp operation, CompareFunction compareFunction, ColorWriteMask colorWriteMask)
        {
            if (baseMat == null)
            {
                return null;
            }
            object key = (baseMat, stencilID, operation, compareFunction, colorWriteMask);
            Entry entry = entries.Find(e => e.key.Equals(key));
            if (entry == null)
            {
                var customMat = new Material(baseMat) { name = "Stencil Id:" + stencilID + " " + baseMat.name };
                customMat.SetInt("_Stencil", stencilID);
                customMat.SetInt("_StencilOp", (int)operation);
                customMat.SetInt("_StencilComp", (int)compareFunction);
                customMat.SetInt("_ColorMask", (int)colorWriteMask);
                entry = new Entry { key = key, customMat = customMat };
                entries.Add(entry);
            }
            entry.count++;
            return entry.customMat;
        }

        /// <summary>
        /// One use less; the copy is destroyed at none. Null is ignored.
        /// </summary>
        public static void Remove(Material customMat)
        {
            Entry entry = entries.Find(e => ReferenceEquals(e.customMat, customMat));
            if (entry != null && --entry.count == 0)
            {
                entries.Remove(entry);
                Object.Destroy(customMat);
            }
        }
    }

    public static class MaskUtilities
    {
        /// <summary>
        /// Has the maskable graphics below the mask, not those beside it, recalculate their masking.
        /// </summary>
        public static void NotifyStencilStateChanged(Component mask)
        {
            foreach (IMaskable maskable in mask.GetComponentsInChildren<IMaskable>())
            {
                if (((Component)maskable).gameObject != mask.gameObject)
                {
                    maskable.RecalculateMasking();
                }
            }
        }
    }
}
