/*
 * Moves a Rigidbody object from the Horizontal and Vertical input axes, turning it toward the
 * direction of motion. It jumps on Space when a downward ray finds ground. Jump input is read in
 * Update, where key-down events are caught, and movement runs in FixedUpdate with the physics
 * step.
 */
using UnityEngine;

public class MoveController : MonoBehaviour
{
    [Header("Movement Settings")]
    [SerializeField] private float moveSpeed = 5f;
    [SerializeField] private float rotateSpeed = 100f;
    [SerializeField] private float jumpForce = 5f;
    
    private Rigidbody rb;
    private bool isGrounded;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        if (rb == null)
        {
            Debug.LogError("Rigidbody компонент не найден на объекте!");
        }
    }

    /// <summary>
    /// The 1.1 ray starts at the pivot, so the object counts as grounded only if a collider lies
    /// within 1.1 units below that point.
    /// </summary>
    private void Update()
    {
        // Проверка на землю
        isGrounded = Physics.Raycast(transform.position, Vector3.down, 1.1f);

        // Прыжок
        if (Input.GetKeyDown(KeyCode.Space) && isGrounded)
        {
            rb.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
        }
    }

    private void FixedUpdate()
    {
        float moveHorizontal = Input.GetAxis("Horizontal");
        float moveVertical = Input.GetAxis("Vertical");

        // Input is not normalized, so a full diagonal moves about 1.41 times moveSpeed.
        Vector3 movement = new Vector3(moveHorizontal, 0f, moveVertical);

        if (movement != Vector3.zero)
        {
            // Поворот
            Quaternion targetRotation = Quaternion.LookRotation(movement, Vector3.up);
            // Time.deltaTime inside FixedUpdate returns the fixed step; at rotateSpeed 100 and a
            // 0.02 s step, each call turns at most 2 degrees.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, rotateSpeed * Time.deltaTime);

            // Движение
            rb.MovePosition(rb.position + movement * moveSpeed * Time.fixedDeltaTime);
        }
    }
}
