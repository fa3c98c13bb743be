/*
 * Supplies the server list filter input while the list exists and the field is active and enabled.
 * Otherwise the list is empty.
 */
using System.Collections.Generic;
using GUIFramework;

namespace MellaLix.Infrastructure
{
    public sealed class ServerFilter : IFieldSource
    {
        public IReadOnlyList<GuiInputField> Fields
        {
            get
            {
                var list = ServerListGui.s_instance;
                return list != null && list.m_filterInputField.isActiveAndEnabled ? new[] { list.m_filterInputField } : System.Array.Empty<GuiInputField>();
            }
        }
    }
}
