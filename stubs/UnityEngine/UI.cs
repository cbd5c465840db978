// Stand-in for Unity's UI (UnityEngine.UI), its events (UnityEngine.Events), the pointer
// interfaces (UnityEngine.EventSystems), Assertions and Camera. No drawing: widgets keep
// their values, and a press or a toggle flip calls listeners as a tap would.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class RenderSettings { public static Material skybox; }
	public class Animator : Behaviour
	{
		/// <summary>
		/// An empty body drops the trigger, unlike Unity, where SetTrigger sets the named trigger
		/// parameter on the Animator.
		/// </summary>
		public void SetTrigger(string name) { }
	}
	public class Camera : Behaviour
	{
		/// <summary>
		/// Returns any Camera that is found, unlike Unity, which returns the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
		public float farClipPlane = 1000;
		public float orthographicSize = 5;
		// A plain projection: world units are scaled to pixels around the screen centre.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(Screen.width / 2f + d.x * Screen.height / (2 * orthographicSize), Screen.height / 2f + d.y * Screen.height / (2 * orthographicSize), d.z);
		}
	}
}

namespace UnityEngine.Events
{
	[Serializable]
	public abstract class UnityEventBase
	{
		// Calls set up in the scene: a target and a method name, re-pointed by Instantiate.
		[SerializeField] List<Object> persistentTargets = new List<Object>();
		[SerializeField] List<string> persistentMethods = new List<string>();
		[SerializeField] List<object> persistentArguments = new List<object>();
		public void AddPersistentListener(Object target, string method) { AddPersistentListener(target, method, null); }
		// A call with a fixed argument, as the inspector sets one.
		public void AddPersistentListener(Object target, string method, object argument)
		{
			persistentTargets.Add(target); persistentMethods.Add(method); persistentArguments.Add(argument);
		}
		protected void InvokePersistent(object[] args)
		{
			for (int i = 0; i < persistentTargets.Count; i++)
			{
				Object t = persistentTargets[i];
				if (t == null) continue;
				MethodInfo m = null;
				if (persistentArguments[i] != null) args = new object[] { persistentArguments[i] };
				foreach (MethodInfo c in t.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (c.Name == persistentMethods[i] && c.GetParameters().Length <= args.Length) { m = c; if (c.GetParameters().Length == args.Length) break; }
				if (m == null) { Debug.LogError("No method " + persistentMethods[i] + " on " + t.name); continue; }
				object[] a = new object[m.GetParameters().Length];
				Array.Copy(args, a, a.Length);
				try { m.Invoke(t, a); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
		}
	}
	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		[NonSerialized] List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction a) { (calls ?? (calls = new List<UnityAction>())).Add(a); }
		public void RemoveAllListeners() { if (calls != null) calls.Clear(); }
		public void Invoke()
		{
			InvokePersistent(new object[0]);
			if (calls != null) foreach (UnityAction a in calls.ToArray()) a();
		}
	}
	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		[NonSerialized] List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> a) { (calls ?? (calls = new List<UnityAction<T0>>())).Add(a); }
		public void RemoveAllListeners() { if (calls != null) calls.Clear(); }
		public void Invoke(T0 arg)
		{
			InvokePersistent(new object[] { arg });
			if (calls != null) foreach (UnityAction<T0> a in calls.ToArray()) a(arg);
		}
	}
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { public Vector2 position; }
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.Assertions
{
	// The game's files import this namespace and call nothing from it.
	public static class Assert { }
}

namespace UnityEngine.UI
{
	public class UIBehaviour : MonoBehaviour
	{
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}
	public class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}
	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		[SerializeField] float m_FillAmount = 1;
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		public void SetNativeSize()
		{
			if (sprite != null && rectTransform != null) rectTransform.sizeDelta = sprite.rect.size;
		}
	}
	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		/// <summary>
		/// Checks only the field and the active state, unlike Unity, which also honours parent
		/// CanvasGroups that are not interactable.
		/// </summary>
		public bool IsInteractable() { return interactable && isActiveAndEnabled; }
	}
	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		// A tap: nothing happens on an inactive or non-interactable button (stand-in entry point).
		public bool Press()
		{
			if (!IsInteractable()) return false;
			onClick.Invoke();
			return true;
		}
	}
	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		public ToggleGroup group;
		[SerializeField] bool m_IsOn;
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) return;
				m_IsOn = value;
				if (value && group != null) group.TurnOffOthers(this);
				onValueChanged.Invoke(value);
			}
		}
		public bool Press()
		{
			if (!IsInteractable()) return false;
			if (group != null && isOn && !group.allowSwitchOff) return true;
			isOn = !isOn;
			return true;
		}
	}
	public class ToggleGroup : UIBehaviour
	{
		public bool allowSwitchOff;
		internal void TurnOffOthers(Toggle on)
		{
			foreach (Toggle t in Object.FindObjectsOfType<Toggle>()) if (t != on && t.group == this) t.isOn = false;
		}
	}
	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
		public bool horizontal = true, vertical = true;
		/// <summary>
		/// This is a plain field that moves nothing, unlike Unity, where setting it scrolls the
		/// content.
		/// </summary>
		public float verticalNormalizedPosition = 1;
	}
	public class CanvasScaler : UIBehaviour
	{
		public Vector2 referenceResolution = new Vector2(720, 1280);
	}
	[Serializable]
	public class RectOffset
	{
		public int left, right, top, bottom;
	}
	/// <summary>
	/// Layout groups here only hold their settings and never place children, unlike Unity, which
	/// arranges the child RectTransforms.
	/// </summary>
	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding = new RectOffset();
	}
	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { public float spacing; }
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize = new Vector2(100, 100);
		public Vector2 spacing;
	}
	public class LayoutElement : UIBehaviour
	{
		public float minWidth = -1, minHeight = -1;
	}
}
