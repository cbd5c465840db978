/*
 * Signs and sends JSON POST requests to the promotion server and turns replies into typed response
 * objects. Each public method builds a request body, and ConnectAPI prefixes the server address.
 * Connect serializes the body, appends timestamp, signature and app key to the query string, posts
 * with WWW and parses the reply. Success needs no transport error, a parsed object and code
 * "0000"; otherwise the failure callback receives the text. A shared inActioning flag lets
 * opted-in calls refuse to start while another opted-in call is pending. Every method returns an
 * enumerator that the caller must run as a coroutine.
 */
using UnityEngine;
using System.Text;
using System;
using System.Collections;
using System.Security.Cryptography;
namespace PromotSystem
{
	/// <summary>
	/// Server connector.  
    /// Signs the http requests, then converts the data that 
    /// come from server to the response classes
	/// </summary>
	public partial class ServerConnector  {

    # region "params"

    private const string addressHeader = "https";
    private const string addressIP = "promot-server.example";
    private const string port = "8090";

    private const string appSecretId = "APP_SECRET_ID_PLACEHOLDER";

        /// <summary>
        /// The app key.
        /// </summary>
        private const string appKey = "APP_KEY_PLACEHOLDER";

        /// <summary>
        /// The API paths.
        /// </summary>
        private const string   getGamePromotFlagAPI  = "/game/promote/enable" , 
                                        getPromotGameListAPI = "/game/promote/active/list" ,
                                        getUnPromotGameListAPI = "/game/promote/inactive/list",
                                            getGameResourceListAPI = "/game/resource/list",
                                                sendResourceDisplayedEventApi = "/statistic/resource/show" , 
                                                sendResourceClickEventApi = "/statistic/resource/click",
                                                    sendGameStartEventApi = "/statistic/game/start";

        /// <summary>
        /// Consulted and changed only by calls that pass checkActioning as true; other calls ignore
        /// it.
        /// </summary>
        private static bool _inActioning;
        #endregion

        #region "Begin Url"

        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <value>The address.</value>
        static string address
        {
            get
            {
                // When set, the PROMOT_SERVER environment variable replaces the built-in scheme,
                // host and port. API paths are appended to it directly, so it must not end with a
                // slash.
                return Environment.GetEnvironmentVariable("PROMOT_SERVER") ?? addressHeader + "://" + addressIP + ":" + port;
            }
        }

    #endregion

    #region "Encrypt"
    private static string GetTimeStamp()
    {
         // Whole milliseconds since the Unix epoch as a decimal string; for example, one second
         // after the epoch gives "1000".
         return ((long)(System.DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0)).TotalMilliseconds).ToString();
    }

    private static string GetSign(string timeStamp, string bodyjsonData)
    {
        // The signed text includes the exact JSON that is later sent, so the body must not be
        // serialized again after signing.
        return GetSHA1(timeStamp + bodyjsonData + appSecretId + appKey);
    }

    /// <summary>
    /// The query is appended with "?", so the url must not already carry one. The JSON is returned
    /// so Connect posts the very string that was signed.
    /// </summary>
    private static string SignConnectUrl<T2>(ref string url, T2 jsonDataPost) 
    {
        string jsonString = LitJson.JsonMapper.ToJson(jsonDataPost);

        var timestamp = GetTimeStamp();
        var sign = GetSign(timestamp, jsonString);
        url += "?timestamp=" + timestamp + "&sign=" + sign + "&appkey=" + appKey;
        return jsonString;
    }

    public static bool inActioning
        {
            get
            {
                return _inActioning;
            }
            internal set
            {
                _inActioning = value;
            }
        }
        #endregion

        #region "Connecters"

        /// <summary>
        /// This and the unpromoted list opt into the pending-request guard, while the promoted list
        /// and resource list calls never do.
        /// </summary>
        public static IEnumerator RequestGamePromotFlag(string bundle , PromotPlatformType platform , Action<PromotResponseBodyPromotFlag> successCallback, Action<string> faillCallback)
        {
            var jsonDataPost = new PromotRequestBodyGameKey(bundle, platform);
            return ConnectAPI<PromotResponseBodyPromotFlag , PromotRequestBodyGameKey>(getGamePromotFlagAPI, jsonDataPost, successCallback, faillCallback,true);
        }

        public static IEnumerator RequestPromotGameList(string bundle, PromotPlatformType platform , Action<PromotResponseBodyOnPromotGames> successCallback, Action<string> faillCallback , params PromotResourceType[] resource_type)
        {
            var jsonDataPost = new PromotRequestBodyResourceType(bundle, platform, resource_type);
            return ConnectAPI<PromotResponseBodyOnPromotGames,PromotRequestBodyResourceType>(getPromotGameListAPI, jsonDataPost, successCallback, faillCallback,false);
        }

        public static IEnumerator RequestGamePromotResources(Action<PromotResponseBodyAdditionPromotGames> successCallback, Action<string> faillCallback, params PromotRequestBodyGameResource[] _game_ids)
        {
            var jsonDataPost = new PromotRequestBodyGameResourceList(_game_ids);
            return ConnectAPI<PromotResponseBodyAdditionPromotGames, PromotRequestBodyGameResourceList>(getGameResourceListAPI, jsonDataPost, successCallback, faillCallback, false);
        }


        public static IEnumerator RequestUnPromotGameList(string bundle, PromotPlatformType platform , int pageIndex,  Action<PromotResponseBodyUnPromotGames> successCallback, Action<string> faillCallback, params PromotResourceType[] resource_type)
        {
            var jsonDataPost = new PromotRequestBodyResourceTypeAndPage(bundle, platform, pageIndex, resource_type);
            return ConnectAPI<PromotResponseBodyUnPromotGames, PromotRequestBodyResourceTypeAndPage>(getUnPromotGameListAPI, jsonDataPost, successCallback, faillCallback,true);
        }


        /// <summary>
        /// The guard is off by default here, and click and display events make the caller choose.
        /// </summary>
        public static IEnumerator SendGameStartEvent(string bundle , PromotPlatformType platform , Action<PromotResponseBodyMessage> successCallback, Action<string> faillCallback, bool checkActioning = false)
        {
            return SendPromotEvent( sendGameStartEventApi, bundle, platform, successCallback, faillCallback, checkActioning);
        }

        public static IEnumerator SendClickEvenst (Action<PromotResponseBodyMessage> successCallback, Action<string> faillCallback, bool checkActioning, params PromotEventBodyPromotIDs[] promotIds)
        {
            return SendPromotEvent(sendResourceClickEventApi,  successCallback, faillCallback, checkActioning, promotIds);
        }
        public static IEnumerator SendDisplayedEvenst(Action<PromotResponseBodyMessage> successCallback, Action<string> faillCallback, bool checkActioning, params PromotEventBodyPromotIDs[] promotIds)
        {
            return SendPromotEvent(sendResourceDisplayedEventApi, successCallback, faillCallback, checkActioning, promotIds);
        }

        
        #endregion

        #region "Promot API Clients"

        static IEnumerator SendPromotEvent(string api, string bundle, PromotPlatformType platform, Action<PromotResponseBodyMessage> successCallback, Action<string> faillCallback, bool checkActioning)
        {
            // The body pairs the device's unique identifier with the bundle and platform.
            PromotEventBodyClientDevice jsonDataPost = new PromotEventBodyClientDevice(SystemInfo.deviceUniqueIdentifier, bundle , platform);
            return ConnectAPI(api, jsonDataPost, successCallback, faillCallback, checkActioning);
        }

        static IEnumerator SendPromotEvent(string api, Action<PromotResponseBodyMessage> successCallback, Action<string> faillCallback, bool checkActioning, PromotEventBodyPromotIDs[] promotIds)
        {
            PromotEventBodyDeviceAndPromotIds jsonDataPost = new PromotEventBodyDeviceAndPromotIds(SystemInfo.deviceUniqueIdentifier, promotIds);
            return ConnectAPI(api, jsonDataPost, successCallback, faillCallback, checkActioning);
        }
        #endregion

        #region "Connect API"
        /// <summary>
        /// T must derive from PromotResponseBodyMessage so Connect can read its code and call
        /// CheckAndFixNullError.
        /// </summary>
        static IEnumerator ConnectAPI<T, T2>(string api, T2 jsonDataPost, Action<T> successCallback, Action<string> faillCallback , bool checkActioning) where T : PromotResponseBodyMessage
        {
            return Connect(address + api, jsonDataPost, successCallback, faillCallback, checkActioning);
        }


        /// <summary>
        /// Connect the specified url, jsonDataPost, successCallback and faillCallback.
        /// return the response json data that convert to the response class
        /// </summary>
        /// <returns>The connect.</returns>
        /// <param name="url">URL.</param>
        /// <param name="jsonDataPost">Post data. Converted to json for the sign value and then sent as the body of the http post method.</param>
        /// <param name="successCallback">Success callback.</param>
        /// <param name="faillCallback">Faill callback.</param>
        /// <typeparam name="T">T is the promot standard response message</typeparam>
        static IEnumerator Connect<T , T2>(string url, T2 jsonDataPost, Action<T> successCallback, Action<string> faillCallback, bool checkActioning) where T : PromotResponseBodyMessage
        {
            // A refused request only calls the failure callback with the wait message and leaves
            // the flag owned by the pending request.
            if (checkActioning && inActioning)
            {
                InvokeAction(faillCallback, PromotDebug.WaitForLastOneRequest);
                yield break;
            }

            if ( checkActioning )
                inActioning = true;


            // The unsigned url is kept so the timing log shows the endpoint without the query.
            string timeRecordUrl = url;
            PromotDebug.Log("Start Connect:" + url);
            string jsonString = SignConnectUrl(ref url, jsonDataPost);

            float timeRecord = Time.realtimeSinceStartup;
            PromotDebug.Log("Start Connect Body:" + jsonString);
            // Passing a body makes WWW send a POST.
            WWW www = new WWW(url, Encoding.UTF8.GetBytes(jsonString));

            yield return www;
            
            try
            {
                if (string.IsNullOrEmpty(www.error))
                {
                    bool convertSuccess = false;
                    PromotDebug.Log("url:" + url + " -> Result Text:" + www.text);
                    T result = JsonCustom.ToObject<T>(www.text, ref convertSuccess);
                    // The flag is released before either callback runs, so a callback may start a
                    // new guarded request. The finally block releases it again on every path.
                    if (checkActioning)
                        inActioning = false;
                    PromotDebug.Log(timeRecordUrl + " Use Time:" + (Time.realtimeSinceStartup - timeRecord));
                    if (!convertSuccess || result == null || result.code != "0000")
                    {
                        InvokeAction(faillCallback, " www.Text " + www.text);
                    }
                    else
                    {
                        // Exceptions from the success callback are logged and swallowed, and the
                        // failure callback is not called for them.
                        try
                        {
                            result.CheckAndFixNullError();
                            successCallback(result);
                        }
                        catch(Exception e)
                        {
                            PromotDebug.LogError("End Connect:" + url + " success callback Error:" + e.Message);
                        }

                    }
                }
                else
                {
                    InvokeAction(faillCallback, "www.Error:" + www.error + " www.Text " + www.text);
                }
            }
            catch (Exception e)
            {
                PromotDebug.LogError("Connect " + url + ", Exception:" + e.Message);
            }
            finally
            {
                if(checkActioning)
                    inActioning = false;
            }
        }
        /// <summary>
        /// Null-safe invoke, so callers may pass no failure callback.
        /// </summary>
        static void InvokeAction<T>(Action<T> action, T obj)
        {
            if (action != null)
            {
                action(obj);
            }
        }
        static void InvokeAction(Action action)
        {
            if(action != null)
            {
                action();
            }
        }
        #endregion
    }
}
