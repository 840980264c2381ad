/*
 * Stores a chosen screen resolution and fullscreen flag in PlayerPrefs and applies them through
 * Screen.SetResolution. Loading falls back to the current display values when nothing has been
 * saved, so the first run keeps the screen as it is.
 */
using System.Linq;
using UnityEngine;

public static class SettingsManager
{
    private const string RESOLUTION_WIDTH_KEY = "ResolutionWidth";
    private const string RESOLUTION_HEIGHT_KEY = "ResolutionHeight";
    private const string FULLSCREEN_KEY = "Fullscreen";

    // Получение списка поддерживаемых разрешений
    public static Resolution[] GetSupportedResolutions()
    {
        // Screen.resolutions can list one size several times, for example at different refresh
        // rates; grouping by "WxH" keeps the first of each, so 1920x1080 at 60 and 144 Hz becomes
        // one entry.
        return Screen.resolutions
            .GroupBy(r => $"{r.width}x{r.height}")
            .Select(g => g.First())
            .ToArray();
    }

    // Сохранение настроек
    public static void SaveSettings(Resolution resolution, bool isFullscreen)
    {
        PlayerPrefs.SetInt(RESOLUTION_WIDTH_KEY, resolution.width);
        PlayerPrefs.SetInt(RESOLUTION_HEIGHT_KEY, resolution.height);
        PlayerPrefs.SetInt(FULLSCREEN_KEY, isFullscreen ? 1 : 0);
        PlayerPrefs.Save();

        // Values are written before they are applied, so they persist even if applying changes
        // nothing visible.
        ApplySettings(resolution, isFullscreen);
    }

    // Загрузка и применение настроек
    public static void LoadSettings()
    {
        int width = PlayerPrefs.GetInt(RESOLUTION_WIDTH_KEY,
            Screen.currentResolution.width);
        int height = PlayerPrefs.GetInt(RESOLUTION_HEIGHT_KEY,
            Screen.currentResolution.height);
        // PlayerPrefs has no bool, so the flag is stored as 1 or 0 and any stored value other than
        // 1 reads as windowed.
        bool isFullscreen = PlayerPrefs.GetInt(FULLSCREEN_KEY,
            Screen.fullScreen ? 1 : 0) == 1;

        // Only width and height are carried over; ApplySettings reads nothing else from the
        // struct.
        var resolution = new Resolution { width = width, height = height };
        ApplySettings(resolution, isFullscreen);
    }

    // Применение настроек к системе
    private static void ApplySettings(Resolution resolution, bool isFullscreen)
    {
        Screen.SetResolution(resolution.width, resolution.height, isFullscreen);
    }
}
