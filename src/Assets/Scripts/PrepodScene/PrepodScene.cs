/*
 * Shows the teacher's home screen. A greeting is built from the prepods record in SessionData. A
 * logout button clears the session and returns to MenuScene, and a statistics button opens
 * StatistikaScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class PrepodScene : MonoBehaviour
{
    [SerializeField] private Text greetingText;
    [SerializeField] private Button logoutButton;
    [SerializeField] private Button statistikaButton;
    
    private void Start()
    {
        // Выводим приветствие
        ShowGreeting();
        
        // Назначаем обработчик для кнопки выхода
        if (logoutButton != null)
        {
            logoutButton.onClick.AddListener(OnLogoutClick);
        }
        else
        {
            Debug.LogError("Кнопка выхода не привязана в инспекторе!");
        }

        if (statistikaButton != null)
        {
            statistikaButton.onClick.AddListener(OnStatistikaClick);
        }
        else
        {
            Debug.LogError("Кнопка статистики не привязана в инспекторе!");
        }
    }

    private void ShowGreeting()
    {
        // Получаем данные преподавателя из SessionData
        prepods prepod = SessionData.GetUserData<prepods>();
        
        // greetingText is written in both branches, so it must be assigned in the inspector.
        if (prepod != null)
        {
            // The greeting uses Name and OtName, not FullName.
            string greeting = $"Здравствуйте, {prepod.Name} {prepod.OtName}!";
            greetingText.text = greeting;
        }
        else
        {
            Debug.LogError("Не удалось получить данные преподавателя");
            greetingText.text = "Здравствуйте!";
        }
    }

    private void OnLogoutClick()
    {
        // Очищаем данные сессии
        SessionData.ClearSession();
        
        // Возвращаемся в главное меню
        SceneManager.LoadScene("MenuScene");
    }

    /// <summary>
    /// The session is not cleared here, so the static SessionData still holds the prepods record
    /// after the scene loads.
    /// </summary>
    private void OnStatistikaClick()
    {
        // Переходим в сцену статистики
        SceneManager.LoadScene("StatistikaScene");
    }

    private void Update()
    {
    }
}
