/*
 * Tests what the desktop service does with the site's content, users and settings. Most calls go
 * through the provider that DesktopServiceManager.Instance() returns; calls without a licence
 * check go through MediaService or DesktopService. Each body runs inside SiteFolder.Run and relies
 * on the site's fixed content: the users editor, desktop-profile, desktop-password and
 * desktop-reset, the unknown user "nobody", and the items under Desktop Tests. Some tests change
 * users or workflow states. Mails are collected with SmtpSink on SiteFolder.SmtpPort.
 */
namespace Sitecore.PriveVo.Tests.DesktopJobs
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web.Security;
    using Sitecore.PriveVo.Models.Common;
    using Sitecore.PriveVo.Models.Enums;
    using Sitecore.PriveVo.Models.Skin;
    using Sitecore.PriveVo.Models.UI;
    using Sitecore.PriveVo.WebServices;
    using Sitecore.PriveVo.WebServices.Helpers;
    using Sitecore.PriveVo.WebServices.Providers;
    using Xunit;

    /// <summary>
    /// The desktop service's jobs on the site's content, started behind the licence check: through the provider
    /// the service gets (DesktopServiceManager); the operations without a check through the service itself.
    /// </summary>
    public class DesktopJobsTests
    {
        /// <summary>
        /// Workflow state and command IDs that the assertions compare with the items' "__Workflow
        /// state" field or pass as commands, and the ID of the default skin.
        /// </summary>
        private const string Draft = "{F93E209D-961B-4A99-AE7A-BBB2ED626F85}";
        private const string Submit = "{AAFD5CD3-8CA7-4AF0-B57B-58FA6C3677A9}";
        private const string Approve = "{3EFC8A43-4CD3-4962-92E6-6D9F09331160}";
        private const string AwaitingApproval = "{A29C4B0B-EC9E-45F1-9577-B7642096EDA4}";
        private const string DefaultSkin = "{51FD9855-4A00-4E04-981F-EC6B96E5F352}";

        /// <summary>
        /// Calls Instance() on every access instead of keeping a provider.
        /// </summary>
        private static DesktopServiceProvider Provider
        {
            get { return DesktopServiceManager.Instance(); }
        }

        [Fact]
        public void EachClientApplicationGetsTheTextsItReadsInTheDefaultLanguageForAnUnknownOne()
        {
            SiteFolder.Run(() =>
            {
                // Each result is a dictionary from a path of texts to the text itself.
                var center = Provider.GetLocalizationMessages(PrintApplicationType.PrintCenter, "en");
                var explorer = Provider.GetLocalizationMessages(PrintApplicationType.PrintExplorer, "en");
                var media = Provider.GetLocalizationMessages(PrintApplicationType.MediaManager, "en");

                Assert.Equal("PriveVo Center", center["/Login/PriveVo Center"]);
                Assert.Equal("Old Password", center["/Change Password/Old Password"]);
                // ProfileManager gets the same texts as PrintCenter, and PrintEditor the same as
                // PrintExplorer.
                Assert.Equal(center, Provider.GetLocalizationMessages(PrintApplicationType.ProfileManager, "en"));
                Assert.Equal("Renumber Pages", explorer["/Dialogs/Renumber Pages/Title"]);
                Assert.Equal("Snap", explorer["/User Interface/Editor Control/Snap"]);
                Assert.Equal(explorer, Provider.GetLocalizationMessages(PrintApplicationType.PrintEditor, "en"));
                Assert.Equal("Max Files Count: {0}", media["/Dialogs/Upload/Max Files Count"]);
                // The texts differ by application: a MediaManager key is missing from the
                // PrintCenter texts.
                Assert.False(center.ContainsKey("/Dialogs/Upload/Max Files Count"));
                // The unknown language "xx" gives the same texts as "en", and
                // PrintApplicationType.None gives none.
                Assert.Equal(media, Provider.GetLocalizationMessages(PrintApplicationType.MediaManager, "xx"));
                Assert.Empty(Provider.GetLocalizationMessages(PrintApplicationType.None, "en"));
            });
        }

        [Fact]
        public void WarningMessageGivesTheImageWorkerItsMailLine()
        {
            SiteFolder.Run(() =>
            {
                var service = new MediaService();

                // A known user gets the format line, and an unknown user gets an empty string.
                Assert.Equal("{0}: {1}", service.GetWarningMessage("Messages/Image Processing/Image Processing Mail Message File", "editor", "en"));
                Assert.Equal(string.Empty, service.GetWarningMessage("Messages/Image Processing/Image Processing Mail Message File", "nobody", "en"));
            });
        }

        [Fact]
        public void EachToolbarTheClientsAskForCarriesTheCommandsTheyHandle()
        {
            SiteFolder.Run(() =>
            {
                // Every toolbar except ContentEditor must have at least one command at its leaves.
                foreach (PrintToolbar toolbar in Enum.GetValues(typeof(PrintToolbar)))
                {
                    if (toolbar != PrintToolbar.ContentEditor)
                        Assert.NotEmpty(Commands(Provider.GetToolBar("editor", "en", toolbar)));
                }

                var main = Provider.GetToolBar("editor", "en", PrintToolbar.MainMenu);
                // The first entry of the main menu holds New and NewFolder, in that order.
                Assert.Equal(new[] { "New", "NewFolder" }, main.ChildItems[0].ChildItems.Select(i => i.Command));
                Assert.Contains("Upload", Commands(Provider.GetToolBar("editor", "en", PrintToolbar.MediaMainMenu)));
                Assert.Equal(new[] { "RadioButtonList", "ToggleButtonList" }, Provider.GetToolBar("editor", "en", PrintToolbar.PageEditorToolBox).ChildItems.Select(i => i.Command));
                Assert.Equal(new[] { "Undo", "Redo" }, Commands(Provider.GetToolBar("editor", "en", PrintToolbar.MediaUndoRedo)));
                // ContentEditor has no toolbar, and an unknown user gets none at all.
                Assert.Null(Provider.GetToolBar("editor", "en", PrintToolbar.ContentEditor));
                Assert.Null(Provider.GetToolBar("nobody", "en", PrintToolbar.MainMenu));
            });
        }

        [Fact]
        public void EachGridTheClientsAskForGetsItsColumnsInOrder()
        {
            SiteFolder.Run(() =>
            {
                foreach (var grid in new[] { GridType.Images, GridType.SearchImages, GridType.MediaWorkbox, GridType.Projects, GridType.SearchProjects, GridType.ProjectsWorkbox, GridType.PageData, GridType.Pages, GridType.Documents })
                    Assert.Equal("Name", Provider.GetGridColumns(grid, "en")[1].DataKey);

                var projects = Provider.GetGridColumns(GridType.Projects, "en");
                // Projects has five columns in a fixed order, starting with an image column that
                // has an empty header; each one is visible and has a width.
                Assert.Equal(new[] { GridColumnType.Image, GridColumnType.Text, GridColumnType.Text, GridColumnType.Text, GridColumnType.Date }, projects.Select(c => c.ColumnType).ToArray());
                Assert.Equal(new[] { "", "Name", "ID Number", "Workflow State", "Updated" }, projects.Select(c => c.HeaderText));
                Assert.True(projects.All(c => c.IsVisible && c.Width > 0));
                // SearchDocuments has no columns.
                Assert.Empty(Provider.GetGridColumns(GridType.SearchDocuments, "en"));
            });
        }

        [Fact]
        public void HomePanelsAreTheCenterToolboxesWithTheApplicationsTheyOpen()
        {
            SiteFolder.Run(() =>
            {
                // ToDictionary throws on a repeated PanelType, so this also checks that each panel
                // type occurs once.
                var panels = Provider.GetHomePanels("editor", "en").ToDictionary(p => p.PanelType);

                Assert.Equal(new[] { "Info", "Logo", "Shortcuts", "Tools" }, panels.Keys.OrderBy(k => k));
                // The Tools panel opens the four client applications.
                Assert.Equal(new[] { "Editor", "Explorer", "MediaManager", "ProfileManager" }, panels["Tools"].Items.Cast<PrintToolBarItem>().Select(i => i.Command));
                Assert.Equal("Explorer", ((PrintToolBarItem)panels["Shortcuts"].Items[0]).SkinIcon);
                Assert.Equal(80, panels["Logo"].Height);
                Assert.StartsWith("Welcome", Assert.Single(panels["Info"].Items).Title);
                // An unknown user gets no panels.
                Assert.Empty(Provider.GetHomePanels("nobody", "en"));
            });
        }

        [Fact]
        public void AllLanguagesAreTheContentLanguages()
        {
            SiteFolder.Run(() =>
            {
                var languages = Provider.GetAllLanguages();

                // The languages are de and en; the display name comes from the culture.
                Assert.Equal(new[] { "de", "en" }, languages.Select(l => l.Name).OrderBy(n => n));
                Assert.Equal("English", languages.Single(l => l.Name == "en").CultureInfoDisplayName);
            });
        }

        [Fact]
        public void SkinIsTheDefaultSkinWithItsFileAndAllSkinsListIt()
        {
            SiteFolder.Run(() =>
            {
                var skin = Provider.GetSkin("editor");

                Assert.Equal(new Guid(DefaultSkin), skin.ID);
                Assert.True(skin.EmbeddedIcons);
                // The skin's stream holds the bytes of the skin assembly at that site path.
                Assert.Equal(File.ReadAllBytes(Sitecore.IO.FileUtil.MapPath("/PriveVo/ClientBin/Skins/Sitecore.PriveVo.Skins.Default.dll")), skin.Stream);
                Assert.Equal("Default", Assert.Single(Provider.GetAllSkins()).Name);
            });
        }

        [Fact]
        public void SaveUserKeepsTheProfile()
        {
            SiteFolder.Run(() =>
            {
                // Sets every profile field that SaveUser returns and that the user's profile then
                // holds.
                var user = new PrintUser { UserName = "desktop-profile", Email = "new@privevo.local", FullName = "New Name", ContentLanguage = "de", Skin = new SkinItem { ID = new Guid(DefaultSkin) } };

                var saved = Provider.SaveUser(user);

                Assert.Equal("new@privevo.local", saved.Email);
                Assert.Equal("New Name", saved.FullName);
                Assert.Equal("de", saved.ContentLanguage);
                Assert.Equal(new Guid(DefaultSkin), saved.Skin.ID);
                var profile = UserHelper.GetUser("desktop-profile").Profile;
                Assert.Equal("new@privevo.local", profile.Email);
                Assert.Equal("New Name", profile.FullName);
                // The profile keeps the skin as its ID in braced form, the same as DefaultSkin.
                Assert.Equal(DefaultSkin, profile["Skin"]);
                // An unknown user is not saved, and the result is null.
                Assert.Null(Provider.SaveUser(new PrintUser { UserName = "nobody", Skin = new SkinItem() }));
            });
        }

        [Fact]
        public void ChangePasswordRefusesAWrongOldPassword()
        {
            SiteFolder.Run(() =>
            {
                Assert.False(Provider.ChangePassword("desktop-password", "wrong", "new-password"));
                // Membership takes the name with its "sitecore\" domain, while the provider takes
                // the bare name. A refused change leaves the old password valid.
                Assert.True(Membership.ValidateUser(@"sitecore\desktop-password", "old-password"));

                Assert.True(Provider.ChangePassword("desktop-password", "old-password", "new-password"));
                Assert.True(Membership.ValidateUser(@"sitecore\desktop-password", "new-password"));
                Assert.False(Membership.ValidateUser(@"sitecore\desktop-password", "old-password"));
            });
        }

        [Fact]
        public void ResetAndSendPasswordMailsANewPasswordToTheUsersAddressOnly()
        {
            SiteFolder.Run(() =>
            {
                var service = new DesktopService();
                using (var smtp = new SmtpSink(SiteFolder.SmtpPort))
                {
                    // An address that is not the user's gives false, leaves the old password in
                    // place and sends no mail.
                    Assert.False(service.ResetAndSendPassword("desktop-reset", "other@privevo.local"));
                    Assert.True(Membership.ValidateUser(@"sitecore\desktop-reset", "reset"));
                    Assert.Empty(smtp.Mails);

                    // "Reset@" differs only in case from the stored address, and the mail still
                    // goes to the stored "reset@", so the match ignores case.
                    Assert.True(service.ResetAndSendPassword("desktop-reset", "Reset@privevo.local"));

                    var mail = Assert.Single(smtp.Mails);
                    Assert.Contains("RCPT TO:<reset@privevo.local>", mail);
                    Assert.Contains("Subject: Your new PriveVo password", mail);
                    Assert.Contains("Dear Reset Tester,", mail);
                    // The new password is the ten characters after "password is ", which is 12
                    // characters long.
                    var password = mail.Substring(mail.IndexOf("password is ") + 12, 10);
                    Assert.True(Membership.ValidateUser(@"sitecore\desktop-reset", password));
                }
            });
        }

        [Fact]
        public void TreeGivesAnItemsVisibleChildrenAndItsParents()
        {
            SiteFolder.Run(() =>
            {
                // SiteFolder.Item reads the item at its full path.
                var folder = SiteFolder.Item("/sitecore/content/PriveVo/Desktop Tests");

                var children = Provider.GetChildNodes(folder.ID.Guid, "editor", "en", Guid.Empty);

                // Only the visible children come back, Flyer before Poster; Flyer is a folder
                // node.
                Assert.Equal(new[] { "Flyer", "Poster" }, children.Select(c => c.Name));
                Assert.Equal(TreeNodeType.Folder, children[0].NodeType);
                // The parents list runs from the item's parent up to the root, and an unknown user
                // gets none.
                Assert.Equal(new[] { "Desktop Tests", "PriveVo", "content", "sitecore" }, Provider.GetNodeParentsList(children[0].ID, "editor").Select(p => p.Name));
                Assert.Empty(Provider.GetNodeParentsList(children[0].ID, "nobody"));
            });
        }

        [Fact]
        public void StartWorkflowPutsAnItemInTheInitialState()
        {
            SiteFolder.Run(() =>
            {
                var poster = SiteFolder.Item("/sitecore/content/PriveVo/Desktop Tests/Poster");

                // StartWorkflow runs inside the scope that SiteFolder.Editor() returns, and the
                // item is then read again by its path.
                using (SiteFolder.Editor())
                    Provider.StartWorkflow(poster.ID.Guid, "editor", "en");

                Assert.Equal(Draft, SiteFolder.Item(poster.Paths.FullPath)["__Workflow state"]);
            });
        }

        [Fact]
        public void ExecuteWorkflowCommandMovesTheItemAndRunsItsMailActions()
        {
            SiteFolder.Run(() =>
            {
                var flyer = SiteFolder.Item("/sitecore/content/PriveVo/Desktop Tests/Flyer");
                using (var smtp = new SmtpSink(SiteFolder.SmtpPort))
                {
                    // Approve is refused while the item is in Draft, and the state stays
                    // unchanged.
                    Assert.False(Provider.ExecuteWorkflowCommand(flyer.ID.Guid, Approve, "too early", "editor", "en"));
                    Assert.Equal(Draft, SiteFolder.Item(flyer.Paths.FullPath)["__Workflow state"]);

                    // Submit moves the item to Awaiting Approval and sends three mails: one to the
                    // approvers with the comment, one asking for approval and one about the new
                    // state.
                    Assert.True(Provider.ExecuteWorkflowCommand(flyer.ID.Guid, Submit, "please print", "editor", "en"));

                    Assert.Equal(AwaitingApproval, SiteFolder.Item(flyer.Paths.FullPath)["__Workflow state"]);
                    var mails = smtp.Mails;
                    Assert.Equal(3, mails.Count);
                    var submitted = mails.Single(m => m.Contains("Subject: Flyer submitted"));
                    Assert.Contains("RCPT TO:<approvers@privevo.local>", submitted);
                    Assert.Contains(@"sitecore\editor submitted /sitecore/content/PriveVo/Desktop Tests/Flyer, now Awaiting Approval: please print", submitted);
                    var approval = mails.Single(m => m.Contains("Subject: Flyer awaits your approval"));
                    Assert.Contains("RCPT TO:<editor@localhost>", approval);
                    Assert.Contains("<p>Hello,</p><p>PriveVo Editor asks you to approve Flyer: please print</p><p>PriveVo</p>", approval);
                    Assert.Contains("RCPT TO:<editor@localhost>", mails.Single(m => m.Contains("Subject: Flyer is Awaiting Approval")));
                }
            });
        }

        /// <summary>
        /// Gathers the commands at the leaves, in order. An item whose ChildItems is null counts as
        /// a leaf and gives its own Command; an item with an empty list gives nothing.
        /// </summary>
        private static List<string> Commands(PrintToolBarItem item)
        {
            return item.ChildItems == null ? new List<string> { item.Command } : item.ChildItems.SelectMany(Commands).ToList();
        }
    }
}
