<%@ Page Language="C#" AutoEventWireup="false" Inherits="Sitecore.PriveVo.WebClient.Center" %>
<%@ Register TagPrefix="privevo" TagName="Login" Src="Controls/PriveVoLogin.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
  <title>PriveVo Center</title>
  <script type="text/javascript">
    // Called by the Silverlight applications.
    function reload() {
      window.location.href = window.location.pathname;
    }

    function logout() {
      document.getElementById("ActionButton").value = "logout";
      document.getElementById("btnAction").click();
    }
  </script>
</head>
<body>
  <form id="LoginForm" runat="server">
    <input type="hidden" id="ActionButton" name="ActionButton" value="" />
    <asp:Button ID="btnAction" runat="server" Text="Log out" style="display: none" />
    <asp:PlaceHolder ID="loginPlaceHolder" runat="server">
      <privevo:Login ID="PriveVoLogin" runat="server" />
    </asp:PlaceHolder>
    <asp:PlaceHolder ID="silverlightPlaceHolder" runat="server">
      <object data="data:application/x-silverlight-2," type="application/x-silverlight-2" width="100%" height="100%">
        <param name="source" value="ClientBin/Sitecore.PriveVo.Center.xap" />
        <param name="initParams" id="initParams" runat="server" />
        <param name="minRuntimeVersion" value="4.0.50826.0" />
        <param name="autoUpgrade" value="true" />
      </object>
    </asp:PlaceHolder>
  </form>
</body>
</html>
