/*
 * Abstract MonoBehaviour base for the layer components, holding a Vector2 Offset.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace Tiled2Unity
{
    public abstract class Layer : MonoBehaviour
    {
        public Vector2 Offset;
    }
}
