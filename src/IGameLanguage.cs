/*
 * The current game language, text localization and an event on change.
 */
using System;

namespace MellaLix.Infrastructure
{
    public interface IGameLanguage
    {
        event Action Changed;
        string Current { get; }
        string Localize(string text);
    }
}
