/*
 * Supplies the list of game text fields to work with.
 */
using System.Collections.Generic;
using GUIFramework;

namespace MellaLix.Infrastructure
{
    public interface IFieldSource
    {
        IReadOnlyList<GuiInputField> Fields { get; }
    }
}
