/*
 * Tests of the media library provider against a prepared content tree. Each test runs its body
 * inside SiteFolder.Run and Library.AsEditor, calls one method of Library.Provider, and checks the
 * result or the items read back through SiteFolder.Item. Tests that only read use the root folders
 * and the Brochures folder. Tests that change items work under subfolders of Library.Tests named
 * after the operation. Items are addressed by path and turned into Guids with Library.Id; after a
 * rename or move changes an item's path, it is re-read by its Guid in "B" format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI.TreeView;
using Xunit;

namespace Sitecore.PriveVo.Tests.MediaJobs
{
    // Browsing and searching the media library, its meta data, and what MediaService does to its items.
    public class MediaLibraryTests
    {
        [Fact]
        public void ImageTreeHoldsTheImagesAndTheFilesWithTheSearchAndWorkboxNodes()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                // Lists the root nodes in order, together with their node types.
                var tree = Library.Provider.GetImageTree("editor", Guid.Empty, "en");

                // Four root nodes in this order: the Images and Files folders, then the Search and
                // Workbox nodes.
                Assert.Equal(new[] { "Images Folder", "Files Folder", "Search Node Search", "Workbox Node Workbox" }, tree.RootNodes.Select(n => n.Name + " " + n.NodeType));
                var images = tree.RootNodes[0];
                Assert.Equal(MediaTreeType.Image, images.TreeType);
                // The editor sees Brochures as a folder that has children and allows creation.
                Assert.Contains(images.ChildNodes, n => n.Name == "Brochures" && n.HasChildren && n.AllowCreate);
                Assert.Equal(new[] { "Price List" }, tree.RootNodes[1].ChildNodes.Select(n => n.Name));
                Assert.Equal(TreeNodeType.MediaFile, tree.RootNodes[1].ChildNodes[0].NodeType);
            }));
        }

        [Fact]
        public void ChildNodesOfAFolderAreItsImagesWithTheirSizesAndFiles()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                // Sorted by name, Logo is the second of Brochures' children.
                var nodes = Library.Provider.GetChildNodes(Library.Id(Library.Images + "Brochures"), "editor", "en", MediaTreeType.Image);

                Assert.Equal(new[] { "Cover", "Logo" }, nodes.Select(n => n.Name));
                var logo = Assert.IsType<ImageTreeNode>(nodes[1]);
                // Logo is shown at 40×30 while its original is 80×60, the same sizes its low-res
                // and high-res downloads have in MediaSiteTests.
                Assert.Equal(new[] { 40, 30, 80, 60 }, new[] { logo.Width, logo.Height, logo.OriginalWidth, logo.OriginalHeight });
                Assert.Equal(".png", logo.Type);
                Assert.True(File.Exists(logo.HighResFilePath), logo.HighResFilePath);
                Assert.True(File.Exists(logo.LowResFilePath), logo.LowResFilePath);
            }));
        }

        [Fact]
        public void MetaTreeNodeGivesTheImageWithItsMetaData()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                var node = Library.Provider.GetMetaTreeNode(Library.Id(Library.Images + "Brochures/Logo"), "editor", "en", "en");

                Assert.Equal("Logo", node.Name);
                // Meta comes in template order and includes fields that have no value, such as
                // Description.
                Assert.Equal(new[] { "Title=Company logo", "Description=", "Copyright=PriveVo" }, node.Meta.Select(m => m.Name + "=" + m.Value));
            }));
        }

        [Fact]
        public void SearchFindsTheImagesByName()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                // No filters and one name term; the lowercase "cover" still finds "Cover", so the
                // name match does not depend on case.
                var found = Library.Provider.Search(Guid.Empty, "editor", "en", new Dictionary<string, bool>(), new List<SearchTerm> { new SearchTerm { Field = SearchField.Name, Value = "cover" } });

                Assert.Equal(new[] { "Cover" }, found.Select(n => n.Name));
                Assert.Equal(TreeNodeType.Image, found[0].NodeType);
            }));
        }

        [Fact]
        public void WorkboxHoldsTheImagesAwaitingApproval()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                var waiting = Library.Provider.GetWorkbox("editor", "en");

                // Only Cover is awaiting approval, in the Media Approval workflow.
                Assert.Equal(new[] { "Cover: Media Approval/Awaiting Approval" }, waiting.Select(n => n.Name + ": " + n.WorkflowName + "/" + n.WorkflowStateName));
            }));
        }

        [Fact]
        public void CreateFolderMakesAMediaFolderWithItsDisplayName()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                // The folder's name and its display name are passed separately, and the new
                // folder's Guid comes back as a string.
                var id = Library.Provider.CreateFolder(Library.Id(Library.Tests), "Autumn", "Autumn 2024", "en", string.Empty, "editor");

                var folder = SiteFolder.Item(Library.Tests + "Autumn");
                Assert.Equal(folder.ID.Guid, new Guid(id));
                Assert.Equal("Media folder", folder.TemplateName);
                Assert.Equal("Autumn 2024", folder.DisplayName);
            }));
        }

        [Fact]
        public void RenameItemRenamesTheImageWithoutItsExtension()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                var id = Library.Id(Library.Tests + "Rename/Photo");

                // The test expects an empty result from a successful rename.
                Assert.Empty(Library.Provider.RenameItem(id, "Picture.png", "My picture.png", "editor", "en"));

                var renamed = SiteFolder.Item(id.ToString("B"));
                // The ".png" extension is dropped from both the item name and the display name.
                Assert.Equal(Library.Tests + "Rename/Picture", renamed.Paths.FullPath);
                Assert.Equal("My picture", renamed.DisplayName);
                // The rename also clears the "File Path" field.
                Assert.Empty(renamed["File Path"]);
            }));
        }

        [Fact]
        public void MoveItemChangesTheOrderOfTheFolder()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                // Starting from A, B, C: moving C first gives C, A, B, and moving A down one place
                // then gives C, B, A.
                Library.Provider.MoveItem(Library.Id(Library.Tests + "Order/C"), ItemMovementType.First, "editor", "en");
                Library.Provider.MoveItem(Library.Id(Library.Tests + "Order/A"), ItemMovementType.Down, "editor", "en");

                Assert.Equal(new[] { "C", "B", "A" }, SiteFolder.Item(Library.Tests + "Order").Children.Select(c => c.Name));
            }));
        }

        [Fact]
        public void CopyImageToCopiesTheImageWithItsOwnFiles()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                var source = SiteFolder.Item(Library.Tests + "Copy/Source/Photo");

                // The source and the target folder are given as Guids; the test expects an empty
                // result on success.
                Assert.Empty(Library.Provider.CopyImageTo(source.ID.Guid, Library.Id(Library.Tests + "Copy/Print"), string.Empty, "editor", "en"));

                var copy = SiteFolder.Item(Library.Tests + "Copy/Print/Photo");
                Assert.NotEqual(source.ID, copy.ID);
                // The copy gets its own ID but shares the source's Blob. It has For Web set to
                // "0", a high-res file named after the copy's own ID plus ".png", and the Title
                // "Copied photo".
                Assert.Equal(new[] { source["Blob"], "0", copy.ID + ".png", "Copied photo" }, new[] { copy["Blob"], copy["For Web"], copy["High Resolution File Path"], copy["Title"] });
                // The source's high-res file and the copy's high-res file live in the same
                // directory, which GetImagePath gives for the source.
                var files = Path.GetDirectoryName(Sitecore.PriveVo.WebServices.Helpers.ImageTree.ImageHelper.GetImagePath(source, "High Resolution File Path"));
                // The copy's high-res file holds the same bytes as the source's, under its own
                // name.
                Assert.Equal(File.ReadAllBytes(Path.Combine(files, source["High Resolution File Path"])), File.ReadAllBytes(Path.Combine(files, copy["High Resolution File Path"])));
                // Copying leaves the source in place.
                Assert.NotNull(SiteFolder.Item(Library.Tests + "Copy/Source/Photo"));
            }));
        }

        [Fact]
        public void CopyImageForWebMakesAWebCopyUnderItsNewName()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                // The requested name "Photo (web)" ends up as the item name "Photo web", with the
                // brackets dropped.
                Library.Provider.CopyImageForWeb(Library.Id(Library.Tests + "Copy/Source/Photo"), Library.Id(Library.Tests + "Copy/Web"), "Photo (web)", "editor", "en");

                Assert.Equal("1", SiteFolder.Item(Library.Tests + "Copy/Web/Photo web")["For Web"]);
            }));
        }

        [Fact]
        public void MoveImageToMovesTheImageUnderAFreeName()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                var id = Library.Id(Library.Tests + "Move/Source/Photo");

                Library.Provider.MoveImageTo(id, Library.Id(Library.Tests + "Move/Target"), string.Empty, "editor", "en");

                // The expected "Photo_1" shows that the name Photo is already taken in the target
                // folder, so a suffix is added.
                Assert.Equal(Library.Tests + "Move/Target/Photo_1", SiteFolder.Item(id.ToString("B")).Paths.FullPath);
                // The source folder is left empty.
                Assert.Empty(SiteFolder.Item(Library.Tests + "Move/Source").Children);
            }));
        }

        [Fact]
        public void CopyFolderToCopiesTheFolderWithItsImages()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                Library.Provider.CopyFolderTo(Library.Id(Library.Tests + "Folders/Season"), Library.Id(Library.Tests + "Folders/Archive"), "editor", "en");

                // The copied folder is named "Copy_Season", and its image keeps the image
                // template.
                Assert.Equal("PriveVo Image", SiteFolder.Item(Library.Tests + "Folders/Archive/Copy_Season/Photo").TemplateName);
                Assert.NotNull(SiteFolder.Item(Library.Tests + "Folders/Season/Photo"));
            }));
        }

        [Fact]
        public void MoveFolderToMovesTheFolderWithItsImages()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                // Taken before the move, so the photo can be found again by Guid once its path has
                // changed.
                var photo = Library.Id(Library.Tests + "Folders/Season/Photo");

                Library.Provider.MoveFolderTo(Library.Id(Library.Tests + "Folders/Season"), Library.Id(Library.Tests + "Folders/Archive"), "editor", "en");

                Assert.Equal(Library.Tests + "Folders/Archive/Season/Photo", SiteFolder.Item(photo.ToString("B")).Paths.FullPath);
            }));
        }

        [Fact]
        public void AFolderWhoseImageIsUsedHasReferencesAndIsDeletedOnlyWhenAskedTo()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                var used = Library.Id(Library.Tests + "Delete/Used");
                // The same item as the Logo constant in MediaSiteTests.
                var logo = SiteFolder.Item("{9F1DCC5E-359C-48F5-9922-F82F99546166}");
                var logoFile = Sitecore.PriveVo.WebServices.Helpers.ImageTree.ImageHelper.GetImagePath(logo, "High Resolution File Path");

                // Deletes by users without the right to delete leave both the item and its
                // high-res file in place.
                Library.Provider.DeleteItem(logo.ID.Guid, "nobody");
                Library.Provider.DeleteItem(logo.ID.Guid, "visitor");
                Assert.NotNull(SiteFolder.Item(logo.ID.ToString()));
                Assert.True(File.Exists(logoFile));

                // Used holds an image that something refers to, while Unused does not.
                Assert.True(Library.Provider.ItemHasReference(used));
                Assert.False(Library.Provider.ItemHasReference(Library.Id(Library.Tests + "Delete/Unused")));
                Assert.NotNull(SiteFolder.Item(Library.Tests + "Delete/Used/Photo"));

                // Deleting a referenced folder goes ahead when it is asked for directly; the test
                // expects an empty result.
                Assert.Empty(Library.Provider.DeleteItem(used, "editor"));

                Assert.Null(SiteFolder.Item(Library.Tests + "Delete/Used"));
                // Another item that the delete is expected to remove as well.
                Assert.Null(SiteFolder.Item("{1E5B3CA7-0B7E-4475-9D8C-B16040B1D2DC}"));
            }));
        }

        [Fact]
        public void EnsureItemVersionAddsAVersionInTheNewLanguageOnce()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                var id = Library.Id(Library.Tests + "Version/Photo");

                Library.Provider.EnsureItemVersion(id, "editor", "de");
                // The second call finds the "de" version already there, so it adds none.
                Library.Provider.EnsureItemVersion(id, "editor", "de");

                var versions = SiteFolder.Item(Library.Tests + "Version/Photo").Versions.GetVersions(true);
                // One version in each language, in the order they were made.
                Assert.Equal(new[] { "en", "de" }, versions.Select(v => v.Language.Name));
            }));
        }

        [Fact]
        public void EmptyMetaItemsListHoldsTheFieldsOfTheImageTemplatesMetaSection()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                var meta = Library.Provider.GetMetaItemsFromTemplate("editor", "en", "en");

                // The image template's meta section has three fields, each listed with its field
                // type.
                Assert.Equal(new[] { "Title Text", "Description Richtext", "Copyright Text" }, meta.Select(m => m.Name + " " + m.MetaType));
                // Every value comes back empty, so the list can serve as a blank form.
                Assert.All(meta, m => Assert.Empty(m.Value));
            }));
        }

        [Fact]
        public void CreateMetaFieldsStoresTheValuesAndAnEmptyListClearsTheMetaSection()
        {
            SiteFolder.Run(() => Library.AsEditor(() =>
            {
                var id = Library.Id(Library.Tests + "Meta/Photo");
                var meta = Library.Provider.GetMetaItemsFromTemplate("editor", "en", "en");
                // Only Title is given a value before the list is cut down to its first item.
                meta[0].Value = "New title";

                Assert.Empty(Library.Provider.CreateMetaFields(meta.Take(1).ToList(), id, "editor", "en"));
                Assert.Equal(new[] { "New title", "Old owner" }, new[] { SiteFolder.Item(Library.Tests + "Meta/Photo")["Title"], SiteFolder.Item(Library.Tests + "Meta/Photo")["Copyright"] });

                // An empty list, by contrast, clears every field of the meta section.
                Library.Provider.CreateMetaFields(meta.Take(0).ToList(), id, "editor", "en");
                Assert.Equal(new[] { string.Empty, string.Empty }, new[] { SiteFolder.Item(Library.Tests + "Meta/Photo")["Title"], SiteFolder.Item(Library.Tests + "Meta/Photo")["Copyright"] });
            }));
        }
    }
}
