// Stand-in for Tiled2Unity's TmxObject base class: the object markers in src/Tiled2Unity derive
// from it. It has no members, since none is called.
using UnityEngine;

namespace Tiled2Unity
{
    public class TmxObject : MonoBehaviour
    {
    }
}
