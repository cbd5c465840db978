/*
 * Tab button that reports clicks through a serializable UnityEvent carrying itself, and switches
 * its sprite and label colour between an on and an off look.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace PromotSystem
{
    [Serializable]
    public class PromotMoregameTapButtonEvent : UnityEvent<PromotMoregameTapButton> { }
    public class PromotMoregameTapButton : MonoBehaviour
    {
        /// <summary>
        /// For Get The Click Event
        /// </summary>
        public PromotMoregameTapButtonEvent onClickEvent = new PromotMoregameTapButtonEvent();

        /// <summary>
        /// OnClickEvent Fresher
        /// </summary>
        public void InvokeClickEvent()
        {
            // Passes this button as the argument, so one shared listener can tell which button
            // fired.
            onClickEvent.Invoke(this);
        }

        public Image stateImage;
        public Sprite onStateSprite;
        public Sprite offStateSprite;
        public Text stateLable;
        public Color onStateLableColor;
        public Color offStateLableColor;

        public void SetButtonStateView(bool flag)
        {
            if (stateImage != null)
            {
                // A null image or label is skipped, so a button may use only one of the two cues.
                stateImage.sprite = flag ? onStateSprite : offStateSprite;
            }
            if (stateLable != null)
            {
                stateLable.color = flag ? onStateLableColor : offStateLableColor;
            }
        }
    }
}
