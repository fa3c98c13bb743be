// Stand-in for Valheim's Localize component: localizes the text under it when it is enabled.
using TMPro;
using UnityEngine;

public sealed class Localize : MonoBehaviour
{
    private void OnEnable()
    {
        var text = GetComponentInChildren<TextMeshProUGUI>(true);
        if (text != null && Localization.instance != null)
        {
            text.text = Localization.instance.Localize(text.text);
        }
    }
}
