/*
 * Drives the login menu. On a click it checks the entered email and password first against player
 * records, then against prepod records, through RoboCourseService. It stores the match in
 * SessionData and loads the scene for that role. Empty or unmatched input shows a message panel,
 * which a coroutine hides after errorDisplayTime seconds; only one such coroutine runs at a time.
 * The menu also toggles password masking, quits the application and opens the settings window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuScene : MonoBehaviour
{
    private RoboCourseService roboCourseService;
    
    [SerializeField] private InputField emailInput;
    [SerializeField] private InputField passwordInput;
    [SerializeField] private Button loginButton;
    [SerializeField] private GameObject errorPanel;
    [SerializeField] private Text errorText;
    [SerializeField] private float errorDisplayTime = 3f; // Время показа ошибки
    private Coroutine errorCoroutine; // Ссылка на корутину
    [SerializeField] private Button showPasswordButton;
    [SerializeField] private Image showPasswordIcon;
    private bool isPasswordVisible = false;
    
    [SerializeField] private Button exitApplicationButton; // Кнопка выхода из приложения
    [SerializeField] private Button settingsButton;
    [SerializeField]
    private SettingsWindow settingsWindow;

    private void Start()
    {
        // Creating the service opens the database before any listener can fire. emailInput,
        // passwordInput, loginButton, showPasswordButton and settingsButton are used without null
        // checks here, so they must be assigned.
        roboCourseService = new RoboCourseService();
        loginButton.onClick.AddListener(OnLoginButtonClick);
        // The field starts masked so that it matches isPasswordVisible being false.
        passwordInput.contentType = InputField.ContentType.Password;
        showPasswordButton.onClick.AddListener(TogglePasswordVisibility);

        if (exitApplicationButton != null)
        {
            exitApplicationButton.onClick.AddListener(OnExitApplicationClick);
        }
        else
        {
            Debug.LogError("Кнопка выхода из приложения не привязана в инспекторе!");
        }

        if (errorPanel != null)
        {
            errorPanel.SetActive(false);
        }

        settingsButton.onClick.AddListener(OpenSettings);
        SettingsManager.LoadSettings();
    }

    private void OnLoginButtonClick()
    {
        string email = emailInput.text;
        string password = passwordInput.text;

        // Only null or empty strings are caught; whitespace-only input still goes to the database
        // lookup.
        if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
        {
            ShowError("Пожалуйста, заполните все поля");
            return;
        }

        // Пытаемся найти игрока
        players player = roboCourseService.FindPlayer(email, password);
        // Players are checked before prepods, so credentials that match both log in as a player.
        if (player != null)
        {
            SessionData.SaveSessionData(email, password, "player", player);
            SceneManager.LoadScene("PlayerScene");
            return;
        }

        // Пытаемся найти преподавателя
        prepods prepod = roboCourseService.FindPrepod(email, password);
        if (prepod != null)
        {
            SessionData.SaveSessionData(email, password, "prepod", prepod);
            SceneManager.LoadScene("PrepodScene");
            return;
        }

        // Если ничего не найдено
        ShowError("Неверный email или пароль");
    }

    /// <summary>
    /// The message is logged as well as shown on the panel.
    /// </summary>
    private void ShowError(string message)
    {
        Debug.LogWarning(message);
        
        // Останавливаем предыдущую корутину, если она есть
        if (errorCoroutine != null)
        {
            // Stopping the old coroutine keeps its pending hide from closing the panel early while
            // a new message is showing.
            StopCoroutine(errorCoroutine);
        }
        
        errorCoroutine = StartCoroutine(ShowErrorCoroutine(message));
    }

    /// <summary>
    /// Shows the panel, waits errorDisplayTime seconds (3 by default), then hides it.
    /// </summary>
    private IEnumerator ShowErrorCoroutine(string message)
    {
        errorPanel.SetActive(true);
        errorText.text = message;
        yield return new WaitForSeconds(errorDisplayTime);
        errorPanel.SetActive(false);
        // Clearing the reference tells ShowError that no hide is pending.
        errorCoroutine = null;
    }

    private void TogglePasswordVisibility()
    {
        isPasswordVisible = !isPasswordVisible;
        
        // Переключаем тип ввода пароля
        passwordInput.contentType = isPasswordVisible 
            ? InputField.ContentType.Standard 
            : InputField.ContentType.Password;

        // Обновляем отображение текста, сохраняя позицию курсора
        int currentCaretPos = passwordInput.caretPosition;
        // ForceLabelUpdate redraws the text in the new content type; the caret position is read
        // before it and restored after it.
        passwordInput.ForceLabelUpdate();
        passwordInput.caretPosition = currentCaretPos;
    }

    private void OnExitApplicationClick()
    {
        Application.Quit(); // Выход из приложения
    }

    private void OpenSettings()
    {
        settingsWindow.Show();
    }
}
