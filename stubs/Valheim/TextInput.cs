// Stand-in for Valheim's TextInput: the text dialog, such as a sign's.
using GUIFramework;
using UnityEngine;

public sealed class TextInput : MonoBehaviour
{
    public static TextInput instance { get; private set; }

    public GuiInputField m_inputField;

    public static bool IsVisible()
    {
        return instance != null && instance.isActiveAndEnabled;
    }

    private void Awake()
    {
        instance = this;
    }
}
