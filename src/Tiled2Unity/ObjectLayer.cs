/*
 * Layer component that adds a Color to the inherited Offset.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class ObjectLayer : Layer
    {
        public Color Color;
    }
}
