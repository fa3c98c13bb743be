/*
 * Supplies the map's pin name input while its object is active in the hierarchy. With no map or a
 * hidden input, the list is empty.
 */
using System.Collections.Generic;
using GUIFramework;

namespace MellaLix.Infrastructure
{
    public sealed class MapPin : IFieldSource
    {
        public IReadOnlyList<GuiInputField> Fields
        {
            get
            {
                var map = Minimap.instance;
                return map != null && map.m_nameInput.gameObject.activeInHierarchy ? new[] { map.m_nameInput } : System.Array.Empty<GuiInputField>();
            }
        }
    }
}
