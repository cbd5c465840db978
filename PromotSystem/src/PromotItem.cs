/*
 * Base behaviour for a promotion widget that shows its root only once content is ready. Subclasses
 * supply readiness and content through two overrides. CheckInfoState fills the detail item,
 * reports it as displayed and resets the refresh countdown. Update retries every 30 frames while
 * waiting and checks again whenever the interval runs out. Static helpers create an instance from
 * a Resources prefab named after the type, and show, hide or destroy instances held by the
 * caller's reference.
 */
using UnityEngine; 

namespace PromotSystem
{
	public class PromotItem : MonoBehaviour {

        public GameObject itemRoot;

        /// <summary>
        /// Counts down in unscaled seconds, and a zero or negative interval turns periodic refresh
        /// off.
        /// </summary>
        public float updateBanenrTimeLeft;

        public float updateBanenrTimeInterval = 60f;


        /// <summary>
        /// Starts true so the first 30th frame performs a check, and stays true until a check
        /// succeeds.
        /// </summary>
        bool waitToShow = true;

        public PromotDetailFillItem detailItem;

        
        // return banner ready state;
        protected virtual bool IsPromotInfoReady()
        {
            return false;
        }


        protected virtual PromotResponseBodyGameInfoAndResource GetPromotInfo()
        {
            return null;
        }

        // get banner info and then fill in detail
        [ContextMenu("CheckInfoState")]
        protected void CheckInfoState()
        {
            var ready = IsPromotInfoReady();
            if (ready)
            {
                detailItem.FillInfo(GetPromotInfo());
                detailItem.SendDisplayedPromotEvent(true);
                waitToShow = false;
            }
            else
                waitToShow = true;
            
            // The countdown resets on both outcomes, so after a failure the 30-frame retry keeps
            // going while the interval refresh waits a full period.
            updateBanenrTimeLeft = updateBanenrTimeInterval;
            PromotDetailFillItem.SetActive(itemRoot, ready);
        }

        protected virtual void Start () {
			
		}

        protected virtual void Update()
        {
            

            // The && operator binds tighter than ||. A check runs on every 30th frame while
            // waiting, or once the countdown is spent with a positive interval. For example, with
            // interval 60 after a success, the next check comes 60 unscaled seconds later.
            if (waitToShow && Time.frameCount % 30 == 0 || updateBanenrTimeLeft <= 0 && updateBanenrTimeInterval > 0)
                CheckInfoState();
            else
            {
                if (updateBanenrTimeInterval > 0)
                    updateBanenrTimeLeft -= Time.unscaledDeltaTime;
            }

        }

        public static T CheckAndCreate<T>(ref T item) where T : Component 
        {
            if (item == null)
            {
                // The prefab must sit in a Resources folder under the exact type name, for example
                // PromotBanner, and the instance is kept across scene loads.
                item = ((GameObject)GameObject.Instantiate(Resources.Load(typeof(T).Name))).GetComponent<T>();
                GameObject.DontDestroyOnLoad(item);
            }
            PromotDetailFillItem.SetActive(item, true);
            return item;
        }


        public static T Display<T>(ref T item) where T : PromotItem
        {
            // Content is checked straight away, so a ready widget shows on this call instead of
            // waiting for Update.
            item = CheckAndCreate<T>(ref item);
            item.CheckInfoState();
            return item;
        }

        public static void Hide<T>(T item) where T : PromotItem
        {
            if (item != null)
            {
                PromotDetailFillItem.SetActive(item, false);
            }
        }

        /// <summary>
        /// Removes the whole GameObject and nulls the caller's reference, so a later Display
        /// creates a fresh one.
        /// </summary>
        public static void Destroy<T>(ref T item) where T : PromotItem
        {
            if(item != null)
            {
                GameObject.Destroy(item.gameObject);
                item = null;
            }
        }
    }
}
