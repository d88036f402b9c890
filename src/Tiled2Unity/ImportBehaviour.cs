using UnityEngine;

namespace Tiled2Unity
{
    // A MonoBehaviour attached to a Prefab we import. It sits there for us to examine later and is only valid only during import/initialization.
    // Reimporting (or postprocessing) a prefab needs this info.
    public class ImportBehaviour : MonoBehaviour
    {
        // The asset (Tiled2Unity xml format, a tsx file) to reimport from
        public string Tiled2UnityXmlPath = string.Empty;

        // The version of *this* dll that did the exporting
        public string ExporterTiled2UnityVersion = "tiled2unity.version.not.set";

        /// <summary>
        /// Logs an error every frame for as long as this object stays in a scene, because it should
        /// be removed once importing finishes.
        /// </summary>
        private void Update()
        {   
            // Let the user know that we stll have an ImportBehaviour object in the scene
            Debug.LogError(string.Format("ImportBehaviour based on '{0}' left in scene after importing. Check if import was successful and remove this object from scene {1}", Tiled2UnityXmlPath, this.gameObject.name));
        }
    }
}
