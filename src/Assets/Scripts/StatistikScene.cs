/*
 * Shows a table of the students linked to the prepods user in SessionData, with their results for
 * one of three modules. Start wires the buttons and loads students through RoboCourseService. Each
 * module switch rebuilds allDisplayData, reapplies the current search text and redraws. Search
 * always filters from allDisplayData, while sorts reorder only currentDisplayData, so a new search
 * or a module switch drops any sort order. RefreshDisplay keeps the first child of
 * contentTransform and recreates the rest from headPrefab through TableRow.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class StatistikScene : MonoBehaviour
{
    [SerializeField] private Transform contentTransform;
    [SerializeField] private GameObject headPrefab;

    [SerializeField] private Button module1Button;
    [SerializeField] private Button module2Button;
    [SerializeField] private Button module3Button;
    [SerializeField] private Button sortDescendingButton;
    [SerializeField] private Button sortAscendingButton;
    [SerializeField] private Button sortAlphabeticalButton;
    [SerializeField] private InputField searchInputField;
    /// <summary>
    /// Unfiltered student and module pairs for currentModule; moduleData can be null, which the
    /// display and the sorts handle.
    /// </summary>
    private List<(players student, IModuleData moduleData)> allDisplayData; // Все данные
    private RoboCourseService roboCourseService;
    private List<players> studentsList;
    private int currentModule = 1;
    /// <summary>
    /// Filtered and possibly sorted view that RefreshDisplay draws.
    /// </summary>
    private List<(players student, IModuleData moduleData)> currentDisplayData;
    [SerializeField] private Button backButton;

    void Start()
    {
        roboCourseService = new RoboCourseService();

        // Настраиваем слушатели событий через анонимные методы
        module1Button.onClick.AddListener(() => LoadModuleData(1));
        module2Button.onClick.AddListener(() => LoadModuleData(2));
        module3Button.onClick.AddListener(() => LoadModuleData(3));

        sortDescendingButton.onClick.AddListener(SortByTheoryDescending);
        sortAscendingButton.onClick.AddListener(SortByTheoryAscending);
        sortAlphabeticalButton.onClick.AddListener(SortByName);

        // Для InputField слушаем ValueChanged и сразу фильтруем
        searchInputField.onValueChanged.AddListener(FilterBySearch);

        // Обработчик кнопки "Назад"
        backButton.onClick.AddListener(ReturnToPrepodScene);
        // Runs after all listeners are wired, and ends by showing module 1.
        LoadStudentsData();
    }

    void LoadStudentsData()
    {
        prepods currentPrepod = SessionData.GetUserData<prepods>();
        // Without a prepods user the method returns before any students are loaded, so no table is
        // drawn.
        if (currentPrepod == null)
        {
            Debug.LogError("Не удалось получить данные преподавателя");
            return;
        }

        studentsList = roboCourseService.GetStudentsByPrepodId(currentPrepod.ID);
        LoadModuleData(1);
    }

    void LoadModuleData(int moduleNumber)
    {
        currentModule = moduleNumber;
        // Both lists are rebuilt on every switch, so every student's data is fetched again for the
        // chosen module.
        allDisplayData = new List<(players, IModuleData)>();
        currentDisplayData = new List<(players, IModuleData)>();

        foreach (var student in studentsList)
        {
            IModuleData moduleData = GetModuleData(student.ID, moduleNumber);
            var item = (student, moduleData);
            allDisplayData.Add(item);
            currentDisplayData.Add(item);
        }

        // Reapplies whatever is in the search box so the filter survives a module switch; this
        // call also redraws.
        FilterBySearch(searchInputField.text);
    }

    private void FilterBySearch(string searchText)
    {
        if (string.IsNullOrEmpty(searchText))
        {
            // A copy, so currentDisplayData never aliases allDisplayData.
            currentDisplayData = new List<(players, IModuleData)>(allDisplayData);
        }
        else
        {
            // Case-insensitive substring match over "FullName Name OtName" joined by spaces, so a
            // query containing a space can match across two name parts.
            searchText = searchText.ToLower();
            currentDisplayData = allDisplayData
                .Where(x => (x.student.FullName + " " + x.student.Name + " " + x.student.OtName)
                    .ToLower()
                    .Contains(searchText))
                .ToList();
        }

        RefreshDisplay();
    }

    void RefreshDisplay()
    {
        // Starts at 1 to keep child 0, which is treated as the header.
        for (int i = 1; i < contentTransform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so the old rows still exist while the
            // new ones are added.
            Destroy(contentTransform.GetChild(i).gameObject);
        }

        for (int i = 0; i < currentDisplayData.Count; i++)
        {
            var (student, moduleData) = currentDisplayData[i];

            GameObject rowObject = Instantiate(headPrefab, contentTransform);
            var rowScript = rowObject.GetComponent<TableRow>();

            if (rowScript != null)
            {
                string fullName = (student.FullName + " " + student.Name + " " + student.OtName).Trim();
                // A missing module record shows as "н/д" in both result columns.
                string theoryPercent = moduleData != null ?
                    moduleData.TestProzent.ToString() + "%" : "н/д";
                string practice = moduleData?.Practika ?? "н/д";
                // Row numbers follow the current order, so they change after sorting or filtering.
                rowScript.Initialize(i + 1, fullName, theoryPercent, practice);
            }
        }
    }

    void SortByTheoryDescending()
    {
        // A null record sorts as -1, below any real percentage: last here, first in ascending
        // order.
        currentDisplayData = currentDisplayData
            .OrderByDescending(x => x.moduleData?.TestProzent ?? -1)
            .ToList();
        RefreshDisplay();
    }

    void SortByTheoryAscending()
    {
        currentDisplayData = currentDisplayData
            .OrderBy(x => x.moduleData?.TestProzent ?? -1)
            .ToList();
        RefreshDisplay();
    }

    void SortByName()
    {
        // Sorts by the same trimmed name string that RefreshDisplay shows.
        currentDisplayData = currentDisplayData
            .OrderBy(x => (x.student.FullName + " " + x.student.Name + " " + x.student.OtName).Trim())
            .ToList();
        RefreshDisplay();
    }

    /// <summary>
    /// Maps module numbers 1 to 3 to the service methods; any other number yields null and
    /// therefore "н/д" rows.
    /// </summary>
    IModuleData GetModuleData(int studentId, int moduleNumber)
    {
        switch (moduleNumber)
        {
            case 1:
                return roboCourseService.GetModuleFirstData(studentId);
            case 2:
                return roboCourseService.GetModuleSecondData(studentId);
            case 3:
                return roboCourseService.GetModuleThirdData(studentId);
            default:
                return null;
        }
    }

    void ReturnToPrepodScene()
    {
        // Loaded by name, so the scene must be in the build list under exactly this name.
        SceneManager.LoadScene("PrepodScene");
    }

    void Update()
    {
    }
}
