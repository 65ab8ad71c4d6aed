/*
 * Checks the UI components on the stubbed engine: the stencil materials EffectMask makes and
 * releases, the vertices that EmptyRaycast and Image rebuild, the alpha and gray setters of
 * ImageExtend and RawImageExtend, how VHScrollRect splits drags between itself and a parent scroll
 * view, and which assignments SetPropertyUtilityExt reports as changes. Each test builds its own
 * GameObjects. Resources.Load gives a Material only when the output's Resources/material folder
 * holds a Gray.mat file.
 */
using LuaFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class EffectMaskTests
{
    /// <summary>
    /// The Image goes on first so that the mask has a Graphic, which Mask.graphic finds with
    /// GetComponent on the same object.
    /// </summary>
    static EffectMask NewMask()
    {
        var go = new GameObject("Mask");
        go.AddComponent<Image>();
        return go.AddComponent<EffectMask>();
    }

    [Fact]
    public void WritesStencilOneAndReleasesTheMaterialBefore()
    {
        EffectMask mask = NewMask();
        var baseMaterial = (Material)Resources.Load("material/Gray");
        Material shown = mask.GetModifiedMaterial(baseMaterial);
        // Expected are stencil 1, then the numbers that this project's enums give
        // StencilOp.Replace, CompareFunction.Always and ColorWriteMask.All.
        Assert.Equal(new[] { 1, 2, 8, 15 }, new[] { shown.GetInt("_Stencil"), shown.GetInt("_StencilOp"), shown.GetInt("_StencilComp"), shown.GetInt("_ColorMask") });

        mask.showMaskGraphic = false;
        Material hidden = mask.GetModifiedMaterial(baseMaterial);
        Assert.Equal(0, hidden.GetInt("_ColorMask"));
        // Object's == counts a destroyed material as null, so this checks that the shown material
        // was destroyed once the hidden one took its place.
        Assert.True(shown == null);
        // Asking again with the same base gives the same hidden material, and that material is
        // still alive afterwards.
        Assert.Same(hidden, mask.GetModifiedMaterial(baseMaterial));
        Assert.True(hidden != null);
    }

    [Fact]
    public void DisablingReleasesTheMaterialAndClearsThePop()
    {
        EffectMask mask = NewMask();
        var baseMaterial = (Material)Resources.Load("material/Gray");
        Material masked = mask.GetModifiedMaterial(baseMaterial);
        mask.graphic.canvasRenderer.hasPopInstruction = true;
        mask.graphic.canvasRenderer.popMaterialCount = 1;

        // Setting enabled to false sends OnDisable through the stub's SendMessage; the asserts
        // below expect that to destroy the material and reset the renderer's pop state.
        mask.enabled = false;

        Assert.True(masked == null);
        Assert.False(mask.graphic.canvasRenderer.hasPopInstruction);
        Assert.Equal(0, mask.graphic.canvasRenderer.popMaterialCount);
        // While the mask is disabled, the base material comes back as it is.
        Assert.Same(baseMaterial, mask.GetModifiedMaterial(baseMaterial));
    }

    [Fact]
    public void WithoutAGraphicTheBaseMaterialStays()
    {
        // This object has no Graphic, so the base material must come back unchanged.
        var mask = new GameObject("Mask").AddComponent<EffectMask>();
        var baseMaterial = (Material)Resources.Load("material/Gray");
        Assert.Same(baseMaterial, mask.GetModifiedMaterial(baseMaterial));
    }
}

public class GraphicTests
{
    [Fact]
    public void EmptyRaycastBuildsNoVerticesWhereAnImageBuildsFour()
    {
        var raycast = new GameObject("Raycast").AddComponent<EmptyRaycast>();
        var image = new GameObject("Image").AddComponent<Image>();
        // Rebuild runs OnPopulateMesh and stores the vertex count on the canvas renderer; Image
        // keeps the base's four corners, and EmptyRaycast is expected to add none.
        raycast.Rebuild();
        image.Rebuild();
        Assert.Equal(0, raycast.canvasRenderer.vertexCount);
        Assert.Equal(4, image.canvasRenderer.vertexCount);
    }

    [Fact]
    public void ImageExtendSetsAlphaAndGray() => CheckAlphaAndGray<ImageExtend>();

    [Fact]
    public void RawImageExtendSetsAlphaAndGray() => CheckAlphaAndGray<RawImageExtend>();

    /// <summary>
    /// MaskableGraphic has no alpha or gray, so both are set through dynamic on the concrete type.
    /// </summary>
    static void CheckAlphaAndGray<T>() where T : MaskableGraphic
    {
        T graphic = new GameObject("Image").AddComponent<T>();
        dynamic extend = graphic;
        graphic.color = new Color(0.2f, 0.4f, 0.6f, 1f);
        // An alpha of 0.5 should change only a and keep r, g and b as they were.
        extend.alpha = 0.5f;
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 0.5f), graphic.color);

        extend.gray = true;
        Assert.Equal("Gray", graphic.material.name);
        extend.gray = false;
        // Turning gray off is expected to bring back the default material itself.
        Assert.Same(graphic.defaultMaterial, graphic.material);
    }
}

public class VHScrollRectTests
{
    /// <summary>
    /// Builds a pointer event that holds only a delta, the one field the ScrollRect stub reads.
    /// </summary>
    static PointerEventData Drag(float x, float y) => new PointerEventData { delta = new Vector2(x, y) };

    static void Swipe(VHScrollRect scroll, PointerEventData begin, PointerEventData move)
    {
        scroll.OnBeginDrag(begin);
        scroll.OnDrag(move);
        scroll.OnEndDrag(move);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AlongItsAxisItScrollsAndAnyOtherDragGoesToTheParent(bool isVertical)
    {
        var scroll = new GameObject("Scroll").AddComponent<VHScrollRect>();
        scroll.parentScroll = new GameObject("Parent").AddComponent<ScrollRect>();
        scroll.isVertical = isVertical;
        PointerEventData along = isVertical ? Drag(0, 2) : Drag(2, 0);
        PointerEventData across = isVertical ? Drag(2, 0) : Drag(0, 2);

        // Traced for isVertical true: the first swipe begins along at (0, 2), so the view scrolls
        // itself by (3, 5). The second begins at (1, 1) and the third across at (2, 0), and each
        // hands its move of (0, 2) to the parent, which ends at (0, 4). So the begin event alone
        // decides who takes the whole drag, and equal x and y count as off the axis.
        Swipe(scroll, along, Drag(3, 5));
        Swipe(scroll, Drag(1, 1), along);
        Swipe(scroll, across, along);

        Assert.Equal(new Vector2(3, 5), scroll.normalizedPosition);
        Assert.Equal(isVertical ? new Vector2(0, 4) : new Vector2(4, 0), scroll.parentScroll.normalizedPosition);
    }

    [Fact]
    public void WithoutAParentAnOffAxisDragIsDropped()
    {
        var scroll = new GameObject("Scroll").AddComponent<VHScrollRect>();
        // A (1, 1) drag is off the axis, and with no parentScroll it moves nothing, not even this
        // view.
        Swipe(scroll, Drag(1, 1), Drag(1, 1));
        Assert.Equal(new Vector2(0, 0), scroll.normalizedPosition);
    }
}

public class SetPropertyUtilityExtTests
{
    [Fact]
    public void SetColorAndSetStructReportOnlyAChange()
    {
        var color = new Color(1, 0, 0, 1);
        // An equal value gives false; a different one is stored and gives true.
        Assert.False(SetPropertyUtilityExt.SetColor(ref color, new Color(1, 0, 0, 1)));
        Assert.True(SetPropertyUtilityExt.SetColor(ref color, new Color(1, 0, 0, 0.5f)));
        Assert.Equal(0.5f, color.a);

        int value = 3;
        Assert.False(SetPropertyUtilityExt.SetStruct(ref value, 3));
        Assert.True(SetPropertyUtilityExt.SetStruct(ref value, 4));
        Assert.Equal(4, value);
    }

    [Fact]
    public void SetClassCountsTwoNullsAsEqualAndNullToAValueAsAChange()
    {
        string current = null;
        // Two nulls give false, null to "a" and "a" back to null give true, and the same string
        // again gives false.
        Assert.False(SetPropertyUtilityExt.SetClass(ref current, null));
        Assert.True(SetPropertyUtilityExt.SetClass(ref current, "a"));
        Assert.False(SetPropertyUtilityExt.SetClass(ref current, "a"));
        Assert.True(SetPropertyUtilityExt.SetClass(ref current, null));
        Assert.Null(current);
    }
}
