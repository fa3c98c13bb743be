// Stand-in for Valheim's UnifiedPopup: the popup that asks for a text.
using GUIFramework;
using UnityEngine;

public sealed class UnifiedPopup : MonoBehaviour
{
    public static UnifiedPopup instance { get; private set; }

    public GuiInputField textEntryField;

    public static bool IsVisible()
    {
        return instance != null && instance.isActiveAndEnabled;
    }

    private void Awake()
    {
        instance = this;
    }
}
