/*
 * Places and skins the single cannon model shown behind a stopped ball. Awake keeps the first
 * instance for Get. Start subscribes SetCannoTexture to the notification of the same name and runs
 * it once. ShowCannon moves the model to a given point plus offset and activates it.
 */
using UnityEngine;

/// <summary>
/// The cannon behind a stopped ball; it turns gold once the gold cannon is bought.
/// </summary>
public class CannonController : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Awake; later copies never replace it.
    /// </summary>
    private static CannonController instance;

    [SerializeField]
    private GameObject cannon;
    [SerializeField]
    private Vector3 offset = new Vector3(0, 0, -3);
    [SerializeField]
    private GameObject normalTexture;
    [SerializeField]
    private GameObject goldTexture;

    public static CannonController Get()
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

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "SetCannoTexture");
        SetCannoTexture();
    }

    public void ShowCannon(Vector3 pos)
    {
        // With the default offset (0,0,-3), a point (10,0,20) puts the cannon at (10,0,17).
        cannon.transform.position = pos + offset;
        cannon.SetActive(true);
    }

    void SetCannoTexture()
    {
        bool gold = Main.Sington().HasUnlockedGoldCannon();
        normalTexture.SetActive(!gold);
        goldTexture.SetActive(gold);
    }
}
