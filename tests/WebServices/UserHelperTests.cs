/*
 * Calls UserHelper's login and application-access checks directly, for the users editor, admin and
 * visitor. The outcome is read from the returned user, the out status and Context.User.
 */
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.WebServices.Helpers;
using Xunit;

namespace Sitecore.PriveVo.Tests.WebServices
{
    // The login of PriveVoLogin.ascx, through UserHelper, on the site folder's config, content and users.
    public class UserHelperTests
    {
        [Fact]
        public void RightPasswordLogsInUpToTheLicenceWhichRefuses()
        {
            SiteFolder.Run(() =>
            {
                LicenseStatusMessage status;
                var user = UserHelper.LogIn("editor", "editor", false, out status);

                Assert.Null(user);
                Assert.Equal(LicenseStatusMessage.InvalidLicense, status);
                // A login the licence refuses leaves the context user anonymous.
                Assert.False(Context.User.IsAuthenticated);
            });
        }

        [Fact]
        public void WrongPasswordDoesNotLogIn()
        {
            SiteFolder.Run(() =>
            {
                LicenseStatusMessage status;
                var user = UserHelper.LogIn("editor", "wrong", false, out status);

                Assert.Null(user);
                // A wrong password reports UserSessionExpired, not InvalidLicense.
                Assert.Equal(LicenseStatusMessage.UserSessionExpired, status);
            });
        }

        [Fact]
        public void ApplicationAccessNeedsReadRightOnTheApplicationItem()
        {
            SiteFolder.Run(() =>
            {
                // Editor and admin pass with their passwords.
                Assert.True(UserHelper.CheckApplicationAccess("editor", "editor", true));
                Assert.True(UserHelper.CheckApplicationAccess("admin", "admin", true));
                // Visitor fails both with its password and flag true, and with an empty password
                // and flag false.
                Assert.False(UserHelper.CheckApplicationAccess("visitor", "visitor", true));
                Assert.False(UserHelper.CheckApplicationAccess("visitor", "", false));
            });
        }
    }
}
