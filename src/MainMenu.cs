/*
 * Exposes the world name and seed input fields of the startup screen while the name field is
 * active and enabled. Otherwise it returns an empty list.
 */
using System.Collections.Generic;
using GUIFramework;

namespace MellaLix.Infrastructure
{
    public sealed class MainMenu : IFieldSource
    {
        public IReadOnlyList<GuiInputField> Fields
        {
            get
            {
                var startup = FejdStartup.instance;
                return startup != null && startup.m_newWorldName.isActiveAndEnabled ? new[] { startup.m_newWorldName, startup.m_newWorldSeed } : System.Array.Empty<GuiInputField>();
            }
        }
    }
}
