// Stand-in for Sitecore's user, role and profile storage: ASP.NET membership and role providers over a
// users file the site ships (attribute usersFile, e.g. "~/App_Data/users.xml"). Passwords are kept as
// clear text. The file:
//   <users>
//     <user name="sitecore\admin" password="..." email="...">
//       <role name="sitecore\PriveVo Users" />
//       <property name="FullName" value="..." />         profile properties: FullName, ContentLanguage,
//     </user>                                              ClientLanguage, StartUrl, IsAdministrator, custom ones
//   </users>
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web.Security;
using System.Xml;
using Sitecore.Configuration;

namespace Sitecore.Security
{
  internal class UserStore
  {
    private static readonly Dictionary<string, UserStore> Stores = new Dictionary<string, UserStore>();
    private readonly string path;
    private readonly XmlDocument document = new XmlDocument();

    private UserStore(string path)
    {
      this.path = path;
      document.Load(path);
    }

    public static UserStore Open(string usersFile)
    {
      var path = ConfigReader.MapPath(usersFile);
      lock (Stores)
      {
        UserStore store;
        if (!Stores.TryGetValue(path, out store))
          Stores[path] = store = new UserStore(path);
        return store;
      }
    }

    // The store of the site's membership provider, if it is this stand-in's.
    public static UserStore Current
    {
      get { var provider = Membership.Provider as FileMembershipProvider; return provider != null ? provider.Store : null; }
    }

    public IEnumerable<XmlElement> Users
    {
      get { return document.DocumentElement.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "user"); }
    }

    public XmlElement Find(string userName)
    {
      return Users.FirstOrDefault(u => string.Equals(u.GetAttribute("name"), userName, StringComparison.OrdinalIgnoreCase));
    }

    public string GetProperty(string userName, string property)
    {
      lock (this)
      {
        var user = Find(userName);
        var node = user == null ? null : user.SelectSingleNode("property[@name='" + property + "']") as XmlElement;
        return node != null ? node.GetAttribute("value") : string.Empty;
      }
    }

    // Writes the changes to the user's attributes and properties back to the file.
    public void Update(string userName, IDictionary<string, string> attributes, IDictionary<string, string> properties)
    {
      lock (this)
      {
        var user = Find(userName);
        if (user == null)
          return;
        foreach (var attribute in attributes)
          user.SetAttribute(attribute.Key, attribute.Value);
        foreach (var property in properties)
        {
          var node = user.SelectSingleNode("property[@name='" + property.Key + "']") as XmlElement;
          if (node == null)
          {
            node = document.CreateElement("property");
            node.SetAttribute("name", property.Key);
            user.AppendChild(node);
          }
          node.SetAttribute("value", property.Value);
        }
        document.Save(path);
      }
    }
  }

  public class FileMembershipProvider : MembershipProvider
  {
    private bool enablePasswordReset;
    private bool enablePasswordRetrieval;

    internal UserStore Store { get; private set; }

    public override void Initialize(string name, NameValueCollection config)
    {
      base.Initialize(name, config);
      Store = UserStore.Open(config["usersFile"]);
      enablePasswordReset = config["enablePasswordReset"] != "false";
      enablePasswordRetrieval = config["enablePasswordRetrieval"] == "true";
    }

    public override string ApplicationName { get; set; }

    public override bool EnablePasswordReset
    {
      get { return enablePasswordReset; }
    }

    public override bool EnablePasswordRetrieval
    {
      get { return enablePasswordRetrieval; }
    }

    /// <summary>
    /// Fixed whatever the configuration says: no question and answer, and passwords kept as clear
    /// text (the password format below). The SQL membership provider reads both from its settings,
    /// and by default it requires the question and hashes the passwords.
    /// </summary>
    public override bool RequiresQuestionAndAnswer
    {
      get { return false; }
    }

    public override MembershipPasswordFormat PasswordFormat
    {
      get { return MembershipPasswordFormat.Clear; }
    }

    /// <summary>
    /// Failed attempts are not counted, so no user is ever locked out. The SQL membership provider
    /// counts them and locks the user out after too many.
    /// </summary>
    public override bool ValidateUser(string username, string password)
    {
      lock (Store)
      {
        var user = Store.Find(username);
        return user != null && !string.IsNullOrEmpty(password) && user.GetAttribute("password") == password;
      }
    }

    public override MembershipUser GetUser(string username, bool userIsOnline)
    {
      lock (Store)
      {
        var user = Store.Find(username);
        // userIsOnline is ignored. Each user comes back approved and not locked out, with every
        // date set to DateTime.MinValue and the name as the provider key. The SQL membership
        // provider reads these values from its tables, keys users by Guid and updates the activity
        // date when userIsOnline is true.
        return user == null ? null : new MembershipUser(Name, user.GetAttribute("name"), user.GetAttribute("name"), user.GetAttribute("email"),
          string.Empty, string.Empty, true, false, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue);
      }
    }

    public override MembershipUser GetUser(object providerUserKey, bool userIsOnline)
    {
      return GetUser((string)providerUserKey, userIsOnline);
    }

    public override bool ChangePassword(string username, string oldPassword, string newPassword)
    {
      if (!ValidateUser(username, oldPassword) || string.IsNullOrEmpty(newPassword))
        return false;
      Store.Update(username, new Dictionary<string, string> { { "password", newPassword } }, new Dictionary<string, string>());
      return true;
    }

    public override string ResetPassword(string username, string answer)
    {
      if (!EnablePasswordReset)
        throw new NotSupportedException("Password reset is not enabled.");
      if (GetUser(username, false) == null)
        throw new MembershipPasswordException("No such user: " + username);
      var password = Membership.GeneratePassword(10, 0);
      Store.Update(username, new Dictionary<string, string> { { "password", password } }, new Dictionary<string, string>());
      return password;
    }

    public override string GetPassword(string username, string answer)
    {
      if (!EnablePasswordRetrieval)
        throw new NotSupportedException("Password retrieval is not enabled.");
      lock (Store)
      {
        var user = Store.Find(username);
        if (user == null)
          throw new MembershipPasswordException("No such user: " + username);
        return user.GetAttribute("password");
      }
    }

    public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
    {
      var users = new MembershipUserCollection();
      List<string> names;
      lock (Store)
        names = Store.Users.Select(u => u.GetAttribute("name")).ToList();
      foreach (var name in names.Skip(pageIndex * pageSize).Take(pageSize))
        users.Add(GetUser(name, false));
      totalRecords = names.Count;
      return users;
    }

    // Users are kept in the users file; these operations are not offered.
    public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status) { throw new NotSupportedException(); }
    public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) { throw new NotSupportedException(); }
    public override void UpdateUser(MembershipUser user) { throw new NotSupportedException(); }
    public override bool UnlockUser(string userName) { throw new NotSupportedException(); }
    public override string GetUserNameByEmail(string email) { throw new NotSupportedException(); }
    public override bool DeleteUser(string username, bool deleteAllRelatedData) { throw new NotSupportedException(); }
    public override int GetNumberOfUsersOnline() { throw new NotSupportedException(); }
    public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
    public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
    /// <summary>
    /// These values are fixed and ignore the configuration. The SQL membership provider reads them
    /// from its settings, by default 5 attempts within a 10-minute window and at least 7 characters
    /// with 1 non-alphanumeric.
    /// </summary>
    public override int MaxInvalidPasswordAttempts { get { return int.MaxValue; } }
    public override int PasswordAttemptWindow { get { return 0; } }
    public override bool RequiresUniqueEmail { get { return false; } }
    public override int MinRequiredPasswordLength { get { return 1; } }
    public override int MinRequiredNonAlphanumericCharacters { get { return 0; } }
    public override string PasswordStrengthRegularExpression { get { return string.Empty; } }
  }

  public class FileRoleProvider : RoleProvider
  {
    private UserStore store;

    public override void Initialize(string name, NameValueCollection config)
    {
      base.Initialize(name, config);
      store = UserStore.Open(config["usersFile"]);
    }

    public override string ApplicationName { get; set; }

    public override string[] GetRolesForUser(string username)
    {
      lock (store)
      {
        var user = store.Find(username);
        return user == null ? new string[0] : user.SelectNodes("role").OfType<XmlElement>().Select(r => r.GetAttribute("name")).ToArray();
      }
    }

    public override bool IsUserInRole(string username, string roleName)
    {
      return GetRolesForUser(username).Contains(roleName, StringComparer.OrdinalIgnoreCase);
    }

    // Roles are kept in the users file; these operations are not offered.
    public override string[] GetUsersInRole(string roleName) { throw new NotSupportedException(); }
    public override bool RoleExists(string roleName) { throw new NotSupportedException(); }
    public override string[] GetAllRoles() { throw new NotSupportedException(); }
    public override void CreateRole(string roleName) { throw new NotSupportedException(); }
    public override bool DeleteRole(string roleName, bool throwOnPopulatedRole) { throw new NotSupportedException(); }
    public override void AddUsersToRoles(string[] usernames, string[] roleNames) { throw new NotSupportedException(); }
    public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames) { throw new NotSupportedException(); }
    public override string[] FindUsersInRole(string roleName, string usernameToMatch) { throw new NotSupportedException(); }
  }
}
