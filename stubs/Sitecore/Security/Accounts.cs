// Stand-in for Sitecore's accounts (Sitecore.Security.Accounts, Sitecore.Security.Domains): users and
// roles are ASP.NET membership users and roles named "domain\name"; profiles live in the users file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Web.Security;
using Sitecore.Common;
using Sitecore.Configuration;
using Sitecore.Security;
using Sitecore.Security.Domains;

namespace Sitecore.Security.Accounts
{
  public enum AccountType
  {
    Unknown,
    User,
    Role
  }

  // A user or a role, named "domain\name".
  public abstract class Account
  {
    public abstract string Name { get; }

    public abstract AccountType AccountType { get; }

    public Domain Domain
    {
      get { return Name.Contains("\\") ? Factory.GetDomain(Name.Substring(0, Name.IndexOf('\\'))) : null; }
    }

    // A role is its name; a user is null when no such user exists.
    public static Account FromName(string name, AccountType accountType)
    {
      return accountType == AccountType.Role ? new Role(name) : (Account)User.FromName(name, false);
    }
  }

  public class User : Account, IPrincipal
  {
    internal User(string name, bool isAuthenticated)
    {
      this.name = name;
      IsAuthenticated = isAuthenticated;
      Profile = new UserProfile(name);
    }

    private readonly string name;

    public override string Name
    {
      get { return name; }
    }

    public override AccountType AccountType
    {
      get { return AccountType.User; }
    }

    public string LocalName
    {
      get { return Name.Substring(Name.IndexOf('\\') + 1); }
    }

    public bool IsAuthenticated { get; private set; }

    public IIdentity Identity
    {
      get { return new GenericIdentity(IsAuthenticated ? Name : string.Empty); }
    }

    public bool IsAdministrator
    {
      get { return Profile.IsAdministrator; }
    }

    public IEnumerable<Role> Roles
    {
      get { return Exists(Name) ? System.Web.Security.Roles.GetRolesForUser(Name).Select(r => new Role(r)) : Enumerable.Empty<Role>(); }
    }

    public UserProfile Profile { get; private set; }

    public bool IsInRole(string role)
    {
      return Roles.Any(r => string.Equals(r.Name, role, StringComparison.OrdinalIgnoreCase));
    }

    public bool IsInRole(Role role)
    {
      return role != null && IsInRole(role.Name);
    }

    public static bool Exists(string userName)
    {
      return Membership.GetUser(userName) != null;
    }

    // Null when no such user exists.
    public static User FromName(string userName, bool isAuthenticated)
    {
      var user = Membership.GetUser(userName);
      return user != null ? new User(user.UserName, isAuthenticated) : null;
    }
  }

  public class Role : Account
  {
    private readonly string name;

    internal Role(string name)
    {
      this.name = name;
    }

    public override string Name
    {
      get { return name; }
    }

    public override AccountType AccountType
    {
      get { return AccountType.Role; }
    }
  }

  // A user's profile: its changes are kept until Save writes them to the users file.
  public class UserProfile
  {
    private readonly string userName;
    private readonly Dictionary<string, string> changes = new Dictionary<string, string>();
    private string email;

    internal UserProfile(string userName)
    {
      this.userName = userName;
    }

    public string Email
    {
      get
      {
        if (email != null)
          return email;
        var user = Membership.GetUser(userName);
        return user != null ? user.Email ?? string.Empty : string.Empty;
      }
      set { email = value; }
    }

    public string FullName
    {
      get { return this["FullName"]; }
      set { this["FullName"] = value; }
    }

    public string ContentLanguage
    {
      get { return this["ContentLanguage"]; }
      set { this["ContentLanguage"] = value; }
    }

    /// <summary>
    /// Read-only in this stub, as is StartUrl below; Sitecore's UserProfile lets both be set and
    /// saved.
    /// </summary>
    public string ClientLanguage
    {
      get { return this["ClientLanguage"]; }
    }

    public string StartUrl
    {
      get { return this["StartUrl"]; }
    }

    public bool IsAdministrator
    {
      get { return this["IsAdministrator"] == "true"; }
    }

    public string this[string property]
    {
      get
      {
        string value;
        if (changes.TryGetValue(property, out value))
          return value;
        return UserStore.Current != null ? UserStore.Current.GetProperty(userName, property) : string.Empty;
      }
      set { changes[property] = value ?? string.Empty; }
    }

    public void SetCustomProperty(string property, string value)
    {
      this[property] = value;
    }

    public void Save()
    {
      if (UserStore.Current == null)
        return;
      var attributes = new Dictionary<string, string>();
      if (email != null)
        attributes["email"] = email;
      UserStore.Current.Update(userName, attributes, changes);
      changes.Clear();
      email = null;
    }
  }

  // Makes a user the context user until disposed.
  public class UserSwitcher : Switcher<User>
  {
    public UserSwitcher(User user) : base(user)
    {
    }

    public UserSwitcher(string userName, bool isAuthenticated) : this(User.FromName(userName, isAuthenticated))
    {
    }
  }

  public static class UserManager
  {
    public static IFilterable<User> GetUsers()
    {
      int total;
      return new Filterable<User>(Membership.GetAllUsers(0, int.MaxValue, out total).Cast<MembershipUser>().Select(u => new User(u.UserName, false)));
    }
  }
}

namespace Sitecore.Security
{
  using Sitecore.Security.Accounts;

  public static class SecurityUtility
  {
    // Whether some user holds a role of that name.
    public static bool IsRole(string name)
    {
      return UserManager.GetUsers().Any(u => u.IsInRole(name));
    }
  }
}

namespace Sitecore.Security.Domains
{
  using Sitecore.Security.Accounts;

  // A domain listed in <sitecore><domains>.
  public class Domain
  {
    internal Domain(string name)
    {
      Name = name;
    }

    public string Name { get; private set; }

    public User GetAnonymousUser()
    {
      return new User(Name + "\\Anonymous", false);
    }

    // The users named "domain\name" of this domain.
    public IEnumerable<User> GetUsers()
    {
      return UserManager.GetUsers().Where(u => u.Name.StartsWith(Name + "\\", StringComparison.OrdinalIgnoreCase));
    }
  }
}

namespace Sitecore.Common
{
  public interface IFilterable<T> : IEnumerable<T>
  {
  }

  internal class Filterable<T> : List<T>, IFilterable<T>
  {
    public Filterable(IEnumerable<T> items) : base(items)
    {
    }
  }
}
