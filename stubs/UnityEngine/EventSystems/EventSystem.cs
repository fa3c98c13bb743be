// Stand-in for Unity UI (UnityEngine.EventSystems.EventSystem): the selection, and whether navigation events are sent.
namespace UnityEngine.EventSystems
{
    public sealed class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        public GameObject currentSelectedGameObject { get; private set; }

        public bool sendNavigationEvents { get; set; } = true;

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }

        private void OnEnable()
        {
            current = this;
        }
    }
}
