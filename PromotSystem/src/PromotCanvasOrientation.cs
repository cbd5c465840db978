/*
 * Keeps a canvas, a set of objects and optionally the device orientation in step. After a startup
 * delay, Update compares the clamped screen orientation with the orientation implied by the root
 * CanvasScaler's reference resolution. On a mismatch, a coroutine swaps the resolution's width and
 * height, toggles the portrait and landscape object lists and fires the change event after end of
 * frame. A flag blocks further checks while this runs. ScreenOrientationConfig describes a fixed
 * orientation or AutoRotation together with autorotate permissions. When setDeviceOrientation is
 * on, OnEnable applies the target config to Screen and OnDisable applies the old one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Collections;
namespace PromotSystem
{
    /// <summary>
    /// A wanted screen setup: a fixed orientation or AutoRotation, plus which autorotate directions
    /// Screen should allow.
    /// </summary>
    [System.Serializable]
    public class ScreenOrientationConfig
    {
        public string tempName;
        public ScreenOrientation orientation = ScreenOrientation.AutoRotation;

        public bool autorotateToPortrait;
        public bool autorotateToPortraitUpsideDown;
        public bool autorotateToLandscapeRight;
        public bool autorotateToLandscapeLeft;

        public override string ToString()
        {
            // tempName is printed first through index 5, and the landscape-left flag is printed
            // before landscape-right.
            return string.Format("{5} Config {0}:{1},{2},{3},{4}", orientation, autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait, autorotateToPortraitUpsideDown, tempName);
        }

        /// <summary>
        /// Determines whether this instance is available orientation the specified targetOrientation.
        /// </summary>
        /// <returns><c>true</c> if this instance is available orientation the specified targetOrientation; otherwise, <c>false</c>.</returns>
        /// <param name="targetOrientation">Target orientation.</param>
        public bool IsAvailableOrientation(ScreenOrientation targetOrientation)
        {
            // Both checks below must pass. A fixed orientation must share the target's clamped
            // family, and the family's autorotate flags must allow at least one side. For example,
            // a config with both landscape flags off rejects Landscape even under AutoRotation.
            bool available = true;
            targetOrientation = ClampScreenOrientationType(targetOrientation);
            if (orientation != ScreenOrientation.AutoRotation)
            {
                if (ClampScreenOrientationType(targetOrientation) != ClampScreenOrientationType(orientation))
                {
                    available = false;
                }
            }

            // Targets that clamp to neither family, such as AutoRotation or Unknown, skip the flag
            // checks and keep only the fixed-orientation result.
            if (targetOrientation == ScreenOrientation.Portrait)
            {
                if (!autorotateToPortrait && !autorotateToPortraitUpsideDown)
                {
                    available = false;
                }
            }
            else if (targetOrientation == ScreenOrientation.Landscape)
            {
                if (!autorotateToLandscapeLeft && !autorotateToLandscapeRight)
                {
                    available = false;
                }
            }
            return available;
        }

        /// <summary>
        /// Folds the four sides into two families. Both landscape sides become LandscapeLeft, which
        /// is the same enum value as Landscape, and upside-down becomes Portrait. AutoRotation and
        /// Unknown pass through unchanged.
        /// </summary>
        public static ScreenOrientation ClampScreenOrientationType(ScreenOrientation target)
        {
            if (target == ScreenOrientation.LandscapeLeft || target == ScreenOrientation.LandscapeRight)
            {
                target = ScreenOrientation.LandscapeLeft;
            }
            else if(target == ScreenOrientation.PortraitUpsideDown)
            {
                target = ScreenOrientation.Portrait;
            }
            return target;
        }
    }
    public class PromotCanvasOrientation : MonoBehaviour {
        /// <summary>
        /// Invoked once per canvas change, after the reference resolution and state items are
        /// updated, or directly when the target is AutoRotation or Unknown.
        /// </summary>
        [SerializeField]
        UnityEvent _canvasOrientationChangeEvent = new UnityEvent();

        public List<GameObject> portraitStateItems = new List<GameObject>();
        public List<GameObject> landscapeStateItems = new List<GameObject>();

        public bool detectCanvasOrientation = true;
        /// <summary>
        /// Unscaled seconds counted down from OnEnable before the first automatic check. OnEnable
        /// overwrites the initial value of the countdown below with this delay.
        /// </summary>
        public float detectCanvasOrientationDelay = 1f; // 1 second
        float detectCanvasOrientationLeft = 0.5f;

        [Header("Orientation Infos")]
        bool inChangeCanvasOrientation =  false;

        /// <summary>
        /// When false, SetDeviceToScreenOrientation returns at once and both configs below have no
        /// effect.
        /// </summary>
        public bool setDeviceOrientation = false;
        [SerializeField]
        ScreenOrientationConfig oldScreenOrientation = new ScreenOrientationConfig();
        [SerializeField]
        ScreenOrientationConfig targetScreenOrientation = new ScreenOrientationConfig();

        // trigger event that take care about orientation changeing
        void TriggerOrientationChangeEvent()
        {
            _canvasOrientationChangeEvent.Invoke();
        }

        // active GameObejct that set in portrait and landscape list
        void SetScreenStateItems()
        {
            // Uses the canvas's current reference resolution, not the screen, so the objects match
            // what the canvas is laid out for.
            var state = canvasOrientation;

            SetScreenStateItems(state);
        }

        void SetScreenStateItems(ScreenOrientation state)
        {
            // Each list is active only when the state equals its own family, so exactly one list
            // is on for Portrait or Landscape.
            PromotDetailFillItem.SetActive(portraitStateItems, state == ScreenOrientation.Portrait);
            PromotDetailFillItem.SetActive(landscapeStateItems, state == ScreenOrientation.Landscape);
        }

        #region "Auto generate items"

        [SerializeField]
        private CanvasScaler _rootCanvasScaler;
        public CanvasScaler rootCanvasScaler
        {
            get
            {
                if(_rootCanvasScaler == null)
                {
                    _rootCanvasScaler = gameObject.GetComponentInParent<CanvasScaler>();
                }
                return _rootCanvasScaler;
            }
        }
        #endregion
        #region "Screen infos"
        /// <summary>
        /// In the editor, the window's aspect decides, since a wider-than-tall window counts as
        /// Landscape. Everything that is not a landscape side, including AutoRotation, Unknown,
        /// upside-down and a square window, reports Portrait.
        /// </summary>
        public static ScreenOrientation screenOrientation
        {
            get
            {
                // get crrent screen state
                var state = Screen.orientation;
                if (Application.isEditor)
                {
                    state = Screen.width > Screen.height ? ScreenOrientation.Landscape : ScreenOrientation.Portrait;
                }

                // clamp value as portrait or landscape
                if (state == ScreenOrientation.LandscapeLeft || state == ScreenOrientation.LandscapeRight)
                {
                    state = ScreenOrientation.Landscape;
                }
                else
                {
                    state = ScreenOrientation.Portrait;
                }

                
                return state;
            }
        }

        /// <summary>
        /// Starts from Screen.orientation and replaces it only when the input reports
        /// LandscapeRight or PortraitUpsideDown. Other physical readings keep the screen's value.
        /// It is used to pick a specific side when a rotation is forced.
        /// </summary>
        public static ScreenOrientation deviceOrientation
        {
            get
            {
                // detect real device phisical orientation , not the "orientation inicator"
                var state = Screen.orientation;
                if (Application.isEditor)
                {
                    state = Screen.width > Screen.height ? ScreenOrientation.Landscape : ScreenOrientation.Portrait;
                }
                else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
                {
                    state = ScreenOrientation.LandscapeRight;
                }
                else if (Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown)
                {
                    state = ScreenOrientation.PortraitUpsideDown;
                }
                return state;
            }
        }
       
        /// <summary>
        /// Only a strictly narrower-than-tall reference gives Portrait, so a square reference
        /// counts as Landscape.
        /// </summary>
        public ScreenOrientation canvasOrientation
        {
            get
            {
                if (rootCanvasScaler.referenceResolution.x < rootCanvasScaler.referenceResolution.y)
                    return ScreenOrientation.Portrait;
                return ScreenOrientation.Landscape;
            }
        }
        #endregion
       
        #region "Detect Canvas Orintation while runtime"
        // Use this for initialization
        void OnEnable () {
            // Clearing the flag matters because a coroutine stopped by disabling the object never
            // reaches its own reset. The device config is applied last, after the state items
            // match the canvas.
            SetScreenStateItems();
            detectCanvasOrientationLeft = detectCanvasOrientationDelay;
            inChangeCanvasOrientation = false;
            PromotDebug.Log(string.Format(" detect : {0}, delay : {1}", detectCanvasOrientation, detectCanvasOrientationLeft));
            ChangeDeviceToTargetScreenOrientation();
        }

        void OnDisable()
        {
            ChangeDeviceBackToScreenOrientation();
        }
	
		void Start () {
		}
        void Update()
        {
            // detect whether device turned 90˚ , when detect it , exchage reference resolution
            // Canvas by screen detection
            if (detectCanvasOrientation && !inChangeCanvasOrientation && detectCanvasOrientationLeft <= 0)
                CheckCanvasOrientation();
            else
            {
                PromotDebug.Log(string.Format(" target : {0}, Canvas : {1}, Device : {2}, Delay Left{3}, inchangeing {4}", screenOrientation, canvasOrientation, deviceOrientation, detectCanvasOrientationLeft,inChangeCanvasOrientation));
            }

            // The countdown stops just below zero and stays there, so the delay condition in
            // Update remains true from then on.
            if (detectCanvasOrientationLeft >= 0)
            {
                detectCanvasOrientationLeft -= Time.unscaledDeltaTime;
            }
        }

        // run by detection result
        public void CheckCanvasOrientation()
        {
            var state = screenOrientation;

            // A coroutine starts only on a mismatch, so repeated calls while the canvas already
            // matches do nothing.
            if (state != canvasOrientation)
                SetCanvasToOrientation(state);
        }
        #endregion


        // set Canvas Scaler To portrait or landspace by target
        public void SetCanvasToOrientation(ScreenOrientation target)
        {
            PromotDebug.Log(string.Format(" target : {0}, Canvas : {1}, Device : {2}", target, canvasOrientation, deviceOrientation));
            
            // The coroutine runs on this behaviour, so disabling it mid-change stops the sequence
            // before the event fires.
            StartCoroutine(SetCanvasOrientation(target));
        }

        /// <summary>
        /// The order matters. The flag is set, the clamped target's resolution and state items are
        /// applied, and the event fires only after end of frame. A second end-of-frame wait comes
        /// before the flag is cleared. As a result, listeners see the new resolution, and Update
        /// cannot begin another check until the frame after they ran.
        /// </summary>
        IEnumerator SetCanvasOrientation(ScreenOrientation target)
        {
            // AutoRotation and Unknown leave the canvas untouched and never set the busy flag, but
            // listeners are still notified.
            if (target == ScreenOrientation.AutoRotation || target == ScreenOrientation.Unknown)
            {
                // auto rotation  , no need canvas scaler oreintation , trigger event directly
                TriggerOrientationChangeEvent();
                PromotDebug.Log(string.Format(" Ignore SetCanvasOrientation : {0}", target));
                yield break;
            }

            // start
            inChangeCanvasOrientation = true;

            // cut orientation to landscape or portrait
            target = ScreenOrientationConfig.ClampScreenOrientationType(target);

            // set orientation 
            Vector2 referenceResolution = rootCanvasScaler.referenceResolution;
            // Swapping rather than setting fixed values keeps the scaler's own sizes. For example,
            // 1334x750 targeted to Portrait becomes 750x1334, and repeating the same target leaves
            // it unchanged.
            float min = Mathf.Min(referenceResolution.x, referenceResolution.y);
            float max = Mathf.Max(referenceResolution.x, referenceResolution.y);

            if (target == ScreenOrientation.Landscape)
            {
                rootCanvasScaler.referenceResolution = new Vector2(max, min);
            }
            else if(target == ScreenOrientation.Portrait)
            {
                rootCanvasScaler.referenceResolution = new Vector2(min, max);
            }

            // active orientation items
            SetScreenStateItems(target);

            //wait for end
            yield return new WaitForEndOfFrame();

            // trigger event that take care about orinentation 2 frame later
            TriggerOrientationChangeEvent();

            //wait for trigger event end
            yield return new WaitForEndOfFrame();

            // end
            inChangeCanvasOrientation = false;
            PromotDebug.Log(string.Format(" End SetCanvasOrientation : {0}", target));
        }

        public void ChangeDeviceToTargetScreenOrientation()
        {
            SetDeviceToScreenOrientation(targetScreenOrientation);
        }

        public void ChangeDeviceBackToScreenOrientation()
        {
            SetDeviceToScreenOrientation(oldScreenOrientation);
        }

        /// <summary>
        /// Skips when the option is off, when no CanvasScaler is found, or when the config
        /// orientation is Unknown. The null check also triggers the lazy scaler lookup.
        /// </summary>
        void SetDeviceToScreenOrientation(ScreenOrientationConfig target)
        {
            if (!setDeviceOrientation || rootCanvasScaler == null || target.orientation == ScreenOrientation.Unknown)
            {
                return;
            }

            var originalOrientation = ScreenOrientationConfig.ClampScreenOrientationType(target.orientation);


            // Compares families, so a LandscapeRight config on a screen already in landscape does
            // not reassign Screen.orientation. An AutoRotation config clamps to itself, never
            // equals a family and is therefore always assigned.
            if (screenOrientation != originalOrientation)
            {
                Screen.orientation = target.orientation;
            }

            // set all screen orientation 
            Screen.autorotateToLandscapeLeft = target.autorotateToLandscapeLeft;
            Screen.autorotateToLandscapeRight = target.autorotateToLandscapeRight;
            Screen.autorotateToPortrait = target.autorotateToPortrait;
            Screen.autorotateToPortraitUpsideDown = target.autorotateToPortraitUpsideDown;

            // Under AutoRotation, if the current family is disallowed, the screen is forced to the
            // other family first. It prefers the device's real upside-down or right-landscape side
            // when that side is allowed. The screen is then returned to AutoRotation. For example,
            // with only portrait allowed, a landscape screen and an upright device, it is forced
            // to Portrait and then to AutoRotation.
            if (target.orientation == ScreenOrientation.AutoRotation)
            {
                var originalDevice = screenOrientation;
                if (!target.IsAvailableOrientation(originalDevice))
                {
                    if (originalDevice == ScreenOrientation.Landscape)
                    {
                        if (target.autorotateToPortraitUpsideDown && deviceOrientation == ScreenOrientation.PortraitUpsideDown)
                        {
                            originalDevice = ScreenOrientation.PortraitUpsideDown;
                        }
                        else
                        {
                            originalDevice = ScreenOrientation.Portrait;
                        }
                    }
                    else
                    {
                        if (target.autorotateToLandscapeRight && deviceOrientation == ScreenOrientation.LandscapeRight)
                        {
                            originalDevice = ScreenOrientation.LandscapeRight;
                        }
                        else
                        {
                            originalDevice = ScreenOrientation.Landscape;
                        }
                    }
                    Screen.orientation = originalDevice;
                    Screen.orientation = target.orientation;
                    originalOrientation = ScreenOrientationConfig.ClampScreenOrientationType(originalDevice);
                }
            }
        }
    }
}
