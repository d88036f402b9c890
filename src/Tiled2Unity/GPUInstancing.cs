using UnityEngine;

namespace Tiled2Unity
{
    // GPU Instancing lets the GPU pipeline our object and is less stressfull for the CPU
    // A consequence of being GPU bound is that we lose the abililty to drive some parameters from the CPU (e.g. transform).
    // A consequence of that is that Color tinting no longer works (which we rely on for Opacity in the editor).
    // The job of this script is to restore Opacity by driving Opacity from a GPU Per Instance parameter 
    [ExecuteInEditMode]
    public class GPUInstancing : MonoBehaviour
    {
        [Range(0, 1.0f)]
        public float Opacity = 1.0f;

        /// <summary>
        /// Applied on wake and again on every inspector change through OnValidate.
        /// </summary>
        private void Awake()
        {
            SetPropertyBlock();
        }

        private void OnValidate()
        {
            SetPropertyBlock();
        }

        private void SetPropertyBlock()
        {
            MeshRenderer meshRenderer = this.gameObject.GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                // A new block replaces any properties previously set on this renderer. Without a
                // MeshRenderer, nothing happens.
                MaterialPropertyBlock block = new MaterialPropertyBlock();
                // White leaves the texture colour as it is, so only alpha carries Opacity.
                block.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, this.Opacity));

                meshRenderer.SetPropertyBlock(block);
            }
        }
    }
}
