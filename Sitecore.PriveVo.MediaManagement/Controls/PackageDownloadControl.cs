/*
 * Builds a single download link for a tree node from the DownloadHandler app setting, and closes
 * the dialog when the link or Cancel is clicked. The constructor picks one of three query strings:
 * a zipped package, a media file's high-res original, or the item's low-res file. It runs that
 * string through Encrypt and passes the result as the a parameter. Close raises OnClosing at most
 * once.
 */
namespace Sitecore.PriveVo.MediaManagement.Controls
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Security.Cryptography;
  using System.Text;
  using System.Windows;
  using System.Windows.Controls;

  using Classes;
  using Silverlight.Controls.Common;
  using Sitecore.PriveVo.Models;
  using Sitecore.PriveVo.Models.Common;
  using Sitecore.PriveVo.Models.Enums;
  using Sitecore.PriveVo.Models.Interfaces;
  using Sitecore.PriveVo.Models.UI;
  using Sitecore.PriveVo.Models.UI.TreeView;

  public partial class PackageDownloadControl : UserControl, IDialogControl, ILocalizable
  {
    /// <summary>
    /// Set on the first Close so OnClosing is not raised again when, for example, the link is
    /// clicked and then Cancel.
    /// </summary>
    private bool closed;

    public PackageDownloadControl(PrintTreeNode selectedNode, bool package)
    {
      this.InitializeComponent();

      this.SetStyles();
      this.InitLanguage();

      string downloadHandler = string.Empty;

      if (GlobalValues.AppSettings.ContainsKey("DownloadHandler"))
      {
        downloadHandler = GlobalValues.AppSettings["DownloadHandler"];
      }

      // Without a handler, the constructor stops here: no link address and no click handler are
      // set.
      if (string.IsNullOrEmpty(downloadHandler))
      {
        return;
      }

      if (package)
      {
        // In the fileName part spaces are removed, while the shown text keeps them: "Spring
        // Catalog" shows "Spring Catalog.zip" and sends fileName=SpringCatalog.
        this.txtZip.Text = this.Localization["/Dialogs/Download/Click Link"];
        this.hplZip.Content = selectedNode.Name + ".zip";
        string zipName = selectedNode.Name.Replace(" ", string.Empty);
        string itemEncrypt = Encrypt("id=" + (selectedNode.ID).ToString() + "&zip=1" + "&fileName=" + zipName);
        this.hplZip.NavigateUri = new Uri(downloadHandler + "?a=" + itemEncrypt);
      }
      else if (selectedNode.NodeType == TreeNodeType.MediaFile)
      {
        this.txtZip.Text = this.Localization["/Dialogs/Download/Click Link"];
        // The shown extension comes from the high-res file path, not from the node's Type.
        string hiResExtension = Path.GetExtension(((ImageTreeNode)selectedNode).HighResFilePath);
        this.hplZip.Content = selectedNode.Name + hiResExtension;
        string fileName = selectedNode.Name.Replace(" ", string.Empty);
        string link = Encrypt("id=" + (selectedNode.ID).ToString() + "&fileName=" + fileName + "&highRes=1");
        this.hplZip.NavigateUri = new Uri(downloadHandler + "?a=" + link);

      }
      else
      {
        this.txtZip.Text = this.Localization["/Dialogs/Download/Click Link"];

        this.hplZip.Content = selectedNode.Name + selectedNode.Type;
        string itemEncrypt = Encrypt("id=" + selectedNode.ID + "&lowRes=1");
        // Only this link gets ts, the current tick count, and it sits outside the hashed part, so
        // each built link differs.
        this.hplZip.NavigateUri = new Uri(downloadHandler + "?a=" + itemEncrypt + "&ts=" + DateTime.Now.Ticks);
      }

      this.hplZip.Click += new RoutedEventHandler(this.HplZipClick);
    }

    public event CloseHandler OnClosing;

    public UserControl ParentControl { get; set; }

    public Dictionary<string, string> Localization
    {
      get
      {
        return ((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(PrintApplicationType.MediaManager)
          ? ((ILocalizableRoot)Application.Current.RootVisual).Localizations[PrintApplicationType.MediaManager] : null;
      }
    }

    public void Close()
    {
      if (!this.closed)
      {
        this.closed = true;
        if (this.OnClosing != null)
        {
          this.OnClosing();
        }
      }
    }

    public void OnEnter()
    {
      this.Close();
    }

    /// <summary>
    /// Returns the SHA-256 digest of the UTF-8 text, Base64-encoded and then escaped so that "+",
    /// "/" and "=" can appear in a query string; the same input always gives the same output.
    /// </summary>
    private static string Encrypt(string inputString)
    {
      byte[] bytes = Encoding.UTF8.GetBytes(inputString);
      var code = new SHA256Managed();
      byte[] hash = code.TransformFinalBlock(bytes, 0, bytes.Length);
      code.Clear();
      string encryptedValue = Uri.EscapeDataString(Convert.ToBase64String(hash, 0, hash.Length));
      return encryptedValue;
    }
    private void InitLanguage()
    {
      this.btnCancel.Content = this.Localization["/Buttons/Cancel"];
    }

    private void SetStyles()
    {
      this.txtZip.Style = SkinManagement.SkinManager.UserSkin["TextBlockStyle"] as Style;
      this.btnCancel.Style = SkinManagement.SkinManager.UserSkin["ButtonStyle"] as Style;
    }
    private void HplZipClick(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    private void ButtonCancelClick(object sender, RoutedEventArgs e)
    {
      this.Close();
    }
  }
}
