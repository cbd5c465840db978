/*
 * Animates a row of lights on a timer that runs on unscaled time, so it keeps going while
 * Time.timeScale is 0. Each time the timer runs out, ChangeState moves nowIndex one step around
 * the list and redraws the lights with the pattern chosen in lightState.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlashLightControl : MonoBehaviour 
{
	public enum LightState
	{
		Normal , Random , RuningHorseLamp
	}



	public LightState lightState;
	public Transform lightsParent;
	public List<FlashLight> lightItems = new List<FlashLight>();
	public int nowIndex;
	public int horseLampCount;
    public float stateInterval = 2;
    public float stateTimeLeft;
	[ContextMenu("GetItems")]
	public void GetItems()
	{
		lightItems.Clear();
		lightItems.AddRange(lightsParent.GetComponentsInChildren<FlashLight>());
	}

	void Start () 
	{
		ChangeState ();
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (stateTimeLeft <= 0)
        {
            ChangeState ();
        }
        else
        {
            stateTimeLeft -= Time.unscaledDeltaTime;
        }
	    
	}
	public void ChangeState ()
	{
        // The timer is reset before the empty check, so an empty list still waits a full interval
        // between tries.
        stateTimeLeft = stateInterval;

        if (lightItems.Count == 0)
			return;
		nowIndex = (nowIndex + 1)%lightItems.Count ;
		FreshState ();
	}
	public void FreshState ()
	{

		if (lightState == LightState.Normal)
		{
			FreshNormalState ();
		}
		else if (lightState == LightState.Random)
		{
			FreshRandomState ();
		}
		else if (lightState == LightState.RuningHorseLamp)
		{
			// Keeps the lit run at least one light long and shorter than the whole row.
			horseLampCount = Mathf.Clamp (horseLampCount,1, lightItems.Count - 1);
			FreshHorseLampState ();
		}
	}
	public void FreshNormalState ()
	{
		for (int i=0 ; i<lightItems.Count ; i++)
		{
			// Lights whose index parity matches nowIndex are lit, so each step swaps the odd and
			// even lights.
			bool state =   ( (i%2) == (nowIndex%2) );
			SetLightState (lightItems[i] , state);
		}
	}
	public void FreshRandomState ()
	{
		for (int i=0 ; i<lightItems.Count ; i++)
		{
			bool state = Random.Range (0f,1f) <= 0.5 ;
			SetLightState (lightItems[i] , state);
		}
	}
	public void FreshHorseLampState ()
	{
		for (int i=0 ; i<lightItems.Count ; i++)
		{
			//normal
			bool state = false;
			//acrossCount
			if ((i >= nowIndex && i < nowIndex + horseLampCount)
				||(i < nowIndex && i + lightItems.Count < nowIndex + horseLampCount))
			{
				state = true;
			}
			SetLightState (lightItems[i] , state);
		}
	}
	public void ToggleAllLight (bool flag)
	{
		for (int i=0 ; i<lightItems.Count ; i++)
		{
			SetLightState (lightItems[i] , flag);
		}
	}
	public void SetLightState (FlashLight item , bool flag)
	{
		item.SetLightState (flag);
	}
}
