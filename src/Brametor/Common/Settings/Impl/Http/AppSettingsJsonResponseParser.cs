/*
 * Flattens a settings JSON document into one object for the current platform and device. A root
 * key naming this platform ("ios" or "android") has its contents lifted to the root. Within it, a
 * key naming this device form ("phone" or "tablet") is lifted one level further. Sections for the
 * other platform or device are dropped. Keys from different levels merge by
 * AddElementToRootJsonObject, and the result is returned re-encoded as a JSON string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Brametor.Common.Vendor.JSON;
using QuaneLio.Common.App;

namespace Brametor.Common.Settings.Impl.Http
{
    public class AppSettingsJsonResponseParser
    {
        #region Members
        /// <summary>
        /// These hold section names, not settings keys: the constructor fills them from the
        /// platform and the device type.
        /// </summary>
        readonly IList<string> platformsToAdd;
        readonly IList<string> platformsToIgnore;
        readonly IList<string> devicesToAdd;
        readonly IList<string> devicesToIgnore;

        #endregion

        #region Methods
        public AppSettingsJsonResponseParser(Platform platform, QuaneLio.Common.App.DeviceType device)
        {
            if (platform == Platform.IOS)
            {
                this.platformsToAdd = new List<string>() { "ios" };
                this.platformsToIgnore = new List<string>() { "android" };
            }
            else if (platform == Platform.Android)
            {
                this.platformsToAdd = new List<string>() { "android" };
                this.platformsToIgnore = new List<string>() { "ios" };
            }

            if (device == QuaneLio.Common.App.DeviceType.Tablet)
            {
                this.devicesToAdd = new List<string>() { "tablet" };
                this.devicesToIgnore = new List<string> { "phone" };
            }
            else
            {
                this.devicesToAdd = new List<string> { "phone" };
                this.devicesToIgnore = new List<string> { "tablet" };
            }
        }

        public string Parse(string jsonResponse)
        {
            // A null or empty response falls through to the "{}" result.
            if (!string.IsNullOrEmpty(jsonResponse))
            {
                try
                {
                    Hashtable rootJsonObject = (Hashtable)JSON.JsonDecode(jsonResponse);
                    Hashtable filteredJsonObject = new Hashtable();

                    // The device's keys are merged first, then the platform's, then the root's; when keys
                    // collide, the first wins (or comes first in a list), so the more specific one wins.
                    foreach (string rootKey in rootJsonObject.Keys.Cast<string>().OrderBy(key => !platformsToAdd.Contains(key)))
                    {
                        // Check if the content/object should be ignored. Ex: Ignore Android content if platform is iOS.
                        if (platformsToIgnore.Contains(rootKey))
                        {
                            continue;
                        }

                        if (platformsToAdd.Contains(rootKey))
                        {
                            // Extract the content.
                            Hashtable platformJsonObject = rootJsonObject[rootKey] as Hashtable;
                            // OrderBy sorts false before true, so the device key, like the
                            // platform key in the loop above, is visited before its siblings.
                            foreach (string platformKey in platformJsonObject.Keys.Cast<string>().OrderBy(key => !devicesToAdd.Contains(key)))
                            {
                                if (devicesToIgnore.Contains(platformKey))
                                {
                                    continue;
                                }

                                if (devicesToAdd.Contains(platformKey))
                                {
                                    // Extract phone/tablet dictionary
                                    Hashtable deviceJsonObject = platformJsonObject[platformKey] as Hashtable;
                                    foreach (string deviceKey in deviceJsonObject.Keys)
                                    {
                                        AddElementToRootJsonObject(filteredJsonObject, deviceKey, deviceJsonObject[deviceKey]);
                                    }
                                }
                                else
                                {
                                    // Ordinary keys inside the platform section are copied as they
                                    // are; a "phone" or "tablet" key at root level is never
                                    // lifted, because only keys inside the platform section are
                                    // checked against the device lists.
                                    AddElementToRootJsonObject(filteredJsonObject, platformKey, platformJsonObject[platformKey]);
                                }
                            }
                        }
                        else
                        {
                            AddElementToRootJsonObject(filteredJsonObject, rootKey, rootJsonObject[rootKey]);
                        }
                    }

                    return JSON.JsonEncode(filteredJsonObject);

                }
                catch (Exception ex)
                {
                    // Any failure, such as a platform or device value that is not an object making
                    // the loop dereference null, is logged and turns the whole result into "{}".
                    Debug.LogException(ex);
                }
            }
            return "{}";
        }

        void AddElementToRootJsonObject(Hashtable root, string key, object value)
        {
            // If the Json root object has the key, in case of an array object, add the extra elements. 
            // If it is not an array object, keep the existing value.
            if (root.ContainsKey(key))
            {
                // Only list values accumulate. On iOS, root "use_cases":[A] with ios
                // "use_cases":[B] yields [B, A], because the platform section is merged first. For
                // any other type, the value merged first is kept.
                if (root[key] is ArrayList && value is ArrayList)
                {
                    var rootList = (ArrayList)root[key];
                    var listToAdd = (ArrayList)value;
                    foreach (var itemToAdd in listToAdd)
                    {
                        rootList.Add(itemToAdd);
                    }
                }
            }
            else
            {
                root.Add(key, value);
            }
        }
        #endregion
    }
}
