<%@ Control Language="C#" AutoEventWireup="false" Inherits="Sitecore.PriveVo.WebClient.PriveVo.Controls.LoginControl" %>
<div id="Login">
  <asp:PlaceHolder ID="PartnerLogo" runat="server" />
  <h1><asp:PlaceHolder ID="LoginTitleText" runat="server" /></h1>
  <input type="hidden" id="ActiveTab" runat="server" />
  <asp:Login ID="lgnAdmin" runat="server">
    <LayoutTemplate>
      <label>User name</label>
      <asp:TextBox ID="UserName" runat="server" />
      <label>Password</label>
      <asp:TextBox ID="Password" runat="server" TextMode="Password" />
      <asp:CheckBox ID="Remember" runat="server" Text="Remember me" />
      <asp:Button ID="LoginButton" runat="server" CommandName="Login" Text="Log in" />
      <asp:Literal ID="FailureText" runat="server" />
    </LayoutTemplate>
  </asp:Login>
  <div class="failure"><asp:Literal ID="FailureText2" runat="server" EnableViewState="false" /></div>
  <div id="OptionBox" runat="server">
    <label>Language</label>
    <select id="Language" runat="server" />
  </div>
  <a id="ForgotYourPassword" runat="server" href="#">Forgot your password?</a>
  <a id="ChangePassword" runat="server" href="#">Change password</a>
</div>
