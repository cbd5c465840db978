/*
 * Counts starts in PlayerPrefs. On start, it opens the spin panel only when the stored count is 1,
 * then increments the count. The count goes 0, 1, 2 and beyond, so the panel opens on the second
 * start alone.
 */
using UnityEngine;

public class CheckFirstLogin : MonoBehaviour {

    string firstLoginGameKey = "firstLoginGameKey";

    public bool FirstLogin
    {
        get
        {
            return PlayerPrefs.GetInt(firstLoginGameKey, 0)== 0;
        }
        // The setter ignores value and always stores 1, so assigning either true or false makes
        // FirstLogin read false afterwards.
        set
        {
            PlayerPrefs.SetInt(firstLoginGameKey, 1);
        }
    }


    string secondLoginGameKey = "secondLoginGameKey";

    public int SecondLogin
    {
        get
        {
            return PlayerPrefs.GetInt(secondLoginGameKey, 0);
        }
        set
        {
            PlayerPrefs.SetInt(secondLoginGameKey, value);
        }
    }

    [SerializeField]
    private GameObject spinPanel;

    void Start () {
        // Activating and then deactivating the panel runs its activation once and leaves it
        // hidden.
        spinPanel.SetActive(true);
        spinPanel.SetActive(false);
        if (SecondLogin == 1)
        {
            UIController.Get().OpenSpinPanel();
            SecondLogin++;
        }
        else
        {
            SecondLogin++;
        }

    }
}
