using UnityEngine;
using UnityEngine.UI;


public class ManualPanelController : MonoBehaviour
{
    [SerializeField]
    private Transform gridParent;
    // Start is called before the first frame update
    void Start()
    {
    }

    void Init()
    {
        // Uses the child named "Item" as a template; that child needs to exist under gridParent,
        // and each clone is activated.
        GameObject itemObj = gridParent.Find("Item").gameObject;
        GameObject itemR = Instantiate(itemObj);
        itemR.transform.SetParent(gridParent);
        itemR.transform.localScale = Vector3.one;
        itemR.SetActive(true);
    }
}
