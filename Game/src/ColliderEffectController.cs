using UnityEngine;

/// <summary>
/// The dust where the ball bounces: a copy of the effect prefab at that place, removed after a
/// while.
/// </summary>
public class ColliderEffectController : MonoBehaviour
{
    private static ColliderEffectController instance;

    [SerializeField]
    private GameObject effectPrefab;
    [SerializeField]
    private float lifeTime = 1f;

    public static ColliderEffectController Get()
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

    public void GenColliderEffect(Vector3 pos)
    {
        GameObject effect = Instantiate(effectPrefab);
        effect.transform.position = pos;
        effect.SetActive(true);
        Destroy(effect, lifeTime);
    }
}
