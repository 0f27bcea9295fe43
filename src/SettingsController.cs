using UnityEngine;

public class SettingsController : MonoBehaviour
{
    public GameObject settingsPanel;

    // Start is called before the first frame update
    void Start()
    {
        // The panel always starts hidden, whatever its state in the scene.
        CloseSettings();
    }


    public void OpenSettings()
    {
        settingsPanel.SetActive(true);
    }

    public void CloseSettings()
    {
        settingsPanel.SetActive(false);
    }
}
