// Stand-in for Sitecore's authentication (Sitecore.Security.Authentication, Sitecore.Web.Authentication):
// users log in through ASP.NET membership and forms authentication, whose cookie names the request's
// user; outside ASP.NET the logged-in user is the process's. Login tickets and the licence's guard of
// concurrent sessions are kept in memory.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using Sitecore.Security.Accounts;

namespace Sitecore.Security.Authentication
{
  public static class AuthenticationManager
  {
    private static readonly AuthenticationProvider provider = new AuthenticationProvider();

    public static AuthenticationProvider Provider
    {
      get { return provider; }
    }

    public static bool Login(string userName, string password, bool persistent)
    {
      return Provider.Login(userName, password, persistent);
    }

    public static void Logout()
    {
      Provider.Logout();
    }

    public static void SetActiveUser(User user)
    {
      Provider.SetActiveUser(user);
    }
  }

  public class AuthenticationProvider
  {
    private const string AnonymousUser = "extranet\\Anonymous";
    private static User processUser;

    public bool Login(string userName, string password, bool persistent)
    {
      return Membership.ValidateUser(userName, password) && Login(userName, persistent);
    }

    // Logs a known user in without a password (a ticket's relogin).
    internal bool Login(string userName, bool persistent)
    {
      var user = User.FromName(userName, true);
      if (user == null)
        return false;
      if (HttpContext.Current != null)
        FormsAuthentication.SetAuthCookie(user.Name, persistent);
      SetActiveUser(user);
      return true;
    }

    public void Logout()
    {
      if (HttpContext.Current != null)
        FormsAuthentication.SignOut();
      SetActiveUser(new User(AnonymousUser, false));
    }

    // Makes the user the current request's (or the process's) user; the forms cookie stays as it is.
    public void SetActiveUser(User user)
    {
      if (HttpContext.Current != null)
        HttpContext.Current.User = user;
      else
        processUser = user;
    }

    internal User GetActiveUser()
    {
      var principal = HttpContext.Current != null ? HttpContext.Current.User : processUser;
      var user = principal as User;
      if (user == null && principal != null && principal.Identity.IsAuthenticated)
        user = User.FromName(principal.Identity.Name, true);
      return user ?? new User(AnonymousUser, false);
    }
  }

  public class AuthenticationHelper
  {
    public AuthenticationHelper(AuthenticationProvider provider)
    {
    }

    public bool ValidateUser(string userName, string password)
    {
      return Membership.ValidateUser(userName, password);
    }
  }
}

namespace Sitecore.Web.Authentication
{
  using Sitecore.Security.Authentication;

  // Login tickets: the "loggedin" pipeline gives each login one, held in a cookie, by which the user is
  // logged in again.
  public static class TicketManager
  {
    private const string CookieName = "sitecore_userticket";
    private static readonly Dictionary<string, string> Tickets = new Dictionary<string, string>();

    internal static void CreateTicket(string userName, bool persistent)
    {
      var ticketId = Guid.NewGuid().ToString("N");
      lock (Tickets)
        Tickets[ticketId] = userName;
      var cookie = new HttpCookie(CookieName, ticketId) { HttpOnly = true };
      if (persistent)
        cookie.Expires = DateTime.Now.AddDays(30);
      if (HttpContext.Current != null)
        HttpContext.Current.Response.Cookies.Set(cookie);
    }

    public static string GetCurrentTicketId()
    {
      var ticketId = WebUtil.GetCookieValue(CookieName);
      lock (Tickets)
        return Tickets.ContainsKey(ticketId) ? ticketId : string.Empty;
    }

    public static bool Relogin(string ticketId)
    {
      string userName;
      lock (Tickets)
        if (!Tickets.TryGetValue(ticketId, out userName))
          return false;
      return AuthenticationManager.Provider.Login(userName, false);
    }

    public static void RemoveTicket(string ticketId)
    {
      lock (Tickets)
        Tickets.Remove(ticketId);
      if (HttpContext.Current != null)
        HttpContext.Current.Response.Cookies.Set(new HttpCookie(CookieName, string.Empty) { Expires = DateTime.Now.AddDays(-1) });
    }
  }

  // The licence's limit on concurrent users: the sessions that hold a licensed place. Without a licence
  // there is no place to give.
  public static class DomainAccessGuard
  {
    private static readonly Dictionary<string, string> Sessions = new Dictionary<string, string>();

    public static bool HasAccess()
    {
      var sessionId = SessionId;
      lock (Sessions)
        return sessionId != null && Sessions.ContainsKey(sessionId);
    }

    public static bool IsNewUserAllowed()
    {
      return false;
    }

    public static void Login(string sessionId, string userName)
    {
      lock (Sessions)
        Sessions[sessionId] = userName;
    }

    public static void Logout()
    {
      var sessionId = SessionId;
      lock (Sessions)
        if (sessionId != null)
          Sessions.Remove(sessionId);
    }

    private static string SessionId
    {
      get { return HttpContext.Current != null && HttpContext.Current.Session != null ? HttpContext.Current.Session.SessionID : null; }
    }
  }
}
