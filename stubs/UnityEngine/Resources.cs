// Stand-in for Unity (UnityEngine.Resources): finds the live objects of a type.
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Object.Live.OfType<T>().ToArray();
        }
    }
}
