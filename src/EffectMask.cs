/*
 * Mask variant whose GetModifiedMaterial builds a stencil material that writes reference 1 with
 * Replace and an Always compare, and writes colour only when showMaskGraphic is set. OnDisable
 * undoes this: it dirties the graphic's material, clears the renderer's pop state, releases the
 * cached stencil materials and then notifies stencil-dependent children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

//Mask组件修改
public class EffectMask : Mask
{
    [NonSerialized]
    private Material c_MaskMaterial;
    [NonSerialized]
    private Material c_UnmaskMaterial;


    protected override void OnDisable()
    {
        base.OnDisable();

        if (graphic != null)
        {
            graphic.SetMaterialDirty();
            graphic.canvasRenderer.hasPopInstruction = false;
            graphic.canvasRenderer.popMaterialCount = 0;
        }

        StencilMaterial.Remove(c_MaskMaterial);
        c_MaskMaterial = null;

        StencilMaterial.Remove(c_UnmaskMaterial);
        c_UnmaskMaterial = null;

        MaskUtilities.NotifyStencilStateChanged(this);
    }


    public override Material GetModifiedMaterial(Material baseMaterial)
    {
        if (!MaskEnabled())
        {
            return baseMaterial;
        }

        var maskMat = StencilMaterial.Add(baseMaterial, 1, StencilOp.Replace, CompareFunction.Always, (showMaskGraphic ? ColorWriteMask.All : 0));
        // The new material is added before the previous one is removed, so an entry that both
        // calls share is not destroyed and rebuilt.
        StencilMaterial.Remove(c_MaskMaterial);
        c_MaskMaterial = maskMat;
        return c_MaskMaterial;
    }
}
