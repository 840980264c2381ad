/*
 * Opens a menu canvas when the object tagged Player is within interactionDistance of this object
 * and E is pressed, and closes it on Escape. While the menu is open it hides the listed scene
 * objects and disables the player's MoveController; closing reverses both. isMenuOpen guards
 * against opening or closing twice. It changes only when the canvas is assigned.
 */
using UnityEngine;

public class PlayerMenu : MonoBehaviour
{
    [Header("UI Settings")]
    [SerializeField] private Canvas menuCanvas;
    
    [Header("Interaction Settings")]
    [SerializeField] private float interactionDistance = 2f;
    
    [Header("Scene Objects")]
    [SerializeField] private GameObject[] objectsToHide;
    
    private GameObject player;
    private MoveController playerController;
    private bool isNearObject = false;
    private bool isMenuOpen = false;

    private void Start()
    {
        // Находим игрока
        player = GameObject.FindGameObjectWithTag("Player");
        // The tag lookup runs once in Start; if it fails, Update returns early every frame.
        if (player != null)
        {
            playerController = player.GetComponent<MoveController>();
        }
        else
        {
            Debug.LogError("Player not found! Make sure Capsule has 'Player' tag.");
        }

        // Инициализация меню
        if (menuCanvas != null)
        {
            // The menu starts closed with the scene objects visible.
            menuCanvas.gameObject.SetActive(false);
            ShowSceneObjects();
        }
        else
        {
            Debug.LogError("Menu Canvas not assigned!");
        }
    }

    private void Update()
    {
        if (player == null) return;

        // Measured between pivots, so at the default 2 the player's centre must be within 2 units
        // of this object's centre.
        float distance = Vector3.Distance(transform.position, player.transform.position);
        
        if (distance <= interactionDistance)
        {
            isNearObject = true;
            if (Input.GetKeyDown(KeyCode.E) && !isMenuOpen)
            {
                ShowMenu();
            }
        }
        else
        {
            isNearObject = false;
        }
        
        // Escape closes the menu at any distance.
        if (Input.GetKeyDown(KeyCode.Escape) && isMenuOpen)
        {
            HideMenu();
        }
    }

    private void ShowMenu()
    {
        if (menuCanvas != null)
        {
            menuCanvas.gameObject.SetActive(true);
            HideSceneObjects();
            isMenuOpen = true;
        }

        // Запрещаем движение игрока
        if (playerController != null)
        {
            // A disabled MoveController gets no Update or FixedUpdate calls, so walking and
            // jumping both stop.
            playerController.enabled = false;
        }
    }

    private void HideMenu()
    {
        if (menuCanvas != null)
        {
            menuCanvas.gameObject.SetActive(false);
            ShowSceneObjects();
            isMenuOpen = false;
        }

        // Разрешаем движение игрока
        if (playerController != null)
        {
            playerController.enabled = true;
        }
    }

    private void HideSceneObjects()
    {
        if (objectsToHide != null)
        {
            // Null slots in the array are skipped rather than throwing.
            foreach (GameObject obj in objectsToHide)
            {
                if (obj != null)
                {
                    obj.SetActive(false);
                }
            }
        }
    }

    private void ShowSceneObjects()
    {
        if (objectsToHide != null)
        {
            // Null slots are skipped here too.
            foreach (GameObject obj in objectsToHide)
            {
                if (obj != null)
                {
                    obj.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Draws the interaction radius in the editor while the object is selected.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, interactionDistance);
    }
}
