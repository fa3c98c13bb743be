// Stand-in for TextMeshPro (TMPro.TMP_FontAsset): a named asset.
using UnityEngine;

namespace TMPro
{
    public sealed class TMP_FontAsset : Object
    {
    }
}
