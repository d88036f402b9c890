/*
 * MonoBehaviour with only an empty public constructor, no fields or methods.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace Tiled2Unity
{
    public class SortingLayerExposed : MonoBehaviour
    {
        public SortingLayerExposed()
        {
        }
    }
}
