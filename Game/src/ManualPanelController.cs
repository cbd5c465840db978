/*
 * Builds a grid from a template: Init finds the child named Item under gridParent, clones it,
 * reparents the clone there and shows it.
 */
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
        GameObject itemObj = gridParent.Find("Item").gameObject;
        GameObject item = Instantiate(itemObj);
        item.transform.SetParent(gridParent);
        // SetParent keeps world scale by default, so local scale is reset afterwards.
        item.transform.localScale = Vector3.one;
        item.SetActive(true);
    }
}
