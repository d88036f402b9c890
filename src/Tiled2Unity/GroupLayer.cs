/*
 * Empty Layer subclass; only the inherited Offset field is available.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class GroupLayer : Layer
    {
    }
}
