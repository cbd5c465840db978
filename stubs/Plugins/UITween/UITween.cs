// Stand-in for the UI tween widget plug-in (eeGames.Widget): a widget registered under a name
// that ShowTween opens with a short scale-in.
using DG.Tweening;
using UnityEngine;

namespace eeGames.Widget
{
	public class UITween : MonoBehaviour
	{
		public string widgetName;
		public float duration = 0.3f;

		public static void ShowTween(string name)
		{
			foreach (UITween widget in Resources.FindObjectsOfTypeAll<UITween>())
			{
				if (widget.widgetName != name) continue;
				widget.gameObject.SetActive(true);
				widget.transform.localScale = Vector3.zero;
				widget.transform.DOScale(1f, widget.duration).SetUpdate(true);
				return;
			}
			Debug.LogWarning("No UI widget " + name);
		}
	}
}
