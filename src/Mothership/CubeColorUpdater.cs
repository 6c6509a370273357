/*
 * Swaps the materials on a cube's renderers to show its validity and palette colour. Awake caches,
 * per renderer, three arrays: the original shared materials, recolourable copies, and red
 * untextured copies. Three validity flags are set through write-only properties. Each setter calls
 * setMaterial, which shows the red set while any flag is invalid. SetColor tints the copies.
 * Reset, also run from OnEnable, restores the originals and clears every flag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Mothership
{
    public class CubeColorUpdater : MonoBehaviour
    {
        /// <summary>
        /// These are the original shared materials, which only Reset puts back.
        /// </summary>
        private Dictionary<Renderer, Material[]> materialsNormal = new Dictionary<Renderer, Material[]>();

        /// <summary>
        /// These are per-instance copies of materials with _Color, and they are what SetColor
        /// tints. Other materials stay shared and are never recoloured.
        /// </summary>
        private Dictionary<Renderer, Material[]> materialsInvalid = new Dictionary<Renderer, Material[]>();

        /// <summary>
        /// This is the invalid look: red _Color and _ReflectColor with no main texture.
        /// </summary>
        private Dictionary<Renderer, Material[]> materialsInvalidHighlighted = new Dictionary<Renderer, Material[]>();

        private Renderer[] meshes;

        private bool isIncompatible = false;

        private bool isWrongTypeWhileAccessingCubes = false;

        private bool isCubeValid = true;

        private bool shouldHighlight = false;

        private void Awake()
        {
            meshes = GetComponentsInChildren<Renderer>();

            // The lists are reused for each renderer and cleared after each ToArray, so every
            // renderer gets its own arrays.
            List<Material> highlightedMatList = new List<Material>();
            List<Material> standardMatList = new List<Material>();

            foreach (Renderer mesh in meshes)
            {
                Material[] normalMats = mesh.sharedMaterials;
                materialsNormal[mesh] = normalMats;

                foreach (Material mat in mesh.sharedMaterials)
                {
                    if (mat.HasProperty("_Color"))
                    {
                        Material highlightMat = Instantiate(mat);
                        highlightMat.SetColor("_Color", Color.red);

                        if (highlightMat.HasProperty("_ReflectColor"))
                        {
                            highlightMat.SetColor("_ReflectColor", Color.red);
                        }

                        // Clearing the texture leaves flat red rather than a tinted texture.
                        highlightMat.SetTexture("_MainTex", null);
                        highlightedMatList.Add(highlightMat);

                        Material standardMat = Instantiate(mat);
                        standardMatList.Add(standardMat);
                    }
                    else
                    {
                        // Materials without _Color sit at the same index in both sets, so the
                        // array lengths line up with the originals.
                        highlightedMatList.Add(mat);
                        standardMatList.Add(mat);
                    }
                }

                materialsInvalidHighlighted[mesh] = highlightedMatList.ToArray();
                highlightedMatList.Clear();

                materialsInvalid[mesh] = standardMatList.ToArray();
                standardMatList.Clear();
            }
        }

        /// <summary>
        /// The cube is invalid if any of the three conditions holds.
        /// </summary>
        private bool isInvalidMaterial()
        {
            return isIncompatible || isWrongTypeWhileAccessingCubes || !isCubeValid;
        }

        private void setMaterial()
        {
            // The swap only happens on a change. For example, isValid = false flips to red. Then
            // isWrongWeaponType = true keeps it red without reassigning. Then isValid = true still
            // stays red, because the weapon flag is set.
            if (shouldHighlight != isInvalidMaterial())
            {
                shouldHighlight = !shouldHighlight;
                foreach (Renderer mesh in meshes)
                {
                    // Leaving the invalid state shows the tinted copies, not the originals.
                    mesh.materials = shouldHighlight ? materialsInvalidHighlighted[mesh] : materialsInvalid[mesh];
                }
            }
        }

        public void Reset()
        {
            isCubeValid = true;
            isIncompatible = false;
            isWrongTypeWhileAccessingCubes = false;
            shouldHighlight = false;

            // Renderers are re-enabled here as well as reset to their original materials.
            foreach (Renderer mesh in meshes)
            {
                mesh.enabled = true;

                for (int j = 0; j < mesh.sharedMaterials.Length; j++)
                {
                    // keep normal
                    mesh.materials = materialsNormal[mesh];
                }
            }
        }

        public bool isIncompatibleWithMegabot
        {
            set
            {
                isIncompatible = value;
                setMaterial();
            }
        }

        public bool isWrongWeaponType
        {
            set
            {
                isWrongTypeWhileAccessingCubes = value;
                setMaterial();
            }
        }

        public bool isValid
        {
            set
            {
                isCubeValid = value;
                setMaterial();
            }
        }

        public void SetColor(PaletteColor paletteColor)
        {
            int i;
            Material[] mats;

            foreach (Renderer mesh in meshes)
            {
                mats = this.materialsInvalid[mesh];

                for (i = 0; i < mats.Length; i++)
                {
                    if (mats[i].HasProperty("_Color"))
                    {
                        // Diffuse goes to _Color and specular goes to _ReflectColor.
                        mats[i].SetColor("_Color", paletteColor.diffuse);

                        if (mats[i].HasProperty("_ReflectColor"))
                        {
                            mats[i].SetColor("_ReflectColor", paletteColor.specular);
                        }
                    }
                }

                // While highlighted, the new tint is stored but stays hidden until the cube turns
                // valid.
                mesh.materials = this.shouldHighlight ? this.materialsInvalidHighlighted[mesh] : mats;
            }
        }

        private void OnEnable()
        {
            // Awake runs first, so the meshes are already cached.
            Reset();
        }
    }
}
