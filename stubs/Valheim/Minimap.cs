// Stand-in for Valheim's Minimap: the large map, with the pin name field.
using GUIFramework;
using UnityEngine;

public sealed class Minimap : MonoBehaviour
{
    public static Minimap instance { get; private set; }

    public GuiInputField m_nameInput;

    private void Awake()
    {
        instance = this;
    }
}
