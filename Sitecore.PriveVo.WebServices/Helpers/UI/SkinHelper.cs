/*
 * Resolves visual skins for the client from skin items in the core database and packs them into
 * SkinItem objects. GetUserSkinID chooses the skin from the user's profile or from the configured
 * default. GetSkin loads that item for a named user, and GetAllSkins lists the skins under the
 * configured skins folder. All three read with security disabled and share InitSkin. InitSkin
 * accepts only items of the "skin item" template and copies their settings, background image bytes
 * and skin assembly file into the result.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Skin;
using Sitecore.PriveVo.PublishingEngine;
using Sitecore.PriveVo.WebServices.Configuration;
using Sitecore.Resources.Media;
using Sitecore.Security.Accounts;
using Sitecore.SecurityModel;

namespace Sitecore.PriveVo.WebServices.Helpers.UI
{
    /// <summary>
    /// The skin helper.
    /// </summary>
    public class SkinHelper
    {
        #region Public methods

        /// <summary>
        /// Gets the user skin ID.
        /// </summary>
        /// <param name="userItem">The user item.</param>
        /// <returns>
        /// The get user skin ID.
        /// </returns>
        public static ID GetUserSkinID(User userItem)
        {
            Item selectedItem = null;
            var myBase = Factory.GetDatabase(SilverlightConfigHandler.CommonSettings.CoreDatabase);

			using (new SecurityDisabler())
			{
				// A non-empty profile value always wins. If it points at a missing or non-skin
				// item, the result is ID.Null and the configured default is not tried.
				if (userItem != null && !string.IsNullOrEmpty(userItem.Profile["Skin"]))
				{
					selectedItem = myBase.GetItem(userItem.Profile["Skin"]);
				}
				else if (!string.IsNullOrEmpty(SilverlightConfigHandler.CommonSettings.DefaultSkinID))
				{
					selectedItem = myBase.GetItem(SilverlightConfigHandler.CommonSettings.DefaultSkinID);
				}

				// The template name is compared in lower case, so "Skin Item" also matches.
				if (selectedItem != null && selectedItem.TemplateName.ToLower() == "skin item")
				{
					return selectedItem.ID;
				}
			}
        	
        	return ID.Null;
        }

        /// <summary>
        /// Gets the skin.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <returns>
        /// An instance of SkinItem
        /// </returns>
        public static SkinItem GetSkin(string userName)
        {
            User user = UserHelper.GetUser(userName);
            var skinItemID = GetUserSkinID(user);
            var myBase = Factory.GetDatabase(SilverlightConfigHandler.CommonSettings.CoreDatabase);

            using (new SecurityDisabler())
            {
                // ID.Null means no usable skin was found, so null is returned instead of a
                // SkinItem.
                if (!skinItemID.IsNull)
                {
                    var skinItem = myBase.GetItem(skinItemID);

                    return InitSkin(skinItem);
                }
            }

            return null;
        }

        /// <summary>
        /// Gets all skins.
        /// </summary>
        /// <returns>
        /// The get all skins.
        /// </returns>
        public static List<SkinItem> GetAllSkins()
        {
            List<SkinItem> skins = new List<SkinItem>();
            var myBase = Factory.GetDatabase(SilverlightConfigHandler.CommonSettings.CoreDatabase);

            using (new SecurityDisabler())
            {
                Item skinRoot = myBase.GetItem(SilverlightConfigHandler.CommonSettings.SkinsPath);

                if (skinRoot != null)
                {
                    // Children of other templates come back null from InitSkin and are left out of
                    // the list.
                    foreach (Item oneSkinItem in skinRoot.Children)
                    {
                        var skin = InitSkin(oneSkinItem);

                        if (skin != null)
                        {
                            skins.Add(skin);
                        }
                    }
                }
            }

            return skins;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Inits the skin.
        /// </summary>
        /// <param name="skinItem">The skin item.</param>
        /// <returns>
        /// The init skin.
        /// </returns>
        private static SkinItem InitSkin(Item skinItem)
        {
            // A null return marks an item that is not a skin; both callers rely on this check.
            if (skinItem == null || !skinItem.TemplateName.ToLower().Equals("skin item"))
            {
                return null;
            }

            SkinItem skin = new SkinItem()
            {
                ID = skinItem.ID.ToGuid(),
                Name = skinItem.Name,
            };

            if (skinItem.Fields["Use Embedded Icons"] != null)
            {
                // Only "1" enables embedded icons; the property is left untouched when the field
                // is absent.
                skin.EmbeddedIcons = skinItem.Fields["Use Embedded Icons"].Value == "1";
            }

            if (skinItem.Fields["Background Image"] != null && !string.IsNullOrEmpty(skinItem.Fields["Background Image"].Value))
            {
                // The field value is taken as the ID of a media item. When no item is found, the
                // background image stays unset.
                var src = skinItem.Database.GetItem(new ID(skinItem.Fields["Background Image"].Value));

				if (src != null)
				{
					Media media = MediaManager.GetMedia((MediaItem)src);
					Stream stream = media.GetStream().Stream;
					byte[] buffer = ItemHelper.BufferStream(stream, 0);

					skin.BackGroundImage = buffer;
				}
            }

        	// The file name comes from the Assembly field and is looked up under the client Skins
        	// folder. When no such file exists, Stream stays unset.
        	string fileName = skinItem.Fields["Assembly"] != null ? skinItem.Fields["Assembly"].Value : string.Empty;
			fileName = SitecoreHelper.MapFile("/PriveVo/ClientBin/Skins/" + fileName);

			if (File.Exists(fileName))
			{
				using (var inputStream = File.OpenRead(fileName))
				{
					// The buffer is sized to the whole file, so the skin assembly file is copied
					// into Stream as raw bytes.
					skin.Stream = new byte[inputStream.Length];
					inputStream.Read(skin.Stream, 0, skin.Stream.Length);
				}
			}

            return skin;
        }

        #endregion
    }
}
