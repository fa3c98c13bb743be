// Stand-in for Valheim's ServerListGui: the server list, with its filter field.
using GUIFramework;
using UnityEngine;

public sealed class ServerListGui : MonoBehaviour
{
    public static ServerListGui s_instance { get; private set; }

    public GuiInputField m_filterInputField;

    private void Awake()
    {
        s_instance = this;
    }
}
