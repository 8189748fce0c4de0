// Stand-in for Sitecore's security model (Sitecore.SecurityModel): access rights on items, the security
// disabler, and Sitecore's licence. There is no licence file here: the licence refuses every module.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Security;
using Sitecore.Data;
using Sitecore.Security.Accounts;

namespace Sitecore.SecurityModel
{
  // Turns access checks off for the current thread until disposed.
  public class SecurityDisabler : IDisposable
  {
    [ThreadStatic]
    private static int depth;

    public SecurityDisabler()
    {
      depth++;
    }

    internal static bool IsActive
    {
      get { return depth > 0; }
    }

    public void Dispose()
    {
      depth--;
    }
  }

  // An item's shared "__Security" field holds its rules, separated by "|": "+right@account" allows,
  // "-right@account" denies, e.g. "+item:read@sitecore\PriveVo Users". An account is a user, a role, or
  // Everyone. The nearest item (the item, then its ancestors) with a rule for the user decides, a denial
  // before an allowance; without any rule the right is denied. Administrators may do everything.
  internal static class AccessCheck
  {
    public static bool CanRead(ItemData data)
    {
      return SecurityDisabler.IsActive || IsAllowed(data, "item:read", Context.User);
    }

    public static bool IsAllowed(ItemData data, string right, Account account)
    {
      var user = account as User;
      if (account == null)
        return false;
      if (user != null && user.IsAdministrator)
        return true;
      var accounts = user != null ? user.Roles.Select(r => r.Name).Concat(new[] { user.Name }).ToList() : new List<string> { account.Name };
      for (var item = data; item != null; item = item.Parent)
      {
        string rules;
        if (!item.Shared.TryGetValue("__Security", out rules))
          continue;
        var applying = rules.Split('|').Select(r => r.Trim()).Where(r => r.Length > 1 && r.Contains("@"))
          .Where(r => r.Substring(1, r.IndexOf('@') - 1) == right)
          .Where(r =>
          {
            var account = r.Substring(r.IndexOf('@') + 1);
            return account == "Everyone" || account.EndsWith("\\Everyone") || accounts.Contains(account, StringComparer.OrdinalIgnoreCase);
          }).ToList();
        if (applying.Any(r => r[0] == '-'))
          return false;
        if (applying.Any(r => r[0] == '+'))
          return true;
      }
      return false;
    }
  }
}

namespace Sitecore.SecurityModel.License
{
  public enum CheckResult
  {
    OK,
    Expired,
    Missing
  }

  // Sitecore's licence. No licence file exists here, so no module is licensed.
  public static class License
  {
    public static bool HasModule(string module)
    {
      return false;
    }

    public static CheckResult LicenseStatus(string module)
    {
      return CheckResult.Missing;
    }
  }
}

namespace Sitecore.SecurityModel.Cryptography
{
  // Values protected by the site's machine key, as base64 text.
  public static class MachineKeyEncryption
  {
    public static string Encode(string value)
    {
      return Convert.ToBase64String(MachineKey.Protect(Encoding.UTF8.GetBytes(value), "Sitecore"));
    }

    public static bool TryDecode(string encoded, out string value)
    {
      try
      {
        value = Encoding.UTF8.GetString(MachineKey.Unprotect(Convert.FromBase64String(encoded), "Sitecore"));
        return true;
      }
      catch (Exception)
      {
        value = null;
        return false;
      }
    }
  }
}
