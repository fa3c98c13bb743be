/*
 * Current is the field in focus, or null; the feature sets Navigation to false while its keyboard
 * is open.
 */
using TMPro;

namespace MellaLix.Infrastructure
{
    public interface IFocusedField
    {
        TMP_InputField Current { get; }
        bool Navigation { get; set; }
    }
}
