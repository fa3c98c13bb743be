// Stand-in for Unity (UnityEngine.MonoBehaviour): the base of scripts, which the player loop updates.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
    }
}
