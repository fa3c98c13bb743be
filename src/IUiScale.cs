/*
 * Gives a scale factor for a UI element's transform.
 */
using UnityEngine;

namespace MellaLix.Infrastructure
{
    public interface IUiScale
    {
        float Of(Transform element);
    }
}
