/*
 * Fills the player's home screen from the players record stored in SessionData. It shows a
 * greeting, the full name and, for each of three modules, the test percentage and practice text
 * loaded through RoboCourseService by the player's ID. Two buttons switch between three panels.
 * The module 2 and module 3 buttons each show a timed warning. Exit clears the session and returns
 * to MenuScene. Start creates the service before LoadModulesData queries it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerScene : MonoBehaviour
{
    [Header("UI Text Components")]
    [SerializeField] private Text greetingText;
    [SerializeField] private Text fullNameText;
    [Header("Module 1")]
    [SerializeField] private Text theoryText1;
    [SerializeField] private Text practiceText1;
    [Header("Module 2")]
    [SerializeField] private Text theoryText2;
    [SerializeField] private Text practiceText2;
    [Header("Module 3")]
    [SerializeField] private Text theoryText3;
    [SerializeField] private Text practiceText3;
    [Header("Other UI")]
    [SerializeField] private Button exitButton;
    [SerializeField] private GameObject firstObject;
    [SerializeField] private GameObject secondObject;
    [SerializeField] private GameObject thirdObject;
    [SerializeField] private Button firstButton;
    [SerializeField] private Button secondButton;

    [Header("Warning")]
    [SerializeField] private GameObject warningObject; // Объект предупреждения
    [SerializeField] private Button buttonLoginM2; // Кнопка для второго модуля
    [SerializeField] private Button buttonLoginM3; // Кнопка для третьего модуля
    [SerializeField] private float warningDisplayTime = 3f; // Время показа предупреждения
    private Coroutine warningCoroutine; // Ссылка на корутину
    
    private RoboCourseService roboCourseService;

    private void Start()
    {
        // Creating the service opens the database connection that LoadModulesData needs.
        roboCourseService = new RoboCourseService();
        SetupUserInfo();
        LoadModulesData();
        SetupButtons();
        // Only the first panel is visible at the start.
        SetInitialState();

        if (warningObject != null)
        {
            warningObject.SetActive(false);
        }

        // Добавляем обработчики для кнопок модулей
        if (buttonLoginM2 != null)
        {
            // Both module buttons share one handler, so a click on either restarts the same
            // warning timer.
            buttonLoginM2.onClick.AddListener(ShowWarning);
        }

        if (buttonLoginM3 != null)
        {
            buttonLoginM3.onClick.AddListener(ShowWarning);
        }
    }

    private void SetupUserInfo()
    {
        // The result is null when no session exists or the stored object is not a players record,
        // such as a prepod; the texts then keep their scene values.
        var playerData = SessionData.GetUserData<players>();
        if (playerData != null)
        {
            // Приветствие
            if (greetingText != null)
            {
                // The greeting uses FullName then Name and leaves out OtName, which only the
                // full-name line shows.
                string greeting = $"Здравствуйте, {playerData.FullName} {playerData.Name}";
                greetingText.text = greeting;
            }
            
            // ФИО
            if (fullNameText != null)
            {
                string fullName = $"ФИО: {playerData.FullName} {playerData.Name} {playerData.OtName}";
                fullNameText.text = fullName;
            }
        }
    }

    private void LoadModulesData()
    {
        // Получаем данные пользователя из SessionData
        var playerData = SessionData.GetUserData<players>();
        // Without a player ID no module table can be queried.
        if (playerData == null)
        {
            Debug.LogError("User data not found in SessionData!");
            return;
        }
        
        // Модуль 1
        var module1 = roboCourseService.GetModuleFirstData(playerData.ID);
        // If a module has no row for this player, its texts stay unchanged.
        if (module1 != null)
        {
            // TestProzent gets a percent sign appended, so a stored 75 shows as 75%.
            if (theoryText1 != null)
                theoryText1.text = $"Теоретическая часть: {module1.TestProzent}%";
            if (practiceText1 != null)
                practiceText1.text = $"Практическая часть: {module1.Practika}";
        }

        // Модуль 2
        var module2 = roboCourseService.GetModuleSecondData(playerData.ID);
        if (module2 != null)
        {
            if (theoryText2 != null)
                theoryText2.text = $"Теоретическая часть: {module2.TestProzent}%";
            if (practiceText2 != null)
                practiceText2.text = $"Практическая часть: {module2.Practika}";
        }

        // Модуль 3
        var module3 = roboCourseService.GetModuleThirdData(playerData.ID);
        if (module3 != null)
        {
            if (theoryText3 != null)
                theoryText3.text = $"Теоретическая часть: {module3.TestProzent}%";
            if (practiceText3 != null)
                practiceText3.text = $"Практическая часть: {module3.Practika}";
        }
    }

    /// <summary>
    /// firstButton leads to the second panel and secondButton to the third; nothing here returns to
    /// the first panel.
    /// </summary>
    private void SetupButtons()
    {
        if (exitButton != null)
        {
            exitButton.onClick.AddListener(OnExitButtonClick);
        }
        else
        {
            Debug.LogError("Exit button not assigned!");
        }

        if (firstButton != null)
        {
            firstButton.onClick.AddListener(ShowSecondObject);
        }
        
        if (secondButton != null)
        {
            secondButton.onClick.AddListener(ShowThirdObject);
        }
    }

    /// <summary>
    /// Assigned panels start with only the first one active.
    /// </summary>
    private void SetInitialState()
    {
        if (firstObject != null)
        {
            firstObject.SetActive(true);
        }
        
        if (secondObject != null)
        {
            secondObject.SetActive(false);
        }

        if (thirdObject != null)
        {
            thirdObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each Show method sets all three panels, so only the target panel among those assigned stays
    /// active.
    /// </summary>
    private void ShowSecondObject()
    {
        if (firstObject != null)
        {
            firstObject.SetActive(false);
        }
        
        if (secondObject != null)
        {
            secondObject.SetActive(true);
        }

        if(thirdObject != null)
        {
            thirdObject.SetActive(false);
        }
    }

    private void ShowThirdObject()
    {
        if (firstObject != null)
        {
            firstObject.SetActive(false);
        }
        
        if (secondObject != null)
        {
            secondObject.SetActive(false);
        }

        if(thirdObject != null)
        {
            thirdObject.SetActive(true);
        }
    }

    private void OnExitButtonClick()
    {
        // Clearing the session before loading the menu means the next login starts from empty
        // SessionData.
        SessionData.ClearSession();
        // Возвращаемся в главное меню
        SceneManager.LoadScene("MenuScene");
    }

    private void ShowWarning()
    {
        // Останавливаем предыдущую корутину, если она есть
        if (warningCoroutine != null)
        {
            // Stopping the running hide restarts the warningDisplayTime countdown from this click.
            StopCoroutine(warningCoroutine);
        }

        // Показываем предупреждение
        if (warningObject != null)
        {
            warningObject.SetActive(true);
            // The timer starts only when the warning object exists; otherwise warningCoroutine
            // stays null.
            warningCoroutine = StartCoroutine(HideWarningAfterDelay());
        }
    }

    private IEnumerator HideWarningAfterDelay()
    {
        yield return new WaitForSeconds(warningDisplayTime);
        
        if (warningObject != null)
        {
            warningObject.SetActive(false);
        }
        
        // Resetting the reference keeps ShowWarning from stopping a coroutine that has already
        // finished.
        warningCoroutine = null;
    }

    private void Update()
    {
        
    }
}
