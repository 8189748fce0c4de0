/*
 * Holds a user's profile and session as a data contract. It can be built empty or from a
 * string-to-string dictionary. The parameterless constructor creates a fresh random session GUID.
 * The dictionary constructor assigns only the keys it recognises, so UserSessionId stays
 * Guid.Empty unless the dictionary supplies it. ToString flattens the profile into one
 * comma-separated "Key=value" line.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Common
{
    [DataContract]
    public class PrintUser
    {
        public PrintUser()
        {
            // Each instance built this way gets a new random session id.
            this.UserSessionId = Guid.NewGuid();
        }

        /// <summary>
        /// Keys are matched exactly and case-sensitively, and any unknown key is ignored. Missing
        /// keys leave defaults: null strings, false flags, a null Skin and a Guid.Empty session id.
        /// Roles is never filled here, and a null dictionary throws when Keys is read.
        /// </summary>
        public PrintUser(IDictionary<string, string> user)
        {
            foreach (string key in user.Keys)
            {
                switch (key)
                {
                    case "UserId":
                        this.UserId = user[key];
                        break;
                    case "UserName":
                        this.UserName = user[key];
                        break;
                    case "FullName":
                        this.FullName = user[key];
                        break;
                    case "IsAdmin":
                        // Convert.ToBoolean on a string accepts "True" or "False" in any letter
                        // case and returns false for null. Any other text, such as "1", throws
                        // FormatException.
                        this.IsAdmin = Convert.ToBoolean(user[key]);
                        break;
                    case "IsAuthenticated":
                        this.IsAuthenticated = Convert.ToBoolean(user[key]);
                        break;
                    case "MediaStartPath":
                        this.MediaStartPath = user[key];
                        break;
                    case "ImagesStartPath":
                        this.ImagesStartPath = user[key];
                        break;
                    case "ProjectsStartPath":
                        this.ProjectsStartPath = user[key];
                        break;
					case "Email":
                        this.Email = user[key];
                        break;
                    case "ContentLanguage":
                        this.ContentLanguage = user[key];
                        break;
                    case "Skin":
                        // Only the skin's ID is set, and every other SkinItem member keeps its
                        // default. new Guid throws on null or badly formatted text.
                        this.Skin = new Skin.SkinItem
                        {
                            ID = new Guid(user[key])
                        };
                        break;
                    case "UserSessionId":
                        // Parsed with the same Guid rules, so malformed text aborts construction.
                        this.UserSessionId = new Guid(user[key]);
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
        public bool IsAdmin { get; set; }
        
        [DataMember]
        public bool IsAuthenticated { get; set; }
        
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
        public Skin.SkinItem Skin { get; set; }

        [DataMember]
        public Guid UserSessionId { get; set; }

        public override string ToString()
        {
            // Roles is always printed as "NULL", whatever the list holds. Skin is shown only by
            // its ID, or "NULL" when unset.
            return "UserId=" + this.UserId + ",UserName=" + this.UserName + ",FullName=" + this.FullName +
                ",IsAdmin=" + this.IsAdmin + ",IsAuthenticated=" + this.IsAuthenticated + ",MediaStartPath=" + this.MediaStartPath +
                ",ImagesStartPath=" + this.ImagesStartPath + ",ProjectsStartPath=" + this.ProjectsStartPath + 
                ",Roles=" + "NULL " +
                ",Email=" + this.Email + ",ContentLanguage=" + this.ContentLanguage + ",Skin=" + (this.Skin != null ? this.Skin.ID.ToString() : "NULL") +
                ",UserSessionId=" + this.UserSessionId.ToString(); ;
        }
        
    }
}
