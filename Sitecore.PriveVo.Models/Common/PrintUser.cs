/*
 * A serializable profile of the signed-in user and their session. It can be rebuilt from a flat
 * string dictionary or written back out as one comma-separated text. The dictionary constructor
 * converts each known key into the matching typed property, and ToString emits the same key names.
 * Roles is never filled from the dictionary.
 */
using Sitecore.PriveVo.Models.Skin;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Common
{
    [DataContract]
    public class PrintUser
    {
        /// <summary>
        /// Only this constructor creates a new session id, so each user built this way gets a fresh
        /// random UserSessionId.
        /// </summary>
        public PrintUser()
        {
            UserSessionId = Guid.NewGuid();
        }

        /// <summary>
        /// Keys are matched case-sensitively, and unknown keys are skipped. Keys that are absent
        /// leave their property at its default, including UserSessionId, which stays Guid.Empty
        /// here because this constructor does not call the parameterless one.
        /// </summary>
        public PrintUser(IDictionary<string, string> user)
        {
            foreach (string key in user.Keys)
            {
                switch (key)
                {
                    case "UserId":
                        UserId = user[key];
                        break;
                    case "UserName":
                        UserName = user[key];
                        break;
                    case "FullName":
                        FullName = user[key];
                        break;
                    case "IsAdmin":
                        // Convert.ToBoolean accepts "True" or "false" in any case and returns
                        // false for null. Any other text throws a FormatException and ends
                        // construction.
                        IsAdmin = Convert.ToBoolean(user[key]);
                        break;
                    case "IsAuthenticated":
                        IsAuthenticated = Convert.ToBoolean(user[key]);
                        break;
                    case "MediaStartPath":
                        MediaStartPath = user[key];
                        break;
                    case "ImagesStartPath":
                        ImagesStartPath = user[key];
                        break;
                    case "ProjectsStartPath":
                        ProjectsStartPath = user[key];
                        break;
                    case "Email":
                        Email = user[key];
                        break;
                    case "ContentLanguage":
                        ContentLanguage = user[key];
                        break;
                    case "Skin":
                        // The literal text "NULL" means no skin, so Skin stays null.
                        if (user[key] == "NULL")
                            break;
                        // The skin carries only its ID; every other SkinItem member stays at its
                        // default. Text that is not a valid Guid makes the Guid constructor throw
                        // a FormatException.
                        SkinItem userSkin = new SkinItem();
                        userSkin.ID = new Guid(user[key]);
                        this.Skin = userSkin;
                        break;

                    case "UserSessionId":
                        // Replaces the default Guid.Empty with the caller's session id, and throws
                        // a FormatException on text that is not a Guid.
                        UserSessionId = new Guid(user[key]);
                        break;
                    default:
                        break;
                }
            }
        }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public Boolean IsAdmin { get; set; }

        [DataMember]
        public Boolean IsAuthenticated { get; set; }

        [DataMember]
        public string MediaStartPath { get; set; }

        [DataMember]
        public string ImagesStartPath { get; set; }

        [DataMember]
        public string ProjectsStartPath { get; set; }

        [DataMember]
        public List<string> Roles { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string ContentLanguage { get; set; }

        [DataMember]
        public SkinItem Skin { get; set; }

        [DataMember]
        public Guid UserSessionId { get; set; }

        public override string ToString()
        {
            // Roles is always written as the literal NULL, whatever the list holds. Skin is
            // written as its ID or as NULL, and the booleans appear as True or False.
            return "UserId=" + this.UserId + ",UserName=" + this.UserName + ",FullName=" + this.FullName + ",IsAdmin=" + this.IsAdmin +
                ",IsAuthenticated=" + this.IsAuthenticated + ",MediaStartPath=" + this.MediaStartPath + ",ImagesStartPath=" + this.ImagesStartPath +
                ",ProjectsStartPath=" + this.ProjectsStartPath + ",Roles=NULL ,Email=" + this.Email + ",ContentLanguage=" + this.ContentLanguage + ",Skin="
                + (this.Skin != null ? this.Skin.ID.ToString() : "NULL") + ",UserSessionId=" + this.UserSessionId.ToString();
        }
    }
}
