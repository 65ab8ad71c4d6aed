/*
 * Image subclass with two settable extras. alpha replaces only the alpha channel of color, keeping
 * r, g and b. gray swaps the material for the Resources asset at material/Gray, and clearing it
 * sets material to null, which leaves the Image on its default material.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace LuaFramework
{
    //替换Image的材质
    public class ImageExtend : Image
    {
        private bool _gray;
        private float _alpha = 1f;

        public float alpha
        {
            get
            {
                return _alpha;
            }

            set
            {
                SetAlpha(value);
            }
        }

        private void SetAlpha(float value)
        {
            _alpha = value;
            color = new UnityEngine.Color(color.r, color.g, color.b, _alpha);
        }


        public bool gray
        {
            get
            {
                return _gray;
            }

            set
            {
                SetGray(value);
            }
        }

        private void SetGray(bool value)
        {
            _gray = value;
            if (_gray)
            {
                // The asset is loaded again on every set to true; if it is missing or is not a
                // Material, the cast yields null.
                material = Resources.Load("material/Gray") as Material;
            }
            else
            {
                material = null;
            }
        }
    };
}
