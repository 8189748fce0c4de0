using Sitecore.Configuration;
using Sitecore.SecurityModel;
using System;
using System.Text;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Security.AccessControl;
using Sitecore.Security.Accounts;
using Sitecore.PriveVo.WebServices.Logging;
using Sitecore.PriveVo.Configuration;
using Sitecore.PriveVo.Models.Common;

namespace Sitecore.PriveVo.WebServices.Helpers
{
	/// <summary>
	/// Implementes the executing logic for the various operations needed in managing security in the Sitecore tree,
	/// with regard to access control - rules of administration over the sitecore structure. These rules extend to the
	/// extent provided in the allowable template settings for a context app template and context profile item.
	/// </summary>
	public class SecurityHelper
	{
		#region Public Methods

		/// <summary>
		/// Call the Sitecore Core API to enact the setting of role rights on a target item.
		/// </summary>
		public static void SetItemRights(string itemID, string userRoles, string userName)
		{
			// With no roles, the rights go to userName. Otherwise they go to each '-'-separated
			// name, and userName is not used.
			if (string.IsNullOrEmpty(userRoles))
			{
				SetUserRightsForItem(itemID, userName, "allow");
				return;
			}

			string[] parserUserRoles = userRoles.Split('-');

			foreach (string userName1 in parserUserRoles)
			{
				SetUserRightsForItem(itemID, userName1, "allow");
			}
		}

		/// <summary>
		/// Grants or denies read, write, delete, create and rename on the item itself only
		/// (Entity). Only "allow" and "deny" change anything. Names that IsRole accepts resolve as
		/// roles, all others as users. A missing item or account returns silently.
		/// </summary>
		public static void SetUserRightsForItem(string itemID, string userName, string accessPermission)
		{
			Database db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
			
			Item item = db.GetItem(itemID);

			Account account = Security.SecurityUtility.IsRole(userName) ?
				Account.FromName(userName, AccountType.Role) :
				UserHelper.GetUser(userName);

			if (account == null || item == null)
			{
				// Error invalid arguments - cannot assign null user or no item to a null item
				return;
			}

			AccessRightCollection accessRights = new AccessRightCollection
			{
				AccessRight.ItemRead,
				AccessRight.ItemWrite,
				AccessRight.ItemDelete,
				AccessRight.ItemCreate,
				AccessRight.ItemRename,
			};

			foreach (AccessRight right in accessRights)
			{
				switch (accessPermission)
				{
					case "allow":
						SetRight(
							item,
							account,
							right,
							AccessPermission.Allow,
							PropagationType.Entity
						);
						break;
					case "deny":
						SetRight(
							item,
							account,
							right,
							AccessPermission.Deny,
							PropagationType.Entity
						);
						break;
				}
			}
		}

		/// <summary>
		/// A null flag leaves that right untouched. true and false set Allow and Deny. inherit
		/// extends each rule to the item's descendants. Exceptions are logged, not thrown.
		/// </summary>
		public static void SetUserRightsForItem(Guid itemID, string userName, bool? read, bool? write, bool? delete, bool? create, bool? rename, bool inherit)
		{
			try
			{
				Database db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

				Item item = db.GetItem(new ID(itemID));
				
				Account account = Security.SecurityUtility.IsRole(userName) ?
					Account.FromName(userName, AccountType.Role) :
					UserHelper.GetUser(userName);

				if (account == null || item == null)
				{
					// Error invalid arguments - cannot assign null user or no item to a null item
					return;
				}

				// Any is split into an Entity rule and a Descendants rule by the private SetRight.
				PropagationType proType = inherit
					? PropagationType.Any
					: PropagationType.Entity;
				if (read.HasValue)
					SetRight(item, account, AccessRight.ItemRead, (read.Value ? AccessPermission.Allow : AccessPermission.Deny), proType);
				if (write.HasValue)
					SetRight(item, account, AccessRight.ItemWrite, (write.Value ? AccessPermission.Allow : AccessPermission.Deny), proType);
				if (delete.HasValue)
					SetRight(item, account, AccessRight.ItemDelete, (delete.Value ? AccessPermission.Allow : AccessPermission.Deny), proType);
				if (create.HasValue)
					SetRight(item, account, AccessRight.ItemCreate, (create.Value ? AccessPermission.Allow : AccessPermission.Deny), proType);
				if (rename.HasValue)
					SetRight(item, account, AccessRight.ItemRename, (rename.Value ? AccessPermission.Allow : AccessPermission.Deny), proType);
			}
			catch (Exception ex)
			{
				LoggingManager.DesktopLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
			}
		}

		/// <summary>
		/// Runs with security disabled, so the caller's own rights do not limit the change. Only
		/// users are resolved here, not roles. Returns "error" for a missing user or item, "Cannot
		/// apply right", an exception message, or "Rules: " followed by the right names joined with
		/// no separator.
		/// </summary>
		public static string SetRight(Guid itemID, string userName, string rightName)
		{
			using (var securityDisabler = new SecurityDisabler())
			{
				Account account = UserHelper.GetUser(userName);

				Database db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

				Item item = db.GetItem(new ID(itemID));

				if (account == null || item == null)
				{
					return "error";
				}

				AccessRuleCollection rules = item.Security.GetAccessRules();

				// Test whether there is already a right set on this item
				StringBuilder currentRules = new StringBuilder();
				currentRules.Append("Rules: ");
				// Matches on the right name and account name. If a rule already exists, nothing is
				// written and the current rules are listed.
				AccessRule rule = rules.Find(s => (s.AccessRight.Name == rightName && s.Account != null && s.Account.Name == account.Name));
				if (rule != null)
				{
					foreach (AccessRule accessRule in rules)
					{
						currentRules.Append(accessRule.AccessRight.Name);
					}
				}
				else
				{
					try
					{
						AccessRight right = new AccessRight(rightName);
						AccessRight right1  = AccessRight.FromName(rightName);

						// Check whether the access right applies to the item
						if (!right.AppliesTo(item))
						{
							return "Cannot apply right";
						}

						rules.Helper.AddAccessPermission(account,
														   right,
														   PropagationType.Any,
														   AccessPermission.Allow);


						// Save the changes to the access rules
						item.Security.SetAccessRules(rules);

						AccessRuleCollection newRules = item.Security.GetAccessRules();
						foreach (AccessRule accessRule in newRules)
						{
							currentRules.Append(accessRule.AccessRight.Name);
						}
						
					}
					catch (Exception exc)
					{
						return exc.Message;
					}

				}
				return currentRules.ToString();
			}
		}

		/// <summary>
		/// Check whether the user is an administrator.
		/// </summary>
		/// <param name="userItem">User to check</param>
		/// <returns>Whether this is an admin</returns>
		[System.Obsolete]
		public static bool IsAdmin(User userItem)
		{
			if (userItem.IsAdministrator)
				return true;

			return false;
		}


		/// <summary>
		/// Handler for assigning the rights to the target user item relative whether the target item is or not the root item. Root item
		/// privelges specific to a site are always denied, i.e. Rename and Delete, while the users rights within the PriveVo module
		/// are determined by the user on the target item.
		/// </summary>
		public static void SecurityAssignments(BasePrintItem hostItem, Item item, User userItem, Item rootItem)
		{
			// A null rootItem makes every item count as non-root.
			if (rootItem != null && item.ID == rootItem.ID)
				GetRootItemRights(hostItem, item, userItem);
			else
				AssignRights(hostItem, item, userItem);
		}

		/// <summary>
		/// Handler for assigning the rights to the target user item relative whether the target item is or not the root item. Root item
		/// privelges specific to a site are always denied, i.e. Rename and Delete, while the users rights within the PriveVo module
		/// are determined by the user on the target item.
		/// </summary>
		public static void SecurityAssignments(BasePrintItem hostItem, Item item, User userItem, string rootPath)
		{
			if(ItemHelper.IsRootItem(item, rootPath))
				GetRootItemRights(hostItem, item, userItem);
			else
				AssignRights(hostItem, item, userItem);
		}

		/// <summary>
		/// Handler for assigning the rights of the user on the target item to the host item.
		/// </summary>
		public static void SecurityAssignments(BasePrintItem hostItem, Item item, User userItem)
		{
			AssignRights(hostItem, item, userItem);
		}

		/// <summary>
		/// Encapsulate the translation of the Sitecore Security Account item on the target item into an expression of the user priveleges
		/// within the PriveVo context of the sitecore tree relative to the target item. If set on the root item, these are all off 
		/// in the matter of rename and delete. In all other cases, this method can be used.
		/// </summary>
		public static void GetRootItemRights(BasePrintItem hostItem, Item item, User user)
		{
			// AssignRights must run first, or it would overwrite these two flags. Administrators
			// also lose rename and delete on the root.
			AssignRights(hostItem, item, user);
			hostItem.AllowRename = false;
			hostItem.AllowDelete = false;
		}

		#endregion

		#region Nonpublic Methods

		/// <summary>
		/// Encapsulate the translation of an expression of user rights into the user item PriveVo package environment
		/// </summary>
		protected static void AssignRights(BasePrintItem hostItem, Item item, User userItem)
		{
			
			// A null item leaves every flag on hostItem unchanged. userItem must not be null.
			if (item == null)
				return;
			// Administrators get all five flags without consulting the item's access rules.
			if (userItem.IsAdministrator)
			{
				hostItem.AllowCreate = true;
				hostItem.AllowDelete = true;
				hostItem.AllowRead = true;
				hostItem.AllowRename = true;
				hostItem.AllowWrite = true;
			}
			else
			{
				//assuming that when an item is created the proper rights are initially created using SetUserRightsForItem
				
				hostItem.AllowRead = item.Security.CanRead(userItem);
				hostItem.AllowWrite = item.Security.CanWrite(userItem);
				hostItem.AllowRename = item.Security.CanRename(userItem);
				hostItem.AllowCreate = item.Security.CanCreate(userItem);
				hostItem.AllowDelete = item.Security.CanDelete(userItem);
			}
			
		}

		/// <summary>
		/// Call out to the Sitecore.Core method to create the proper setting of the target item against the target user assigned to specific
		/// rights expressed in thepackage as roles or rights.
		/// </summary>
		private static void SetRight(Item item, Account account, AccessRight right, AccessPermission rightState, PropagationType propagationType)
		{
			// Removes the existing rules for this account and right before adding new ones, so
			// entries never pile up or conflict. Any removes them under every propagation type.
			// With NotSet, only the removal happens, which clears the right.
			AccessRuleCollection rules = item.Security.GetAccessRules();

			if (propagationType == PropagationType.Any)
			{
				rules.Helper.RemoveExactMatches(account, right);
			}
			else
			{
				rules.Helper.RemoveExactMatches(account, right, propagationType);
			}

			if (rightState != AccessPermission.NotSet)
			{
				if (propagationType == PropagationType.Any)
				{
					// Any is stored as two rules, one for the item and one for its descendants.
					rules.Helper.AddAccessPermission(account, right, PropagationType.Entity, rightState);
					rules.Helper.AddAccessPermission(account, right, PropagationType.Descendants, rightState);
				}
				else
				{
					rules.Helper.AddAccessPermission(account, right, propagationType, rightState);
				}
				
			}

			// Changes to the collection take effect only when written back here.
			item.Security.SetAccessRules(rules);
		}
		#endregion
	}
}
