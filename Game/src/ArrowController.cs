using UnityEngine;

/// <summary>
/// The aim arrow: swings between -maxAngle and maxAngle until a launch pauses it.
/// </summary>
public class ArrowController : MonoBehaviour
{
    private static ArrowController instance;

    [SerializeField]
    private float maxAngle = 30f;
    [SerializeField]
    private float rotateSpeed = 40f;
    private float angle;
    private float direction = 1;
    private bool rotating = true;

    public static ArrowController Get()
    {
        return instance;
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Update()
    {
        if (!rotating)
        {
            return;
        }
        angle += direction * rotateSpeed * Time.deltaTime;
        if (Mathf.Abs(angle) >= maxAngle)
        {
            angle = Mathf.Clamp(angle, -maxAngle, maxAngle);
            direction = -direction;
        }
        transform.localEulerAngles = new Vector3(0, 0, -angle);
    }

    /// <summary>
    /// The aim as an angle in 0..360: left of centre is just under 360.
    /// </summary>
    public float GetStartAngle()
    {
        return angle < 0 ? angle + 360 : angle;
    }

    public void PauseRotate()
    {
        rotating = false;
    }

    public void Restart()
    {
        rotating = true;
    }
}
