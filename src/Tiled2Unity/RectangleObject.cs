/*
 * Declares no members; it is a distinct TmxObject component type.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class RectangleObject : TmxObject
    {
    }
}
