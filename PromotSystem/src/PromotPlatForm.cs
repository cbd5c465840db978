/*
 * Turns store links into URLs to open, and checks whether a game is installed, for the platform
 * reported by the manager singleton. PromotUrlKeys keeps one lazily built entry per platform
 * (Android and IOS). Each entry holds URL prefixes and the header strings that mark an app id, a
 * publisher name or a publisher id. A link is parsed by trying these headers in a fixed order, and
 * the text after the first match becomes the id. That id is then joined to either the store-scheme
 * prefix or the browser prefix, and in the editor the browser form is chosen. Links that match no
 * header pass through unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PromotSystem
{
    /// <summary>
    /// 应用平台桥梁
    /// </summary>
    public class PromotPlatForm
    {
        /// <summary>
        /// 打开跳转页面
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static bool OpenMarketPage(string url)
        {
            // Returns true whenever a non-empty URL was opened. That includes a link that matched
            // no header, which is opened exactly as given.
            url = OpenMarketPage(url, GetTargetPromotPlatform());
            return !string.IsNullOrEmpty(url);
        }

        /// <summary>
        /// 打开跳转页面
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string OpenMarketPage(string url, PromotPlatformType platformType)
        {
            url = CheckTargetUrl(url, platformType);
            // Only null or empty input gives an empty result here, because an unrecognised link
            // comes back unchanged.
            if (!string.IsNullOrEmpty(url))
            {
                PromotDebug.Log(url);
                Application.OpenURL(url);
            }
            return url;
        }

        /// <summary>
        /// 从路径获取Id或者包名
        /// 1. app路径 https://play.google.com/store/apps/details?id=com.example.game -> com.example.game
        /// 2. 包名 com.example.game -> com.example.game
        /// 3. 开发者 https://play.google.com/store/apps/developer?id=Example+Studio -> Example+Studio
        /// </summary>
        /// <param name="appOrPublisherUrl"></param>
        /// <returns></returns>
        public static string GetTargetId(string appOrPublisherUrl, PromotPlatformType platformType)
        {
            // A link with no known header comes back unchanged, so a bare package name returns
            // itself. Null or empty input gives an empty string.
            var limitation = PromotUrlKeys.GetPromotUrlKeys(platformType);
            return limitation.GetTargetId(appOrPublisherUrl);
        }

        /// <summary>
        /// 检查及转换目标路径
        /// 1. app路径 https://play.google.com/store/apps/details?id=com.example.game -> market://details?id=com.example.game
        /// 2. 开发者 https://play.google.com/store/apps/developer?id=Example+Studio -> market://search?q=pub:Example+Studio
        /// </summary>
        /// <param name="appOrPublisherUrl"></param>
        static string CheckTargetUrl(string appOrPublisherUrl, PromotPlatformType platformType)
        {
            // Application.isEditor picks the browser form when running in the editor and the
            // store-scheme form on a device.
            return CheckTargetUrl(appOrPublisherUrl, platformType, Application.isEditor);
        }

        /// <summary>
        /// 检查及转换目标路径
        /// </summary>
        /// <param name="appOrPublisherUrl"></param>
        static string CheckTargetUrl(string appOrPublisherUrl, PromotPlatformType platformType, bool requireBrowerUrl)
        {
            var limitation = PromotUrlKeys.GetPromotUrlKeys(platformType);
            return limitation.CheckTargetUrl(appOrPublisherUrl, requireBrowerUrl);
        }

        /// <summary>
        /// 查看目标是否已安装
        /// </summary>
        /// <returns></returns>
        public static bool IsInstalled(PromotResponseBodyGameInfo gameInfo)
        {
            // Only Android is checked; every other platform returns false.
            bool flag = false;
            switch (GetTargetPromotPlatform())
            {
                case PromotPlatformType.Android:
                    var gameBundleIdOrUrl = GetTargetId(gameInfo.url, PromotPlatformType.Android);
                    if (!string.IsNullOrEmpty(gameBundleIdOrUrl))
                    {
                        try
                        {
                            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                            AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
                            AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
                            // getLaunchIntentForPackage returns null when the package is not
                            // installed or has no launcher entry, so a non-null intent is read as
                            // installed.
                            AndroidJavaObject launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", gameBundleIdOrUrl);
                            flag = launchIntent != null;
                        }
                        catch (Exception e)
                        {
                            // Any bridge exception is swallowed and leaves flag false. It is
                            // logged only outside the editor.
                            if (!Application.isEditor)
                            {
                                PromotDebug.Log(e.Message ?? "");
                            }
                        }
                        if (flag)
                        {
                            PromotDebug.Log(gameBundleIdOrUrl + " has Installed");
                        }
                    }
                    else
                    {
                        PromotDebug.LogError("Empty Bundle");
                    }
                    break;
            }
            return flag;
        }

        /// <summary>
        /// 获取目标平台
        /// </summary>
        /// <returns></returns>
        public static PromotPlatformType GetTargetPromotPlatform()
        {
            return PromotSystemManagers.Instance().platform;
        }

        /// <summary>
        /// One platform's URL vocabulary: a store-scheme prefix, a browser prefix, and the headers
        /// that come before an app id, a publisher id and a publisher name in browser and app-store
        /// form.
        /// </summary>
        class PromotUrlKeys
        {
            /// <summary>
            /// Shared by all lookups and filled once by CheckPlatformUrlKeys on the first request.
            /// </summary>
            static List<PromotUrlKeys> urlKeys = new List<PromotUrlKeys>();
            PromotPlatformType platformType;
            public string appUrlIdHeader;
            public string publisherUrlIdHeader;
            public string publisherBrowerUrlNameHeader;
            public string publisherAppStoreUrlNameHeader;

            public string appStoreUrlStart;
            public string browerUrlStart;

            public override string ToString()
            {
                return string.Format("[{0}, {1}, {2}, {3}, {4}, {5}, {6}]", platformType, appUrlIdHeader, publisherUrlIdHeader,
                publisherAppStoreUrlNameHeader, publisherBrowerUrlNameHeader, appStoreUrlStart, browerUrlStart);
            }

            public PromotUrlKeys(PromotPlatformType platformType, string appUrlIdHeader, string publisherUrlIdHeader, string publisherAppStoreUrlNameHeader, string publisherBrowerUrlNameHeader, string appStoreUrlStart, string browerUrlStart)
            {
                this.platformType = platformType;
                this.appUrlIdHeader = appUrlIdHeader;
                this.publisherUrlIdHeader = publisherUrlIdHeader;
                this.publisherAppStoreUrlNameHeader = publisherAppStoreUrlNameHeader;
                this.publisherBrowerUrlNameHeader = publisherBrowerUrlNameHeader;
                this.appStoreUrlStart = appStoreUrlStart;
                this.browerUrlStart = browerUrlStart;
            }

            public string GetTargetId(string appOrPublisherUrl)
            {
                bool isApp = false;
                bool isPublisherName = false;
                bool isPublisherId = false;
                string resultId = "";
                GetTargetId(appOrPublisherUrl, ref isApp, ref isPublisherName, ref isPublisherId, ref resultId);
                return resultId;
            }

            /// <summary>
            /// Returns false both for empty input and for a link with no known header. In the
            /// second case resultId is set to the whole input, so callers still get something
            /// usable.
            /// </summary>
            public bool GetTargetId(string appOrPublisherUrl, ref bool isApp, ref bool isPublisherName, ref bool isPublisherId, ref string resultId)
            {
                bool successFlag = true;
                resultId = "";
                int index = 1;
                isPublisherName = false;
                isPublisherId = false;
                isApp = false;
                if (string.IsNullOrEmpty(appOrPublisherUrl))
                {
                    successFlag = false;
                    PromotDebug.LogError("Empty appOrPublisherUrl");
                    return successFlag;
                }

                // Headers are tried in a fixed order and the first match wins, since
                // ContainHeaderAndTrim resets resultId to null on a miss. On Android,
                // .../developer?id=Example+Studio misses "details?id=", then matches
                // "developer?id=", which gives Example+Studio as a publisher name.
                if (string.IsNullOrEmpty(resultId))
                {
                    ContainHeaderAndTrim(appOrPublisherUrl, ref resultId, ref index, ref isApp, appUrlIdHeader);
                }

                if (string.IsNullOrEmpty(resultId))
                {
                    ContainHeaderAndTrim(appOrPublisherUrl, ref resultId, ref index, ref isPublisherName, publisherBrowerUrlNameHeader);
                }

                // IOS has empty publisher-name headers, so this check is skipped there and such
                // links fall through to the publisher id header.
                if (string.IsNullOrEmpty(resultId) && !string.IsNullOrEmpty(publisherAppStoreUrlNameHeader))
                {
                    ContainHeaderAndTrim(appOrPublisherUrl, ref resultId, ref index, ref isPublisherName, publisherAppStoreUrlNameHeader);
                }

                if (string.IsNullOrEmpty(resultId))
                {
                    ContainHeaderAndTrim(appOrPublisherUrl, ref resultId, ref index, ref isPublisherId, publisherUrlIdHeader);
                }

                if (string.IsNullOrEmpty(resultId))
                {
                    successFlag = false;
                    PromotDebug.LogError("Unknow Type Url:  " + appOrPublisherUrl + " --> with : " + ToString());
                    resultId = appOrPublisherUrl;
                }

                return successFlag;
            }

            public string CheckTargetUrl(string appOrPublisherUrl)
            {
                return CheckTargetUrl(appOrPublisherUrl, Application.isEditor);
            }

            public string CheckTargetUrl(string appOrPublisherUrl, bool requireBrowerUrl)
            {
                bool isApp = false;
                bool isPublisherName = false;
                bool isPublisherId = false;
                string resultId = "";
                if (GetTargetId(appOrPublisherUrl, ref isApp, ref isPublisherName, ref isPublisherId, ref resultId))
                {
                    // On Android a publisher id always uses the browser prefix; in every other
                    // case the editor flag decides.
                    string urlStart = requireBrowerUrl || (isPublisherId && platformType == PromotPlatformType.Android) ? browerUrlStart : appStoreUrlStart;
                    string urlHeader = "";
                    if (isApp)
                    {
                        urlHeader = appUrlIdHeader;
                    }
                    else if (isPublisherId)
                    {
                        urlHeader = publisherUrlIdHeader;
                    }
                    else
                    {
                        urlHeader = requireBrowerUrl ? publisherBrowerUrlNameHeader : publisherAppStoreUrlNameHeader;
                    }
                    return urlStart + urlHeader + resultId;
                }
                else
                {
                    // Links that match no header are returned exactly as given.
                    return appOrPublisherUrl;
                }
            }

            static void CheckPlatformUrlKeys()
            {
                // Built once. The constructor takes its headers in a set order, so on Android
                // publisherUrlIdHeader is "dev?id=", the app-store name header is "search?q=pub:"
                // and the browser name header is "developer?id=".
                if (urlKeys.Count == 0)
                {
                    urlKeys.Add(new PromotUrlKeys(PromotPlatformType.Android,
                        "details?id=", "dev?id=", "search?q=pub:", "developer?id=",
                        "market://", "https://play.google.com/store/apps/"));
                    urlKeys.Add(new PromotUrlKeys(PromotPlatformType.IOS,
                        "app/id", "developer/id", "", "",
                        "itms://itunes.apple.com/", "https://itunes.apple.com/"));
                }
            }

            /// <summary>
            /// Linear search by platform. When no entry matches, it logs and returns null.
            /// </summary>
            public static PromotUrlKeys GetPromotUrlKeys(PromotPlatformType platformType)
            {
                CheckPlatformUrlKeys();
                for (int i = 0; i < urlKeys.Count; i++)
                {
                    if (urlKeys[i].platformType == platformType)
                    {
                        return urlKeys[i];
                    }
                }
                PromotDebug.LogError("Didn't find " + platformType + " url keys configure");
                return null;
            }

            /// <summary>
            /// 判断当前是否存在字段, 如果存在获取 字段之后的信息, 注意 PublisherUrl 和 PublisherId 需要判断包含 PublisherUrl
            /// </summary>
            /// <param name="url"></param>
            /// <param name="resultId"></param>
            /// <param name="idHeader"></param>
            /// <returns></returns>
            static bool ContainHeaderAndTrim(string url, ref string resultId, ref int index, ref bool flag, string idHeader)
            {
                // Both outputs are reset first, so a miss leaves resultId null and the caller goes
                // on to the next header.
                flag = false;
                resultId = null;
                // An empty header, as IOS has for publisher names, never matches.
                if (string.IsNullOrEmpty(idHeader))
                {
                    return flag;
                }
                // The match is case-insensitive and uses the last occurrence. What follows the
                // header, up to the next parameter, is taken: "details?id=com.a.b&hl=en" gives
                // "com.a.b".
                index = url.ToUpper().LastIndexOf(idHeader.ToUpper());
                if (index != -1)
                {
                    flag = true;
                    resultId = url.Substring(index + idHeader.Length).Split('&')[0];
                }

                return flag;
            }
        }
    }
}
