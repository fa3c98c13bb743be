/*
 * Supplies the text input dialog's field while the dialog instance exists and is visible, and an
 * empty list otherwise.
 */
using System.Collections.Generic;
using GUIFramework;

namespace MellaLix.Infrastructure
{
    public sealed class TextDialog : IFieldSource
    {
        public IReadOnlyList<GuiInputField> Fields
        {
            get
            {
                var input = TextInput.instance;
                return input != null && TextInput.IsVisible() ? new[] { input.m_inputField } : System.Array.Empty<GuiInputField>();
            }
        }
    }
}
