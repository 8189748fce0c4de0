// Stand-in for Sitecore's access rules (Sitecore.Security.AccessControl): the rules of an item's shared
// "__Security" field (format: Sitecore.SecurityModel.AccessCheck), read and written as AccessRule objects.
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Data.Items;
using Sitecore.Security.Accounts;

namespace Sitecore.Security.AccessControl
{
  public enum AccessPermission
  {
    NotSet,
    Allow,
    Deny
  }

  public enum SecurityPermission
  {
    NotSet,
    AllowAccess,
    DenyAccess
  }

  public enum PermissionType
  {
    Access,
    Inheritance
  }

  // The stand-in's rules hold for the item and its descendants alike: every rule reads back as Any.
  public enum PropagationType
  {
    Unknown,
    Entity,
    Descendants,
    Any
  }

  public class AccessRight
  {
    public static readonly AccessRight ItemRead = new AccessRight("item:read");
    public static readonly AccessRight ItemWrite = new AccessRight("item:write");
    public static readonly AccessRight ItemRename = new AccessRight("item:rename");
    public static readonly AccessRight ItemCreate = new AccessRight("item:create");
    public static readonly AccessRight ItemDelete = new AccessRight("item:delete");
    public static readonly AccessRight WorkflowCommandExecute = new AccessRight("workflowCommand:execute");
    public static readonly AccessRight WorkflowStateDelete = new AccessRight("workflowState:delete");
    public static readonly AccessRight WorkflowStateWrite = new AccessRight("workflowState:write");

    private static readonly AccessRight[] Known = { ItemRead, ItemWrite, ItemRename, ItemCreate, ItemDelete, WorkflowCommandExecute, WorkflowStateDelete, WorkflowStateWrite };

    public AccessRight(string name)
    {
      Name = name;
    }

    public string Name { get; private set; }

    // The known right of that name; an unknown name is an error.
    public static AccessRight FromName(string name)
    {
      var right = Known.FirstOrDefault(r => r.Name == name);
      if (right == null)
        throw new ArgumentException("Unknown access right: " + name);
      return right;
    }

    // Item rights apply to every item, workflow rights to workflow states and commands.
    public bool AppliesTo(Item item)
    {
      if (Name.StartsWith("item:"))
        return true;
      return Known.Contains(this) && (item.TemplateName == "State" || item.TemplateName == "Command");
    }

    public override bool Equals(object obj)
    {
      var other = obj as AccessRight;
      return other != null && other.Name == Name;
    }

    public override int GetHashCode()
    {
      return Name.GetHashCode();
    }

    public static bool operator ==(AccessRight a, AccessRight b)
    {
      return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
    }

    public static bool operator !=(AccessRight a, AccessRight b)
    {
      return !(a == b);
    }
  }

  public class AccessRightCollection : List<AccessRight>
  {
  }

  public class AccessRule
  {
    internal AccessRule(Account account, AccessRight accessRight, PropagationType propagationType, SecurityPermission securityPermission)
    {
      Account = account;
      AccessRight = accessRight;
      PropagationType = propagationType;
      SecurityPermission = securityPermission;
    }

    public Account Account { get; private set; }

    public AccessRight AccessRight { get; private set; }

    public PropagationType PropagationType { get; private set; }

    public SecurityPermission SecurityPermission { get; private set; }

    public PermissionType PermissionType
    {
      // Always Access in this stub, since the "+right@account" format read by Parse cannot express
      // anything else; Sitecore's rules can also be of type Inheritance.
      get { return PermissionType.Access; }
    }

    // "+item:read@sitecore\PriveVo Users"; a role unless a user of that name exists; Everyone is a role.
    internal static AccessRule Parse(string text)
    {
      text = text.Trim();
      if (text.Length < 2 || (text[0] != '+' && text[0] != '-') || !text.Contains("@"))
        return null;
      var name = text.Substring(text.IndexOf('@') + 1);
      var account = User.Exists(name) ? (Account)User.FromName(name, false) : Account.FromName(name, AccountType.Role);
      return new AccessRule(account, new AccessRight(text.Substring(1, text.IndexOf('@') - 1)), PropagationType.Any,
        text[0] == '+' ? SecurityPermission.AllowAccess : SecurityPermission.DenyAccess);
    }

    internal string Format()
    {
      return (SecurityPermission == SecurityPermission.AllowAccess ? "+" : "-") + AccessRight.Name + "@" + Account.Name;
    }
  }

  public class AccessRuleCollection : List<AccessRule>
  {
    internal AccessRuleCollection(IEnumerable<AccessRule> rules) : base(rules)
    {
      Helper = new AccessRuleHelper(this);
    }

    public AccessRuleHelper Helper { get; private set; }

    internal static AccessRuleCollection Parse(string field)
    {
      return new AccessRuleCollection((field ?? string.Empty).Split('|').Select(AccessRule.Parse).Where(r => r != null));
    }

    internal string Format()
    {
      return string.Join("|", this.Select(r => r.Format()).Distinct());
    }
  }

  public class AccessRuleHelper
  {
    private readonly AccessRuleCollection rules;

    internal AccessRuleHelper(AccessRuleCollection rules)
    {
      this.rules = rules;
    }

    public void AddAccessPermission(Account account, AccessRight right, PropagationType propagationType, AccessPermission permission)
    {
      if (permission != AccessPermission.NotSet)
        rules.Add(new AccessRule(account, right, propagationType, permission == AccessPermission.Allow ? SecurityPermission.AllowAccess : SecurityPermission.DenyAccess));
    }

    public void RemoveExactMatches(Account account, AccessRight right)
    {
      rules.RemoveAll(r => r.AccessRight == right && string.Equals(r.Account.Name, account.Name, StringComparison.OrdinalIgnoreCase));
    }

    public void RemoveExactMatches(Account account, AccessRight right, PropagationType propagationType)
    {
      // The propagation type is ignored here, so every rule of that account and right is removed
      // whatever its propagation; Sitecore removes only the rules that match it.
      RemoveExactMatches(account, right);
    }
  }

  public class AccessResult
  {
    internal AccessResult(AccessPermission permission)
    {
      Permission = permission;
    }

    public AccessPermission Permission { get; private set; }
  }
}
