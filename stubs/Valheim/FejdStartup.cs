// Stand-in for Valheim's FejdStartup: the main menu, with the new-world and server-password fields.
using GUIFramework;
using UnityEngine;

public sealed class FejdStartup : MonoBehaviour
{
    public static FejdStartup instance { get; private set; }

    public GuiInputField m_newWorldName;
    public GuiInputField m_newWorldSeed;
    public GuiInputField m_serverPassword;

    private void Awake()
    {
        instance = this;
    }
}
