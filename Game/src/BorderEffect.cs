using UnityEngine;

/// <summary>
/// The flash where the ball hits a side wall, turned along the ball's course.
/// </summary>
public class BorderEffect : MonoBehaviour
{
    private static BorderEffect instance;

    [SerializeField]
    private GameObject effect;

    public static BorderEffect Get()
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

    public void ShowBorderEffect(Vector3 pos, Rigidbody body)
    {
        effect.transform.position = pos;
        effect.transform.localEulerAngles = new Vector3(0, body.velocity.x < 0 ? 180 : 0, 0);
        effect.SetActive(true);
    }
}
