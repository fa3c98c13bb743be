// Stand-in for Unity's player loop, which the host runs: one call is one frame.
namespace UnityEngine
{
    public static class PlayerLoop
    {
        public static void RunFrame(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledTime += deltaTime;
            foreach (var behaviour in Resources.FindObjectsOfTypeAll<MonoBehaviour>())
            {
                if (behaviour != null && behaviour.isActiveAndEnabled)
                {
                    behaviour.Send("Update");
                }
            }
        }
    }
}
