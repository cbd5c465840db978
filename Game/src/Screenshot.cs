/*
 * Keeps a single persistent object that hides chosen objects until the end of the current frame,
 * plus helpers for a file name based on scene and time and for a saved folder location. The first
 * instance to start is renamed to its type name and kept across scene loads. A later duplicate
 * destroys its whole GameObject if it sits on another object, or only itself if it shares the same
 * object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Screenshot : MonoBehaviour 
{
	public List<GameObject> disableGameObject = new List<GameObject>();
	public List<bool> disableGameObjectPreState = new List<bool>();

	public static Screenshot instance = null;

	void Reset()
	{
		Init();
	}
	void Start () 
	{
		Debug.Log(gameObject.name + " Start :" + Time.time);
		if (instance != null && instance != this)
		{
			if(instance.gameObject != gameObject)
			{
				Destroy(gameObject);
			}

			if(instance.gameObject == gameObject)
			{
				Destroy(this);
			}
		}
		else
		{
			Init();
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
	void Init()
	{
		string showStr = gameObject.name + " -> Init :";
		gameObject.name = typeof(Screenshot).ToString();
		showStr += gameObject.name;
		
		Debug.Log(showStr);
	}

	[ContextMenu("GetScreenShot")]
	public void GetScreenShot()
	{
		StartCoroutine(StartGetScreenShot());
	}

	public IEnumerator StartGetScreenShot()
	{
		//hide gameobject
		disableGameObjectPreState.Clear();
		for(int i=0;i<disableGameObject.Count;++i)
		{
			if(disableGameObject[i] != null)
			{
				disableGameObjectPreState.Add(disableGameObject[i].activeSelf);
				if(disableGameObject[i].activeSelf)
				{
					disableGameObject[i].SetActive(false);
				}
			}
			else
			{
				disableGameObjectPreState.Add(false);
			}
		}

		//waitForEndOfFrame
		yield return new WaitForEndOfFrame();

		//recover gameobject
		for(int i=0;i<disableGameObject.Count;++i)
		{
			// Only objects whose state differs from the saved one are changed, which restores each
			// object's own earlier visibility.
			if(disableGameObject[i] != null && disableGameObject[i].activeSelf != disableGameObjectPreState[i])
			{
				disableGameObject[i].SetActive(disableGameObjectPreState[i]);
			}
		}
	}

	public static string FolderSeparatedStr()
	{
		// Picks the separator already used in Application.dataPath.
		if(Application.dataPath.Contains("/"))
		{
			return "/";
		}
		else
		{
			return "\\";
		}
	}

	/// <summary>
	/// GetFileName by scene name and datetime.
	/// </summary>
	/// <returns>The file name.</returns>
	public static string GetFileName()
	{
		System.DateTime now = System.DateTime.Now;
		string fileName = string.Empty;
		fileName += GetSceneName();
		
		// The parts are not zero-padded, so minute 5 appears as "5", and the parts follow the
		// scene name with no separator between them.
		fileName += now.Year + "-" + now.Month + "-" + now.Day + "-" + now.Hour + "-" + now.Minute + "-" + now.Second;

		return fileName;
	}

	public static string GetPreFileLocation()
	{
		// Without a saved value, this falls back to the project's data path;
		// SaveFileLocationHistroy writes the same key.
		return PlayerPrefs.GetString("Location", Application.dataPath);
	}

	public static void SaveFileLocationHistroy(string targetLocation)
	{
		PlayerPrefs.SetString("Location", targetLocation);
	}
	
	
	public static string GetSceneName()
	{
		string name = string.Empty;
		name += Application.loadedLevelName;

		return name; 
	}
}
