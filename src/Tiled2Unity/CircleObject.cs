/*
 * Circle-shaped TmxObject marker; declares no members of its own.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class CircleObject : TmxObject
    {
    }
}
