/*
 * Hosts the login control and switches between the login placeholder and the client placeholder,
 * passing the session's DesktopUser string in initParams when the control reports an authenticated
 * user. SetPage runs on load after any logout postback is handled, and again in pre-render after a
 * login attempt, because the login events fire after load.
 */
using Sitecore.PriveVo.WebClient.PriveVo.Controls;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Sitecore.PriveVo.WebClient
{
  public class Center : Page
  {
    protected HtmlHead Head1;
    protected HtmlForm LoginForm;
    protected PlaceHolder loginPlaceHolder;
    protected LoginControl PriveVoLogin;
    protected PlaceHolder silverlightPlaceHolder;
    protected HtmlGenericControl initParams;
    protected Button btnAction;

    protected override void OnLoad(EventArgs e)
    {
      // The ActionButton value is compared case-insensitively, and only logout calls LogOut before
      // SetPage.
      if (IsPostBack && string.Equals(HttpContext.Current.Request["ActionButton"], "logout", StringComparison.InvariantCultureIgnoreCase))
      {
        PriveVoLogin.LogOut();
      }

      SetPage();
      base.OnLoad(e);
    }

    protected override void OnPreRender(EventArgs e)
    {
      if (PriveVoLogin.IsLoggingIn)
      {
        SetPage();
      }

      base.OnPreRender(e);
    }

    protected void SetPage()
    {
      if (PriveVoLogin.IsAuthenticated)
      {
        initParams.Attributes["value"] = (string)Session["DesktopUser"];
        loginPlaceHolder.Visible = false;
        silverlightPlaceHolder.Visible = true;
      }
      else
      {
        initParams.Attributes["value"] = string.Empty;
        loginPlaceHolder.Visible = true;
        silverlightPlaceHolder.Visible = false;
      }
    }
  }
}
