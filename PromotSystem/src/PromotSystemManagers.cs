/*
 * Runs a scene-persistent singleton that fetches cross-promotion game lists from a server,
 * downloads their image resources and drives the banner, interstitial and more-games items. Start
 * calls Init, which starts a chain of requests: the promotion flag, then the promoted list, then
 * pages of unpromoted games, then extra resources for games that stand in for installed ones.
 * Resource loaders are shared by resource type in items and move between a capped in-request list
 * and a waiting queue, and failed downloads are retried later. Click and display events collect in
 * lists and are sent at most once per throttle window. Callers of the game lists are queued as
 * requests and answered once enough data has arrived.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PromotSystem;
using DG.Tweening;
using System;

namespace PromotSystem{
	public class PromotSystemManagers : MonoBehaviour {
		
		/// <summary>
		/// Set by Instance() from the scene or from the Resources prefab, and by Update on a live
		/// manager while it is null.
		/// </summary>
		private static PromotSystemManagers _instance = null;
		private string _bundle = "";
		private PromotPlatformType _platform = PromotPlatformType.Unknown;
		[SerializeField]
		private bool debugFlag = false;
		/// <summary>
		/// Lets the prefab be loaded from Resources at most once per run. It is cleared on the
		/// first Instance() call, so later calls with no live manager return null.
		/// </summary>
		private static bool firstInit = true;
		/// <summary>
		/// Guards the waiting and in-request loader lists while the next loader is chosen and while
		/// a finished loader is moved back.
		/// </summary>
		private static object loaderListLockObj = new object();
		[SerializeField]
		[Header("Promot Items")]
		private PromotBanner currentPromotBannerItem = null;
		[SerializeField]
		private PromotInterstital currentPromotInterstital = null;
		[SerializeField]
		private PromotMoregames currentPromotMoregames = null;
		[Header("Promot Flag Infos")]
		public PromotResponseBodyPromotFlag promotFlag = new PromotResponseBodyPromotFlag();
		[Header("Promot Game Infos")]
		[SerializeField]
		private PromotResourceType[] promotListResourceTypes = new PromotResourceType[0];
		
		[SerializeField]
		private List<PromotResponseBodyGameInfoAndResource> promotGames = new List<PromotResponseBodyGameInfoAndResource>();//所有游戏
        /// <summary>
        /// Rebuilt by CheckResourceReady from the front of promotGames, keeping only games whose
        /// Icon has downloaded.
        /// </summary>
        List<PromotResponseBodyGameInfoAndResource> promotBannerResourceReadyGames = new List<PromotResponseBodyGameInfoAndResource>();//Banner可用的游戏
        /// <summary>
        /// Holds the games flagged interstitial. When none is flagged, it holds every promoted
        /// game.
        /// </summary>
        [SerializeField]
		private List<PromotResponseBodyGameInfoAndResource> promotInstitalGames = new List<PromotResponseBodyGameInfoAndResource>();//插屏游戏
		List<PromotResponseBodyGameInfoAndResource> promotInstitalResourceReadyGames = new List<PromotResponseBodyGameInfoAndResource>();//可用的插屏游戏
        /// <summary>
        /// Promoted games found installed on the device. Each one is paired by position with an
        /// entry of promotGames_Addition.
        /// </summary>
        List<PromotResponseBodyGameInfoAndResource> promotGames_Installed = new List<PromotResponseBodyGameInfoAndResource>();//已安装的
        /// <summary>
        /// Unpromoted games taken to stand in for installed ones while their resources are fetched.
        /// When the resources arrive, they move into promotGames.
        /// </summary>
        List<PromotResponseBodyGameInfoAndResource> promotGames_Addition = new List<PromotResponseBodyGameInfoAndResource>();//需要获取附加信息的

		/// <summary>
		/// unPromotGamesCurrentPage is the next page to request, starting at 1. It becomes -1 once
		/// an empty page comes back.
		/// </summary>
		[Header("UnPromot Game Infos")]
		[SerializeField]
		private int unPromotGamesCurrentPage = 1;
		[SerializeField]
		private int unPromotGamesPageElementCount = -1;//-1 is start
		/// <summary>
		/// When true, installed games are dropped from each unpromoted page before it is stored.
		/// </summary>
		[SerializeField]
		private bool cullInstalledUnPromotGames = true;
		[SerializeField]
		private List<PromotResponseBodyGameInfoAndResource> unPromotGames = new List<PromotResponseBodyGameInfoAndResource>();
		
		[SerializeField]
		[Header("Resource Loader Infos")]
		private int failReconnectDelay = 10;//loader读取的时候,如果失败,则延迟该值的时间再次重新读取
		[SerializeField]
		private int preLoadPromotInstitalResourceCount = 2;//预加载插屏广告的个数
		/// <summary>
		/// A maxResourceLoading value of 0 or less removes the cap.
		/// </summary>
		[SerializeField]
		private int maxResourceLoading = 5;//最大的加载loader数量,超过这个值的时候,就会挂起等待
		[SerializeField]
		private List<PromotResourceInfoLoader> inRequestingInfoLoaderList = new List<PromotResourceInfoLoader>();//当前正在请求连接的loader资源数组
        [SerializeField]
        private List<PromotResourceInfoLoader> waitingInfoLoaderList = new List<PromotResourceInfoLoader>();//失败或者挂起的请求连接loader资源数组

        /// <summary>
        /// Loaders grouped by resource type and found through
        /// PromotResourceInfoLoaderArray.GetLoaders. Init(false) keeps only the successful ones, so
        /// their downloaded data survives a reload.
        /// </summary>
        public List<PromotResourceInfoLoaderArray> items = new List<PromotResourceInfoLoaderArray>();//所有存储的reouce list集合数组

        /// <summary>
        /// A failed download counts as an expired URL only if its error has this code and its body
        /// has this keyword.
        /// </summary>
        private string expireErrorCode = "403";
		private string expireErrorKeyWord = "<Expires>";
		[SerializeField]
		private List<PromotResourceInfoLoader> expiresUrlInfoLoaderList = new List<PromotResourceInfoLoader>();
		/// <summary>
		/// When expiresUrlInfoLoaderList reaches this count, the manager runs Init(false), which
		/// asks for the promoted list again. If the field is left at 0, the first expired URL
		/// triggers it.
		/// </summary>
		public int maxExpiresResourceUrlCount;
		
		[Header("Banenr Infos")]
		[SerializeField]
		private List<GameObject> lockBannerItems = new List<GameObject>();//用来锁定不显示的banner的item
		
		[SerializeField]
		[Header("Resource Promot Events Info")]
		private float minSendEventOffsetTime = 60;//Sencond
		[SerializeField]
		private float preSendClickEventTime = 0;
		[SerializeField]
		private List<PromotEventBodyPromotIDs> currentClickEventIds = new List<PromotEventBodyPromotIDs>();
		[SerializeField]
		private List<PromotEventBodyPromotIDs> inSendingClickEventIds = new List<PromotEventBodyPromotIDs>();
		[SerializeField]
		private float preSendDisplayEventTime = 0;
		[SerializeField]
		private List<PromotEventBodyPromotIDs> currentDisplayedEventIds = new List<PromotEventBodyPromotIDs>();
		[SerializeField]
		private List<PromotEventBodyPromotIDs> inSendingDisplayedEventIds = new List<PromotEventBodyPromotIDs>();
		
		[SerializeField]
		[Header("Infos Request Callbacks Methods")]
		private List<GetGameInfoRequest> cacheGetPromotGameInfosCallbacks = new List<GetGameInfoRequest>();//请求游戏推广信息的缓存回调数组
		[SerializeField]
		private List<GetGameInfoRequest> cacheGetUnPromotGameInfosCallbacks = new List<GetGameInfoRequest>();//请求游戏非推广信息的缓存回调数组
		
		/* Manager Instance*/
		public static PromotSystemManagers Instance(){
			// Searches the scene first. If nothing is found, it instantiates the prefab named
			// after this type from Resources, which happens at most once. The found or created
			// object is renamed to the type name.
			if(_instance == null){
				_instance = FindObjectOfType<PromotSystemManagers>();
				if(_instance != null){
					firstInit = false;
				}
				RenameInstance();
			}
			if(_instance == null && firstInit){
				firstInit = false;
				_instance = Instantiate(Resources.Load(GetTargetName()) as GameObject).GetComponent<PromotSystemManagers>();
				RenameInstance();
			}
			return _instance;
		}
		private static void RenameInstance(){
			if(_instance != null){
				_instance.gameObject.name = GetTargetName();
			}
		}
		private static string GetTargetName(){
			return typeof(PromotSystemManagers).Name;
		}
		public string bundle{
			get{
				// A null or empty value falls back to the app's bundle identifier, which is then
				// cached.
				if(_bundle == null || _bundle == ""){
					_bundle = Application.bundleIdentifier;
				}
				return _bundle;
			}
			set{
				_bundle = value;
			}
		}
		public PromotPlatformType platform{
			get{
				// Unknown means unset. It is resolved once and cached, and a setter value other
				// than Unknown overrides detection.
				if(_platform == PromotPlatformType.Unknown){
					_platform = DetectPromotPlayformType();//default deal
				}
				return _platform;
			}
			set{
                _platform = value;
            }
		}
		private PromotPlatformType DetectPromotPlayformType(){
			// Only an iPhone player maps to IOS. Every other runtime, the editor included, is
			// treated as Android.
			PromotPlatformType promot = PromotPlatformType.Android;
			if(Application.platform == RuntimePlatform.IPhonePlayer){
				promot = PromotPlatformType.IOS;
			}
			return promot;
		}
		public bool enablePromot{
			get{
				return promotFlag.enable_promote_other;
			}
			private set{
                promotFlag.enable_promote_other = value;
            }
		}
		
		private int GetAdditionGameIndex(string game_id){
			for(int i = 0 ; i < promotGames_Addition.Count ; i++){
				if(game_id == promotGames_Addition[i].game_id){
					return i;
				}
			}
			return -1;
		}
		
		/// <summary>
		/// The last options used to load a banner. ShowBannerAd with no options or null options
		/// reuses them, and Init resets them.
		/// </summary>
		public static PromotBannerShowOptions preBannerShowOptions = new PromotBannerShowOptions();

        /// <summary>
        /// Destroyed lock objects are purged first, so an object destroyed without unlocking no
        /// longer keeps the banner hidden.
        /// </summary>
        private bool CheckIsLockBanner(){
			bool lockBanner = false;
			ClearNullLockBannerItems();
			if(lockBannerItems.Count > 0){
				lockBanner = true;
			}
			return lockBanner;
		}
		private void ClearNullLockBannerItems(){
			for(int i = 0 ; i < lockBannerItems.Count ; i++){
				// Unity's equality reports destroyed objects as null. Stepping i back after a
				// removal keeps the next element from being skipped.
				if(lockBannerItems[i] == null){
					lockBannerItems.RemoveAt(i);
					i--;
				}
			}
		}
		
		private static bool bannerLoaded  {
			get{
				// Reading this runs IsPromotBannerReady, which may rebuild the ready list and
				// start icon downloads.
				return Instance().IsPromotBannerReady();
			}
		}
		
		private static bool isBannerWantShowNow = false;//是否需要立刻显示banner
		public static bool IsInShowingBanner(){
			// True only when a show was requested, a banner game is ready, no lock is held and a
			// banner item exists.
			return isBannerWantShowNow && bannerLoaded && !Instance().CheckIsLockBanner() && Instance().currentPromotBannerItem != null;
		}

		void Start () {
			// The manager survives scene loads. Debug is applied before Init, so its logging
			// covers the first requests.
			DontDestroyOnLoad(gameObject);
			SetDebug();
			Init();
		}

        #region Debug

        [ContextMenu("SetDebug")]
		private void SetDebug(){
			SetDebug(debugFlag);
		}

		public static void SetDebug(bool debugFlag){
			PromotDebug.SetDebug(debugFlag);
		}
		#endregion

		void Update () {
			// Takes the singleton slot if Instance() has not filled it yet.
			if(_instance == null){
				_instance = this;
			}
		}
		
		[ContextMenu("Init")]
		public void Init(){
			Init(true);
		}
		/// <summary>
		/// Resets every list, page counter, lock and event batch, then restarts the request chain.
		/// With forceClearAll it drops all loaders and starts again from the promotion flag.
		/// Otherwise it keeps the loaders that already downloaded and drops the rest. It also keeps
		/// the current flag and asks straight for the promoted list.
		/// </summary>
		public void Init(bool forceClearAll){
			// Running coroutines hold callbacks into lists cleared below, so they are stopped
			// first; a request stopped this way no longer holds the connector busy.
			StopAllCoroutines();//Stop Last Times Coroutines.
			ServerConnector.inActioning = false;
			if(currentPromotBannerItem != null){
				Destroy(currentPromotBannerItem.gameObject);
			}
			if(currentPromotInterstital != null){
				Destroy(currentPromotInterstital.gameObject);
			}
			if(currentPromotMoregames != null){
				Destroy(currentPromotMoregames.gameObject);
			}
			
			promotGames.Clear();
			promotBannerResourceReadyGames.Clear();
			promotInstitalGames.Clear();
			promotInstitalResourceReadyGames.Clear();
			promotGames_Installed.Clear();
			promotGames_Addition.Clear();
			
			unPromotGamesCurrentPage = 1;
			unPromotGamesPageElementCount = -1;//has not get unpromotelist 
			unPromotGames.Clear();
			
			inRequestingInfoLoaderList.Clear();
			waitingInfoLoaderList.Clear();
			expiresUrlInfoLoaderList.Clear();
			if(forceClearAll){
				items.Clear();
			}else{
				for (int i = 0; i < items.Count; i++) {
					List<PromotResourceInfoLoader> loaders = items[i].loaders;
					for(int j = 0 ; j < loaders.Count ; j++){
						// Only successful loaders stay, so their data is reused when the same
						// resource comes back. j steps back after each removal.
						if(loaders[j].state != PromotResourceInfoLoaderState.Success){
							loaders.RemoveAt(j);
							j--;
						}
					}
				}
			}
			
			lockBannerItems.Clear();
			isBannerWantShowNow = false;
			preBannerShowOptions = new PromotBannerShowOptions();
			
			preSendClickEventTime = 0;
			preSendDisplayEventTime = 0;
			currentClickEventIds.Clear();
			inSendingClickEventIds.Clear();
			currentDisplayedEventIds.Clear();
			inSendingDisplayedEventIds.Clear();
			
			cacheGetPromotGameInfosCallbacks.Clear();
			cacheGetUnPromotGameInfosCallbacks.Clear();
			if(forceClearAll){
				RequestPromotFlagFromServer();
			}else{
				RequestPromotListFromServer();
			}
		}
		/// <summary>
		/// Mirrors the shared connector flag. GetUnPromotGameInfos checks it so it does not start a
		/// page request while another is running.
		/// </summary>
		public bool inActioning(){
			return ServerConnector.inActioning;
		}
        #region ResourceLoaderFunction

        /// <summary>
        /// Finds or creates the loader for a resource and starts its download. Null input gives
        /// null, and callers poll the returned loader's state.
        /// </summary>
        public PromotResourceInfoLoader GetResourceLoader(PromotResponseBodyResourceInfo resourceInfo){
			if(resourceInfo == null){
				return null;
			}
			List<PromotResourceInfoLoader> temp = PromotResourceInfoLoaderArray.GetLoaders(ref items,resourceInfo.resource_type);
			return GetResourceLoader (ref temp,resourceInfo);
		}
		public PromotResourceInfoLoader GetResourceLoader(ref List<PromotResourceInfoLoader> items,PromotResponseBodyResourceInfo resourceInfo){
			if(resourceInfo == null){
				return null;
			}
			// A loader found by IndexOf but carrying a different md5 is reset to the new info, so
			// stale data is downloaded again instead of reused.
			int i = PromotResourceInfoLoader.IndexOf (items, resourceInfo);
			PromotResourceInfoLoader temp = i == -1 ? null : items [i];
			if (temp != null && temp.resourceInfo.md5 != resourceInfo.md5){
				temp.ResetInfo (resourceInfo);
			}
			if (temp == null) {
				temp = new PromotResourceInfoLoader(resourceInfo);
				items.Add (temp);
			}
			// Called every time. It does nothing for a loader that has succeeded or is already
			// requesting, and it queues the loader when the cap is reached.
			StartLoadResourceDatas (temp);
			return temp;
		}
		private IEnumerator LoadResourceDatas(PromotResourceInfoLoader infoLoader,float delay){
			if(delay > 0){
				// A positive delay comes from StartReLoadFailResourceDatas, which waits
				// failReconnectDelay seconds before retrying.
				infoLoader.state = PromotResourceInfoLoaderState.DelayInRequesting;
				yield return new WaitForSeconds(delay);
			}
			
			infoLoader.state = PromotResourceInfoLoaderState.InRequesting;
			
			string url = infoLoader.resourceInfo.url;
			WWW wwwimg = new WWW(url);
			yield return wwwimg;
			if(string.IsNullOrEmpty(wwwimg.error)){
				infoLoader.state = PromotResourceInfoLoaderState.Success;
				infoLoader.SetData(wwwimg.bytes);
			}else{
				infoLoader.state = PromotResourceInfoLoaderState.Failed;
				infoLoader.SetData(null);
			}
			// This must run before the next loader starts, so the in-request slot this loader held
			// is freed first.
			EndLoadResourceDatas(infoLoader);
			
			if(CheckExpireResourceUrl(wwwimg)){
				AddExpireResourceUrl (infoLoader);
			}else{
				StartLoadNextResourceDatas();
			}
		}
		public void StartLoadNextResourceDatas(){
			StartLoadNextResourceDatas (false);
		}
		/// <summary>
		/// Starts at most one queued loader, and only when a slot is free. Unless reloadFail is
		/// set, a failed head is rotated behind a second entry that has not failed. For example,
		/// [failed A, waiting B] becomes [B, A] and B starts, while [failed A, failed B] starts
		/// nothing.
		/// </summary>
		public void StartLoadNextResourceDatas(bool reloadFail){
			lock (loaderListLockObj) {
				if (waitingInfoLoaderList.Count > 0) {
					if (maxResourceLoading <= 0 || inRequestingInfoLoaderList.Count < maxResourceLoading) {
						PromotResourceInfoLoader temp = waitingInfoLoaderList [0];
						if (reloadFail == false && temp.state == PromotResourceInfoLoaderState.Failed) {
							if (waitingInfoLoaderList.Count > 1 && waitingInfoLoaderList [1].state != PromotResourceInfoLoaderState.Failed) {
								waitingInfoLoaderList.RemoveAt (0);
								waitingInfoLoaderList.Add (temp);
								temp = waitingInfoLoaderList [0];
							}
						}
						if (reloadFail || temp.state != PromotResourceInfoLoaderState.Failed) {
							StartLoadResourceDatas (temp);
						}
					}
				}
			}
		}
		/// <summary>
		/// Retries a loader after failReconnectDelay seconds. If the cap is reached, the loader is
		/// queued instead and later starts with no delay.
		/// </summary>
		public void StartReLoadFailResourceDatas(PromotResourceInfoLoader infoLoader){
			StartLoadResourceDatas (infoLoader,failReconnectDelay);
		}
		private void StartLoadResourceDatas(PromotResourceInfoLoader infoLoader){
			StartLoadResourceDatas (infoLoader, 0);
		}
		/// <summary>
		/// Below maxResourceLoading, moves the loader from the waiting queue to the in-request list
		/// and starts its coroutine. Otherwise it marks the loader delayed and queues it. A
		/// successful loader, or one already requesting and listed, is left alone so the same
		/// resource never downloads twice at once.
		/// </summary>
		private void StartLoadResourceDatas(PromotResourceInfoLoader infoLoader,float delay){
			if (infoLoader.state == PromotResourceInfoLoaderState.Success) {
				return;
			}
			if(infoLoader.InRequesting && PromotResourceInfoLoader.Contains(inRequestingInfoLoaderList,infoLoader)){
				return;
			}
			if (maxResourceLoading <= 0 || inRequestingInfoLoaderList.Count < maxResourceLoading) {
				PromotResourceInfoLoader.RemoveWithCheck (ref waitingInfoLoaderList, infoLoader);
				PromotResourceInfoLoader.AddWithCheck (ref inRequestingInfoLoaderList, infoLoader);
				StartCoroutine(LoadResourceDatas(infoLoader,delay));
			} else {
				infoLoader.state = PromotResourceInfoLoaderState.DelayInRequesting;
				PromotResourceInfoLoader.AddWithCheck (ref waitingInfoLoaderList, infoLoader);
			}
		}
		private void EndLoadResourceDatas(PromotResourceInfoLoader infoLoader){
			// Only loaders that have finished, whether successfully or not, are handled here.
			if(infoLoader.state != PromotResourceInfoLoaderState.Success  && infoLoader.state != PromotResourceInfoLoaderState.Failed){
				return;
			}
            lock(loaderListLockObj){
				if (infoLoader.state != PromotResourceInfoLoaderState.Success) {
					if(PromotResourceInfoLoader.Contains(waitingInfoLoaderList,infoLoader) == false){
						// Failed loaders go to the front of the queue. StartLoadNextResourceDatas
						// then rotates them behind pending ones unless failures are being
						// reloaded.
						waitingInfoLoaderList.Insert(0,infoLoader);
					}
				}
				PromotResourceInfoLoader.RemoveWithCheck(ref inRequestingInfoLoaderList,infoLoader);
			}
		}
		
		/// <summary>
		/// The body text is read only when an error exists and contains the code, because
		/// &amp;&amp; short-circuits.
		/// </summary>
		private bool CheckExpireResourceUrl(WWW wwwimg){
			//<Code>AccessDenied</Code><Message>Request has expired</Message>
			return string.IsNullOrEmpty(wwwimg.error) == false && wwwimg.error.Contains(expireErrorCode) && wwwimg.text.Contains(expireErrorKeyWord);
		}

		/// <summary>
		/// Init(false) is reached from inside a finishing download. It clears this list, so
		/// counting starts over.
		/// </summary>
		private void AddExpireResourceUrl(PromotResourceInfoLoader infoLoader){
			expiresUrlInfoLoaderList.Add (infoLoader);
			if(expiresUrlInfoLoaderList.Count >= maxExpiresResourceUrlCount){
				Init (false);
			}
		}
		#endregion


	#region Server Connect Codes
	
		//Get PromotFlag
		public void RequestPromotFlagFromServer(){
			// First link of the chain started by Init(true). On success it stores the flag, sends
			// the game-start event and requests the promoted list.
			StartCoroutine(ServerConnector.RequestGamePromotFlag (bundle, platform,
		            RequestPromotFlagSuccess,RequestPromotFlagFail));
		}
		private void RequestPromotFlagSuccess(PromotResponseBodyPromotFlag resultPromotFlag){
			PromotDebug.PrintMessage("RequestPromotFlagSuccess:" + resultPromotFlag.ResponeState(),gameObject);
			// The flag decides enablePromot, so every later list request depends on it having
			// arrived.
			promotFlag = resultPromotFlag;
			//Send Game Start Event
			SendGameStartEventToServer();
			//Start Requqest Promot List
            RequestPromotListFromServer();
		}
		private void RequestPromotFlagFail(string failInfo){
			PromotDebug.LogError("RequestPromotFlagFail:" + failInfo,gameObject);
		}
		
		//Get onpromote list data
		public void RequestPromotListFromServer(){
			// With promotion disabled no request is made, and the fail handler only logs the
			// reason.
			if(enablePromot){
                StartCoroutine(ServerConnector.RequestPromotGameList(bundle, platform,
                    RequestPromotListSuccess, RequestPromotListFail, promotListResourceTypes));
			}else{
				RequestPromotListFail(PromotDebug.HasDisablePromot);
			}
		}
		/// <summary>
		/// Rebuilds the promoted lists from inner and external games and moves installed games
		/// aside. It then picks interstitial candidates, primes the readiness checks and asks for
		/// the first unpromoted page. Any exception is logged and swallowed, which ends the chain
		/// at that point.
		/// </summary>
		private void RequestPromotListSuccess(PromotResponseBodyOnPromotGames resultPromotGames){
			try {
				promotGames.Clear();
				promotGames_Installed.Clear();
				int targetLen = 0;
				if (resultPromotGames.inner_games != null) {
					targetLen += resultPromotGames.inner_games.Count;
					promotGames.AddRange (resultPromotGames.inner_games);
				}
				if (resultPromotGames.ext_games != null) {
					targetLen += resultPromotGames.ext_games.Count;
					promotGames.AddRange (resultPromotGames.ext_games);
				}
				PromotDebug.PrintMessage ("RequestPromotListSuccess:" + resultPromotGames.ResponeState() + ", game count:" + targetLen, gameObject);
				for (int i = 0; i < promotGames.Count; i++) {
                    if (PromotPlatForm.IsInstalled(promotGames[i]))
                    {
                         PromotDebug.LogError("promotGames " + promotGames[i].name+" is installed");
                        promotGames_Installed.Add (promotGames [i]);
						promotGames.RemoveAt (i);
						i--;
                    }
				}

                promotInstitalGames.Clear();
				for (int x = 0; x < promotGames.Count; x++) {
					if (promotGames [x].interstitial) {
						promotInstitalGames.Add (promotGames [x]);
					}
				}
				// When the server flags no game for interstitials, every promoted game becomes a
				// candidate.
				if (promotInstitalGames.Count == 0) {
					promotInstitalGames.AddRange (promotGames);
				}
				
				// The interstitial ready list is emptied so it gets rebuilt. The two readiness
				// calls then fill the ready lists and start downloading resources for the first
				// games of each.
				promotInstitalResourceReadyGames.Clear ();
				IsPromotBannerReady ();
				IsPromotInterstitialReady ();

				//Request Unpromot List
				RequestUnPromotListFromServer ();
			} catch (System.Exception e) {
				PromotDebug.LogError ("Callback Excute Error:" + e.Message);//exception will be dispose
			}
		}
		private void RequestPromotListFail(string failInfo){
			PromotDebug.LogError("RequestPromotListFail:" + failInfo,gameObject);
		}
		
		/// <summary>
		/// -1 is set only when a page comes back empty.
		/// </summary>
		public bool HasReachUnPromotListEnd(){
			return unPromotGamesCurrentPage == -1;
		}
		/// <summary>
		/// Requests page unPromotGamesCurrentPage. If promotion is disabled or the end is reached,
		/// the request is skipped and only a log is written.
		/// </summary>
		public void RequestUnPromotListFromServer(){
			if(enablePromot){
				if(HasReachUnPromotListEnd() == false){
                    StartCoroutine(ServerConnector.RequestUnPromotGameList(bundle, platform, unPromotGamesCurrentPage,
                        RequestUnPromotListSuccess, RequestUnPromotListFail));
				}else{
					RequestUnPromotListFail(PromotDebug.HasReachTheEnd);
				}
			}else{
				RequestUnPromotListFail(PromotDebug.HasDisablePromot);
			}
		}
		private void RequestUnPromotListSuccess(PromotResponseBodyUnPromotGames resultUnPromotGames){
			try {
				List<PromotResponseBodyGameInfoAndResource> responeUnPromotGames = new List<PromotResponseBodyGameInfoAndResource>();
				if(resultUnPromotGames.games != null && resultUnPromotGames.games.Count != 0){
					responeUnPromotGames.AddRange(resultUnPromotGames.games);
				}
				PromotDebug.PrintMessage("GetUnPromotListSuccess:" + resultUnPromotGames.ResponeState() + ", current page :" + unPromotGamesCurrentPage + ", game Count :" + responeUnPromotGames.Count,gameObject);
				if(responeUnPromotGames.Count == 0){
					PromotDebug.PrintMessage("RequestUnPromotListSuccess Reach End page :" + unPromotGamesCurrentPage,gameObject);
					unPromotGamesCurrentPage = -1;
				}else{
					unPromotGamesCurrentPage++;
					// Counted before culling, so it holds the size of the page as received rather
					// than the number kept.
					if(unPromotGamesPageElementCount <= 0){
						unPromotGamesPageElementCount = responeUnPromotGames.Count;
					}
					
					//cull installed
					if(cullInstalledUnPromotGames){
						for(int i = 0 ; i < responeUnPromotGames.Count ; i++){
							if (PromotPlatForm.IsInstalled(responeUnPromotGames[i]))
							{
								responeUnPromotGames.RemoveAt(i);
								i--;
							}
						}
					}
					
					if(promotGames_Installed.Count > promotGames_Addition.Count &&  responeUnPromotGames.Count > 0){//当前已经安装的游戏数量大于已经安装的游戏的展示数量,并且本次搜索的数量大于0
						List<PromotResponseBodyGameInfoAndResource> additionRequestInfos = new List<PromotResponseBodyGameInfoAndResource>();
						int targetLen =  promotGames_Addition.Count;
						List<int> indexs = new List<int>();
						for(int i = targetLen ; i < promotGames_Installed.Count ; i++){
							int curIndex = i - targetLen;
							if(curIndex >= responeUnPromotGames.Count){
								break;
							}
							try {
								if (cullInstalledUnPromotGames || PromotPlatForm.IsInstalled(responeUnPromotGames[curIndex]) == false)
								{
									promotGames_Addition.Add(responeUnPromotGames[curIndex]);
									
									additionRequestInfos.Add(responeUnPromotGames[curIndex]);
									indexs.Add(curIndex);
								}
							} catch (System.Exception ex) {
								PromotDebug.LogError("Deal Addition Game Error At " + responeUnPromotGames[curIndex].name + ", Error:" + ex.Message);
							}
						}
						// Removing from the highest index down keeps the stored indexes valid.
						// Diverted games do not enter unPromotGames.
						for(int i = indexs.Count - 1 ; i >= 0 ; i--){
							responeUnPromotGames.RemoveAt(indexs[i]);
						}
						if(additionRequestInfos.Count > 0){
							//Request Addition Infos
							RequestAdditionResourceFromServer(additionRequestInfos);
						}
					}
					
					unPromotGames.AddRange(responeUnPromotGames);
				}
				// Waiting requests are answered before more pages are fetched. If any are still
				// queued, the next page is requested, and this repeats until they are served or
				// the end is reached.
				InvokeUnPromotGameInfosCallback();//尽早回调
				if(cacheGetUnPromotGameInfosCallbacks.Count > 0){
					RequestUnPromotListFromServer();
				}
			} catch (System.Exception e) {
				PromotDebug.LogError("RequestUnPromotListSuccess Error:" + e.Message,gameObject);
			}
		}
		private void RequestUnPromotListFail(string failInfo){
			PromotDebug.LogError("RequestUnPromotListFail:" + failInfo,gameObject);
		}
		
		//Get Addition Info
		private void RequestAdditionResourceFromServer(List<PromotResponseBodyGameInfoAndResource> addition){
			if(enablePromot){
				List<string> resourceTypes = JsonCustom.EnumIntToString(promotListResourceTypes);
				List<PromotRequestBodyGameResource> gameReources = new List<PromotRequestBodyGameResource>();
                for(int i = 0 ; i < addition.Count ; i++){
                    gameReources.Add(new PromotRequestBodyGameResource(addition[i].game_id,resourceTypes));
                }
				StartCoroutine(ServerConnector.RequestGamePromotResources (
					RequestAdditionResourceSuccess,RequestAdditionResourceFail,gameReources.ToArray()));
			}else{
				RequestPromotListFail(PromotDebug.HasDisablePromot);
			}
		}
		
		private void RequestAdditionResourceSuccess(PromotResponseBodyAdditionPromotGames AdditionGames){
			List<PromotResponseBodyGameInfoAndResource> resultAdditionInfos = new List<PromotResponseBodyGameInfoAndResource>();
			if(AdditionGames.results != null && AdditionGames.results.Count > 0){
				resultAdditionInfos.AddRange(AdditionGames.results);
			}
			PromotDebug.PrintMessage("RequestAdditionResourceSuccess: result count " + resultAdditionInfos.Count + " old Promot Game Count " + promotGames.Count,gameObject);
			for(int i = 0 ; i < resultAdditionInfos.Count ; i++){
				int index = GetAdditionGameIndex(resultAdditionInfos[i].game_id);
				if(index != -1){
					try {
						
						PromotResponseBodyGameInfoAndResource removeItem = promotGames_Addition[index];
						removeItem.resources.Clear();
						removeItem.resources.AddRange(resultAdditionInfos[i].resources);
						//save back
						promotGames.Add(removeItem);
						promotGames_Addition.RemoveAt(index);
						promotGames_Installed.RemoveAt(index);
					} catch (System.Exception e) {
						PromotDebug.LogError("Error Deal Addition Game Id:" + resultAdditionInfos[i].game_id + "->" + e.Message,gameObject);
					}
				}else{
					PromotDebug.LogError("Unknow Addition Game Id:" + resultAdditionInfos[i].game_id,gameObject);
				}
			}
		}
		private void RequestAdditionResourceFail(string failInfo){
			PromotDebug.LogError("RequestAdditionResourceFail:" + failInfo,gameObject);
		}
		
		//Game Start
		private void SendGameStartEventToServer(){
            StartCoroutine(ServerConnector.SendGameStartEvent(bundle, platform,
                SendGameStartEventSuccess, SendGameStartEventFail));
		}
		private void SendGameStartEventSuccess(PromotResponseBodyMessage respone){
			PromotDebug.PrintMessage ("SendGameStartEventSuccess:" + respone.ToString ());
		}
		private void SendGameStartEventFail(string failInfo){
			PromotDebug.LogError("SendGameStartEventFail:" + failInfo);
		}
		
		//Click
		public void AddClickEvent(PromotDetailFillItem item){
			// Records a click and tries to send right away, subject to the throttle.
			AddPromotEvents (ref currentClickEventIds, item);
			SendClickEventToServer ();
		}
		private void SendClickEventToServer(){
			SendPromotEventsToServer (ref preSendClickEventTime,minSendEventOffsetTime, ref currentClickEventIds, ref inSendingClickEventIds
				,SendClickEventCoroutine);
		}
		private void SendClickEventCoroutine(){
			StartCoroutine(ServerConnector.SendClickEvenst(
				SendClickEventSuccess,SendClickEventFail,false,inSendingClickEventIds.ToArray()));
		}
		private void SendClickEventSuccess(PromotResponseBodyMessage respone){
			SendPromotEventsSuccess (ref inSendingClickEventIds,SendClickEventSuccess, respone);
		}
		private void SendClickEventFail(string failInfo){
			SendPromotEventsFail (ref currentClickEventIds, ref inSendingClickEventIds,SendClickEventFail, failInfo);
		}

		
		//Displayed
		public void AddDisplayedEvent(PromotDetailFillItem item){
			AddDisplayedEvent (item, false);
		}
		/// <summary>
		/// Display events are sent only when checkSendCondition is true. Otherwise they collect
		/// until a later call passes true.
		/// </summary>
		public void AddDisplayedEvent(PromotDetailFillItem item,bool checkSendCondition){
			AddPromotEvents (ref currentDisplayedEventIds, item);
			if(checkSendCondition){
				SendDisplayedEventToServer ();
			}
		}
		private void SendDisplayedEventToServer(){
			SendPromotEventsToServer (ref preSendDisplayEventTime, minSendEventOffsetTime,ref currentDisplayedEventIds, ref inSendingDisplayedEventIds
				,SendDisplayedEventCoroutine);
		}
		private void SendDisplayedEventCoroutine(){
			StartCoroutine(ServerConnector.SendDisplayedEvenst(
				SendDisplayedEventSuccess,SendDisplayedEventFail,false,inSendingDisplayedEventIds.ToArray()));
		}
		private void SendDisplayedEventSuccess(PromotResponseBodyMessage respone){
			SendPromotEventsSuccess (ref inSendingDisplayedEventIds,SendDisplayedEventSuccess, respone);
		}
		private void SendDisplayedEventFail(string failInfo){
			SendPromotEventsFail (ref currentDisplayedEventIds, ref inSendingDisplayedEventIds,SendDisplayedEventFail, failInfo);
		}
        #endregion
        #region PromotEvent

        /// <summary>
        /// Items with no resource ids are logged and dropped, so they are never sent.
        /// </summary>
        private static void AddPromotEvents(ref List<PromotEventBodyPromotIDs> currentEventIds , PromotDetailFillItem item){
			if(item.resource_ids.Count <= 0){
				PromotDebug.LogError(string.Format(item.gameInfo.name + " -> Null Promot Event Resource Ids of {0}, " , item.gameInfo.name),item.gameObject);
				return;
			}
			currentEventIds.Add(new PromotEventBodyPromotIDs(item));
		}
		
		/// <summary>
		/// Sends the whole pending batch if the throttle allows. With a 60 second gap and a last
		/// send at 100, a call at 150 sends nothing because 100 &gt; 90. At 161 the pending events
		/// move to the in-sending list and the coroutine starts. The time is stamped before
		/// sending, so a batch that fails waits a full gap before it is retried.
		/// </summary>
		private static void SendPromotEventsToServer(ref float lastSendTime , float minSendEventOffset, ref List<PromotEventBodyPromotIDs> currentEventIds ,ref List<PromotEventBodyPromotIDs> inSendingEventIds,System.Action coroutineAction){
			if(lastSendTime > (Time.unscaledTime - minSendEventOffset)){
				return;
			}
			lastSendTime = Time.unscaledTime;
			inSendingEventIds.AddRange(currentEventIds);
			currentEventIds.Clear();
			coroutineAction.Invoke();
		}
		
		/// <summary>
		/// Clears the delivered batch. The callback is passed only so its method name appears in
		/// the log.
		/// </summary>
		private static void SendPromotEventsSuccess(ref List<PromotEventBodyPromotIDs> currentEventIds ,System.Action<PromotResponseBodyMessage> successCallback,PromotResponseBodyMessage respone){
			currentEventIds.Clear();
			PromotDebug.Log(successCallback.Method.Name + ":" + respone.ToString());
		}
		/// <summary>
		/// Puts the failed batch back with the pending events, so the next permitted send retries
		/// them.
		/// </summary>
		private static void SendPromotEventsFail(ref List<PromotEventBodyPromotIDs> currentEventIds ,ref List<PromotEventBodyPromotIDs> inSendingEventIds,System.Action<string> faillCallback, string failInfo){
			currentEventIds.AddRange(inSendingEventIds);
			inSendingEventIds.Clear();
			PromotDebug.LogError(faillCallback.Method.Name + ":" + failInfo);
		}
		
        #endregion
        #region GetPromotGameInfo

        //获取推广游戏推荐
        public delegate PromotResponseBodyGameInfoAndResource GetPromotGameFunc();
		public PromotResponseBodyGameInfoAndResource GetPromotBannerInfo(){
			return GetPromotBannerInfo (true);
		}

		/// <summary>
		/// With requireReady true, the game comes only from those whose Icon has downloaded, so the
		/// result may be null. With false, any promoted game is used when none is ready.
		/// </summary>
		public PromotResponseBodyGameInfoAndResource GetPromotBannerInfo(bool requireReady){
			// The banner reuses the interstitial preload count, and it only needs the Icon
			// resource.
			CheckResourceReady (ref promotBannerResourceReadyGames, promotGames,preLoadPromotInstitalResourceCount,PromotResourceType.Icon);
			if (requireReady == true || promotBannerResourceReadyGames.Count > 0) {
				return GetRandomGamsInfo (promotBannerResourceReadyGames);
			} else {
				return GetRandomGamsInfo (promotGames);
			}
		}
        public PromotResponseBodyGameInfoAndResource GetPromotInterstitialInfo()
        {
			return GetPromotInterstitialInfo(true);
		}
        public PromotResponseBodyGameInfoAndResource GetPromotInterstitialInfo(bool requireReady)
        {
			// Here a game is ready only when every type in promotListResourceTypes has downloaded.
			// An empty array makes every examined game ready.
			CheckResourceReady (ref promotInstitalResourceReadyGames, promotInstitalGames,preLoadPromotInstitalResourceCount,promotListResourceTypes);
			if (requireReady == true || promotInstitalResourceReadyGames.Count > 0) {
				return GetRandomGamsInfo (promotInstitalResourceReadyGames);
			} else {
				return GetRandomGamsInfo (promotInstitalGames);
			}
		}

		private PromotResponseBodyGameInfoAndResource GetRandomGamsInfo(List<PromotResponseBodyGameInfoAndResource> games){
			if(games != null && games.Count >= 1){
				// Random.Range on ints excludes the upper bound. With 3 games it picks from 0 to
				// 299, and the remainder gives index 0, 1 or 2.
				return games[UnityEngine.Random.Range(0,games.Count * 100) % games.Count];
			}
			return null;
		}
		
		public bool IsPromotBannerReady(){
			return IsPromotReady(promotBannerResourceReadyGames,GetPromotBannerInfo);
		}
		public bool IsPromotInterstitialReady(){
			return IsPromotReady(promotInstitalResourceReadyGames,GetPromotInterstitialInfo);
		}
		/// <summary>
		/// A non-empty ready list answers at once. Otherwise the getter is called, which rebuilds
		/// the list, starts downloads and reports whether a game came back.
		/// </summary>
		public bool IsPromotReady(List<PromotResponseBodyGameInfoAndResource> list,GetPromotGameFunc getGameFunc){
			bool temp = false;
			if(list.Count > 0){
				temp = true;
			}
			if(temp == false){
				temp = getGameFunc() != null;
			}
			return temp;
		}
        #region CheckPromotInfo
        /// <summary>
        /// Rebuilds readyGames only when its size differs from allGames, examining at most
        /// limitPreLoadCount games from the front, or all of them when the limit is 0 or less. With
        /// a limit of 2, only the first two games are checked. So once allGames holds more than
        /// two, the sizes never match and the list is rebuilt on each call.
        /// </summary>
        private void CheckResourceReady(ref List<PromotResponseBodyGameInfoAndResource> readyGames,List<PromotResponseBodyGameInfoAndResource> allGames,int limitPreLoadCount , params PromotResourceType[] resource_type)
        {
			if (readyGames.Count != allGames.Count) {
				readyGames.Clear ();
				for (int i = 0; i < allGames.Count; i++) {
					if (IsResourceReady (allGames [i], resource_type)) {
						readyGames.Add (allGames [i]);
					}
					if (limitPreLoadCount > 0 && i >= limitPreLoadCount - 1) {
						break;
					}
				}
			}
		}
        /// <summary>
        /// Every resource type needs a successful loader, and a missing resource makes the game not
        /// ready. Asking for a loader also starts or queues its download, so checking readiness is
        /// what triggers preloading.
        /// </summary>
        private bool IsResourceReady(PromotResponseBodyGameInfoAndResource infoAndResource,params PromotResourceType[] resource_type){
			bool ready = true;
			for(int i = 0 ; i < resource_type.Length ; i++){
				PromotResponseBodyResourceInfo temp = infoAndResource.GetResource(resource_type[i]);
				PromotResourceInfoLoader loader = GetResourceLoader(temp);
				if(temp == null || loader == null || loader.state != PromotResourceInfoLoaderState.Success){
					ready = false;
				}
			}
			return ready;
		}
        #endregion
        #region CallBacks CacheList Function

        //获取
        public GetGameInfoRequest GetPromotGameInfos(GameObject item,System.Action<List<PromotResponseBodyGameInfoAndResource>> callback){
			// When promoted games are already known, the callback fires at once with a copy.
			// Otherwise the request stays queued in cacheGetPromotGameInfosCallbacks.
			return CreateInvokRequestList(item, ref cacheGetPromotGameInfosCallbacks,InvokePromotGameInfosCallback,callback,0);
		}
		private void InvokePromotGameInfosCallback(){
			if(promotGames.Count == 0){
				return;
			}
			InvokRequestList (ref cacheGetPromotGameInfosCallbacks, InvokePromotGameInfosCallback);
		}
		/// <summary>
		/// Returns whether the request is done, so InvokRequestList can drop it. The callback is
		/// cleared so it cannot fire twice.
		/// </summary>
		private bool InvokePromotGameInfosCallback(GetGameInfoRequest request){
			if(promotGames.Count == 0){
				return request.isDone;
			}
			if(request.callback != null){
				try {
					request.callback.Invoke(promotGames.GetRange(0,promotGames.Count));//返还的时候,copy一个list返回,防止回调数组的游戏信息再次发送变化的时候,返回的信息依然变化
				} catch (System.Exception e) {
					PromotDebug.LogError("Invoke PromotGameInfosCallback Error:" + e.Message,gameObject);
				}
				
			}
			request.callback = null;
			request.state = PromotResourceInfoLoaderState.Success;
			return request.isDone;
		}
		
		//获取跨平台游戏列表
		public GetGameInfoRequest GetUnPromotGameInfos(GameObject item,System.Action<List<PromotResponseBodyGameInfoAndResource>> callback,int startIndex){
			// Queues a request for one page-sized slice starting at startIndex and answers it at
			// once if the games are cached. Otherwise it requests the next page, unless a
			// connector action is already running.
			GetGameInfoRequest request = CreateInvokRequestList(item, ref cacheGetUnPromotGameInfosCallbacks,InvokeUnPromotGameInfosCallback,callback,startIndex);
			if(inActioning() == false && NeedLoadMore(unPromotGames.Count,request.targetIndex,unPromotGamesPageElementCount)){
				RequestUnPromotListFromServer();
			}
			return request;
		}
		private void InvokeUnPromotGameInfosCallback(){
			// While nothing is cached, it waits until the end is reached. After that, waiting
			// requests are still answered.
			if(unPromotGames.Count == 0 && HasReachUnPromotListEnd() == false){
				return;
			}
			InvokRequestList (ref cacheGetUnPromotGameInfosCallbacks, InvokeUnPromotGameInfosCallback);
		}
		private bool InvokeUnPromotGameInfosCallback(GetGameInfoRequest request){
			
			int startIndex = request.targetIndex;
			int count = unPromotGamesPageElementCount;
			// Waits while the page size is unknown, which is the case until the first non-empty
			// page arrives.
			if(startIndex < 0 || count <= 0){
				return request.isDone;
			}
			if(NeedLoadMore(unPromotGames.Count,startIndex,count)){
				return request.isDone;
			}
			
			if(request.callback != null){
				// The last page may be short. With a page size of 10, 25 cached games and a start
				// of 20, it returns 5; a start past the cached games returns none.
				startIndex = Mathf.Min(startIndex,unPromotGames.Count);
				count = Mathf.Clamp(count,1,unPromotGames.Count - startIndex);
				List<PromotResponseBodyGameInfoAndResource> temp = unPromotGames.GetRange(startIndex,count);
				
				try {
					request.callback.Invoke(temp);
				} catch (System.Exception e) {
					PromotDebug.LogError("Invoke UnPromotGameInfosCallBack Error:" + e.Message,gameObject);
				}
			}
			request.callback = null;
			request.state = PromotResourceInfoLoaderState.Success;
			return request.isDone;
		}
		
		/// <summary>
		/// Example: with 15 cached games, a start of 10 and a page size of 10, 20 are needed, so
		/// another page is loaded unless the end was reached.
		/// </summary>
		private bool NeedLoadMore(int currentCount,int targetIndex,int targetCount){
			bool hasEnd = HasReachUnPromotListEnd();
			return currentCount < targetIndex + targetCount && hasEnd == false;//当前已有数量小于需要的数量,并且还没有读取到最后,那么就需要读取了
		}
		
		/// <summary>
		/// The check runs right after the request is added, so a request that can already be served
		/// is answered before this returns.
		/// </summary>
		private static GetGameInfoRequest CreateInvokRequestList(GameObject item,ref List<GetGameInfoRequest> requestcallbackList,System.Action checkInvokeAction,System.Action<List<PromotResponseBodyGameInfoAndResource>> callback,int targetIndex){
			GetGameInfoRequest requestCallback = new GetGameInfoRequest ();
			requestCallback.item = item;
			requestCallback.callback = callback;
			requestCallback.targetIndex = targetIndex;
			requestCallback.state = PromotResourceInfoLoaderState.InRequesting;
			requestcallbackList.Add(requestCallback);
			checkInvokeAction.Invoke ();
			return requestCallback;
		}
		/// <summary>
		/// Runs the check on each queued request and removes those it reports as done. i steps back
		/// after each removal.
		/// </summary>
		private static void InvokRequestList(ref List<GetGameInfoRequest> requestcallbackList , GetGameInfoRequest.InvokRequestMethod method){
			for(int i = 0 ; i < requestcallbackList.Count ; i++){
				GetGameInfoRequest request = requestcallbackList[i];
				if(method.Invoke(request)){
					requestcallbackList.RemoveAt(i);
					i--;
				}
			}
		}
		#endregion
        #endregion

        #region Banner Functions

        /// <summary>
        /// Only Position and Size are compared. A difference makes ShowBannerAd reload the banner.
        /// </summary>
        private static bool CompareShowOptions(PromotBannerShowOptions option1,PromotBannerShowOptions option2){
			bool result = true;
			if(option1.Position != option2.Position || option1.Size != option2.Size){
				result = false;
			}
			return result;
		}
		private static void CopyShowOptions(ref PromotBannerShowOptions oldOption , PromotBannerShowOptions value){
			oldOption.Position = value.Position;
			oldOption.Size = value.Size;
		}
		public static string GetOptionsInfo(PromotBannerShowOptions options){
			return string.Format ("{0},{1}", options.Position, options.Size);
		}
		public void LoadBanner(PromotBannerShowOptions options){
			LoadBanner(options,false);
		}
		/// <summary>
		/// With hide true, the banner is loaded and then hidden. isBannerWantShowNow is left false,
		/// so unlocking does not show it.
		/// </summary>
		public void LoadBanner(PromotBannerShowOptions options,bool hide){
			ShowBannerAd (options);			
			if(hide){
				HideBannerAd();
			}
		}
		public void ShowBannerAd(){
			ShowBannerAd (preBannerShowOptions);
		}
		/// <summary>
		/// Records that a banner is wanted. It reloads the banner when there is no item, no ready
		/// banner game, or changed options, and otherwise shows the existing item. If a lock is
		/// held, the banner is hidden again right away.
		/// </summary>
		public void ShowBannerAd(PromotBannerShowOptions options){
			isBannerWantShowNow = true;
			if(options == null){
				options = preBannerShowOptions;
			}
			if(currentPromotBannerItem == null || bannerLoaded == false || !CompareShowOptions(preBannerShowOptions,options)){
				CopyShowOptions (ref preBannerShowOptions, options);
                PromotBanner.Load(ref currentPromotBannerItem, options.Size, options.Position);
			}else{
                PromotItem.Display(ref currentPromotBannerItem);
			}
			if(CheckIsLockBanner()){
                PromotItem.Hide(currentPromotBannerItem);
			}
		}
		public void HideBannerAd(){
			isBannerWantShowNow = false;
            PromotItem.Hide(currentPromotBannerItem);
		}
		/// <summary>
		/// Unlike HideBannerAd, this destroys the item, so the next show must load it again.
		/// </summary>
		public void DestroyBannerAd(){
			isBannerWantShowNow = false;
			if(currentPromotBannerItem != null){
				Destroy(currentPromotBannerItem.gameObject);
				currentPromotBannerItem = null;
			}
		}
        /// <summary>
        /// 锁定Banner,使其强制不可见,这样方便本地化的banner的时候,需要更多的时候,就不会在显示了.
        /// </summary>
        /// <param name="item"></param>
        public static void LockBanner(GameObject item)
        {
			// Uses _instance directly, so locking never creates a manager.
			if (_instance == null) {
				return;
			}
			if (Instance ().lockBannerItems.Contains (item) == false) {
                PromotItem.Hide(Instance().currentPromotBannerItem);
				Instance ().lockBannerItems.Add (item);
			}
		}
		public static void UnLockBanner(GameObject item){
			if (_instance == null) {
				return;
			}
			if (Instance ().lockBannerItems.Contains (item)) {
				Instance ().lockBannerItems.Remove (item);
				// The banner reappears only when a show was requested and this was the last lock.
				if (isBannerWantShowNow && Instance ().lockBannerItems.Count == 0) {
					Instance ().ShowBannerAd ();
				}
			}
		}
		#endregion

		#region Show Full Screen Ad
        /// <summary>
        /// 展示插屏,如果不能展示,则先往服务器请求数据
        /// </summary>
		public void ShowInterstitialAds(){
			//请求插屏数据
			bool showLoadAd = IsPromotInterstitialReady();
			PromotDebug.Log("IsPromotInterstitialReady:" + showLoadAd);
			// The readiness check also starts downloads, so a call that finds nothing ready helps
			// a later call succeed.
			if(showLoadAd){
                PromotItem.Display(ref currentPromotInterstital);
			}
		}

		#endregion

		#region Open Esle Page
        /// <summary>
        /// 返回是否成功启动了商城的游戏地址页面
        /// </summary>
        /// <returns></returns>
        public bool OpenGameMarketPage()
        {
			// Opens the store page at the game URL from the promotion flag.
			return PromotPlatForm.OpenMarketPage(promotFlag.game_url);
		}
        /// <summary>
        /// 返回是否成功启动了商城的个人信息页面或者插屏弹窗
        /// </summary>
		public bool OpenPromotMoreGames(bool isPublisher){
			// For the more-games item this stays true, since CheckAndCreate gives no result. Only
			// the publisher page reports whether the platform call succeeded.
			bool openSuc = true;
			if (isPublisher) {
				openSuc = PromotPlatForm.OpenMarketPage (promotFlag.account_url);
			} else {
                PromotItem.CheckAndCreate(ref currentPromotMoregames);
			}
			PromotDebug.Log ("Open Promot MoreGames : isPublisher" + isPublisher + " -> result :" + openSuc);
			return openSuc;
		}
		#endregion
	}
}
