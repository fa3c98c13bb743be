// Stand-in for Valheim's GUIFramework.GuiInputField: the game's text field.
using TMPro;

namespace GUIFramework
{
    public sealed class GuiInputField : TMP_InputField
    {
    }
}
