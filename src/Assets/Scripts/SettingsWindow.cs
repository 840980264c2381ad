/*
 * Drives a settings panel. Start hides the panel and fills the dropdown with SettingsManager's
 * deduplicated resolutions. Show opens the panel and preselects the entry matching the current
 * screen and fullscreen state. Apply reads the dropdown index back into the same array, saves
 * through SettingsManager and closes the panel. Dropdown options and the resolutions array must
 * stay in the same order for this index lookup to hold.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SettingsWindow : MonoBehaviour
{
    [SerializeField] private GameObject settingsPanel;
    [SerializeField] private Dropdown resolutionDropdown;
    [SerializeField] private Toggle fullscreenToggle;
    [SerializeField] private Button applyButton;
    [SerializeField] private Button closeButton;

    /// <summary>
    /// Filled once in InitializeUI; option i in the dropdown is resolutions[i].
    /// </summary>
    private Resolution[] resolutions;

    void Start()
    {
        // Скрываем панель при запуске
        settingsPanel.SetActive(false);

        // Инициализация UI
        InitializeUI();

        // Добавление обработчиков событий
        applyButton.onClick.AddListener(ApplySettings);
        closeButton.onClick.AddListener(() => settingsPanel.SetActive(false));
    }

    void InitializeUI()
    {
        // Получение поддерживаемых разрешений
        resolutions = SettingsManager.GetSupportedResolutions();

        // Настройка выпадающего списка
        resolutionDropdown.ClearOptions();
        resolutionDropdown.AddOptions(resolutions
            .Select(r => $"{r.width}x{r.height}")
            .ToList());
    }

    void LoadCurrentSettings()
    {
        // Установка текущего разрешения
        int currentResolutionIndex = GetCurrentResolutionIndex();
        // Reloaded on every Show, so the controls reflect the screen as it is now, not the last
        // choice made in the panel.
        resolutionDropdown.value = currentResolutionIndex;

        // Установка текущего полноэкранного режима
        fullscreenToggle.isOn = Screen.fullScreen;
    }

    int GetCurrentResolutionIndex()
    {
        var currentResolution = Screen.currentResolution;

        for (int i = 0; i < resolutions.Length; i++)
        {
            if (resolutions[i].width == currentResolution.width &&
                resolutions[i].height == currentResolution.height)
            {
                return i;
            }
        }

        // When no listed size matches the current screen, the first entry is selected instead.
        return 0;
    }

    void ApplySettings()
    {
        // Depends on InitializeUI having run in Start; the index comes straight from the dropdown
        // into the parallel array.
        Resolution selectedResolution = resolutions[resolutionDropdown.value];
        bool isFullscreen = fullscreenToggle.isOn;

        SettingsManager.SaveSettings(selectedResolution, isFullscreen);

        // Скрываем панель после применения
        settingsPanel.SetActive(false);
    }

    // Метод для показа окна настроек
    public void Show()
    {
        // The panel is activated first and then its controls are synced to the current screen.
        settingsPanel.SetActive(true);
        LoadCurrentSettings();
    }
}
