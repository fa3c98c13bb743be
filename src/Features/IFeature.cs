/*
 * Enable hooks a feature up, Update does its per-frame work, and Disable undoes Enable.
 */
namespace MellaLix.Features
{
    public interface IFeature
    {
        void Enable();
        void Update();
        void Disable();
    }
}
