/*
 * A panel that needs no setup when Init runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPanelController : ViewPanel
{
    public override void Init()
    {
        
    }
}
