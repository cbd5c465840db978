using UnityEngine;

/// <summary>
/// The game camera: follows the ball in flight at its offset, and goes back to where it started.
/// </summary>
public class CameraMoveController : MonoBehaviour
{
    [SerializeField]
    private Vector3 offset = new Vector3(0, 10, -30);
    private Transform target;
    private Vector3 startPosition;

    void Awake()
    {
        startPosition = transform.position;
    }

    public void StartMove(Transform target)
    {
        this.target = target;
    }

    public void ResetCamera()
    {
        target = null;
        transform.position = startPosition;
    }

    void LateUpdate()
    {
        if (target != null)
        {
            transform.position = target.position + offset;
        }
    }
}
