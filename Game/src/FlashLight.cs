/*
 * Switches a light between its on and off looks by activating one group of objects and
 * deactivating the other.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlashLight : MonoBehaviour 
{
	public List<GameObject> onStateFlags = new List<GameObject>();
	public List<GameObject> offStateFlags = new List<GameObject>();
	
	public void SetLightState (bool flag)
	{
		UnlockTypePanel.ToggleOjectActive (onStateFlags , flag);
		UnlockTypePanel.ToggleOjectActive (offStateFlags , !flag);
	}
}
