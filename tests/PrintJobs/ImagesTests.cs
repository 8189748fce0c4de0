/*
 * Reads the web editor's image tree and opens one of its folders, as the editor on the site's
 * content. The tree has a single root, Images, where images and folders sit side by side; images
 * come back as ImageTreeNode with their width.
 */
using System;
using System.Linq;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.WebServices.Providers;
using Xunit;

namespace Sitecore.PriveVo.Tests.PrintJobs
{
    // The images the web editor offers (PrintService.GetImageTree, GetImageChildNodes) behind the licence
    // check, as the editor.
    [Collection("PrintJobs")]
    public class ImagesTests
    {
        [Fact]
        public void ThePagesProjectOffersItsImagesFolderAndItsFoldersOpen()
        {
            SiteFolder.Run(() =>
            {
                using (SiteFolder.Editor())
                {
                    var provider = PrintServiceManager.Instance();

                    // Single fails unless the tree has exactly one root.
                    var images = provider.GetImageTree("editor", false, true, "{7A110000-0000-4000-8000-000000000004}", Guid.Empty, "en").RootNodes.Single();
                    Assert.Equal("Images", images.Name);
                    var beach = (ImageTreeNode)images.ChildNodes.Single(n => n.Name == "Beach");
                    Assert.Equal(TreeNodeType.Image, beach.NodeType);
                    Assert.Equal(640, beach.Width);
                    var summer = images.ChildNodes.Single(n => n.Name == "Summer");
                    Assert.Equal(TreeNodeType.Folder, summer.NodeType);

                    // The Summer folder opens to a single image, Sea.
                    Assert.Equal("Sea", provider.GetImageChildNodes(summer.ID, "editor", "en", true).Single().Name);
                }
            });
        }
    }
}
