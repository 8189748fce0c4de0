/*
 * Shows a full-window loading overlay that lists which parts of an application are loading and
 * closes itself once every expected part has reported in. Setting PrintApplicationType picks the
 * heading resource key, the status lines to show and how many reports to wait for. Open then
 * applies the localized texts and turns off hit testing on the parent. Each ReportProgressFinished
 * call marks one line done, and when the expected count is reached a one-shot timer closes the
 * overlay two seconds later. PrintApplicationType should be set before Open, because InitLanguage
 * reads the key it chooses.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.SkinManagement;
using System;
using System.Collections.Generic;
using Sitecore.PriveVo.Models;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public partial class LoadingPopup : UserControl
  {
    #region Fields

    /// <summary>
    /// A System.Threading timer whose callback runs off the UI thread, which is why ClosePopup
    /// queues its UI changes through the dispatchers.
    /// </summary>
    private Timer timer;
    private PrintApplicationType printApplicationType;
    /// <summary>
    /// The number of distinct component types that must report before the popup closes: 3 for the
    /// tree, list and toolbar layout, and 1 for the single-line layout.
    /// </summary>
    private int loadingCount = 3;
    string appNameKey = string.Empty;
    /// <summary>
    /// A private copy of the visible state, checked in ReportProgressFinished; it is a separate
    /// member from the inherited Visibility property.
    /// </summary>
    Visibility visibility = Visibility.Visible;
    bool isOpened;
    /// <summary>
    /// The word appended to a finished line; DoneText in the localization dictionary replaces it.
    /// </summary>
    private string done = "done";
    /// <summary>
    /// The component types already marked done, so a repeated report neither appends the done word
    /// twice nor raises the count.
    /// </summary>
    private List<ComponentType> loadedComponentTypes = new List<ComponentType>();

    #endregion

    public LoadingPopup()
    {
      // Added before InitializeComponent so the resource already exists when the markup is loaded.
      Resources.Add("TextForeground", SkinManager.UserSkin["LoadingTextBrush"]);
      InitializeComponent();
      appLabel.Foreground = SkinManager.UserSkin["LoadingHeaderTextBrush"] as SolidColorBrush;
      SizeChanged += LoadingPopupSizeChanged;
      mainGrid.Background = SkinManager.UserSkin["LoadingBackgroundBrush"] as SolidColorBrush;
      // Sized to the plug-in's content area here; LoadingPopupSizeChanged adjusts it later.
      mainGrid.Width = Application.Current.Host.Content.ActualWidth;
      mainGrid.Height = Application.Current.Host.Content.ActualHeight;
    }

    public PrintApplicationType PrintApplicationType
    {
      get { return printApplicationType; }
      set 
      { 
        printApplicationType = value;
        // MediaManager and PrintExplorer hide the single generic line and wait for three reports
        // (tree, list and toolbar). PrintCenter, PrintEditor and ProfileManager hide those three
        // lines and wait for one Default report. Any other value leaves appNameKey unchanged, so
        // InitLanguage skips the heading unless an earlier value set a key.
        switch (printApplicationType)
        {
          case PrintApplicationType.MediaManager:
            appNameKey = "MediaManagerAppName";
            loading.Visibility = Visibility.Collapsed;
            loadingCount = 3;
            break;
          case PrintApplicationType.PrintCenter:
            appNameKey = "PriveVoCenterAppName";
            loadingListView.Visibility = Visibility.Collapsed;
            loadingToolbar.Visibility = Visibility.Collapsed;
            loadingTreeview.Visibility = Visibility.Collapsed;
            loadingCount = 1;
            break;
          case PrintApplicationType.PrintExplorer:
            appNameKey = "PriveVoExplorerAppName";
            loading.Visibility = Visibility.Collapsed;
            loadingCount = 3;
            break;
          case PrintApplicationType.PrintEditor:
            appNameKey = "PriveVoEditorAppName";
            loadingListView.Visibility = Visibility.Collapsed;
            loadingToolbar.Visibility = Visibility.Collapsed;
            loadingTreeview.Visibility = Visibility.Collapsed;
            loadingCount = 1;
            break;
          case PrintApplicationType.ProfileManager:
            appNameKey = "ProfileAppName";
            loadingListView.Visibility = Visibility.Collapsed;
            loadingToolbar.Visibility = Visibility.Collapsed;
            loadingTreeview.Visibility = Visibility.Collapsed;
            loadingCount = 1;
            break;
          default:
            appLabel.Text = string.Empty;
            break;
        }
      }
    }

    /// <summary>
    /// Parent must be a UIElement for the cast; its hit testing stays off until ClosePopup turns it
    /// back on.
    /// </summary>
    public void Open(Dictionary<string, string> localization)
    {
      InitLanguage(localization);
      isOpened = true;
      visibility = Visibility.Visible;
      ((UIElement)Parent).IsHitTestVisible = false;
    }

    /// <summary>
    /// A report counts only for a line that is still visible. For PrintCenter, a Treeview report is
    /// ignored because that line is collapsed, while one Default report brings the count to 1,
    /// equal to loadingCount, and schedules the close.
    /// </summary>
    public void ReportProgressFinished(ComponentType componentType)
    {
      if(!loadedComponentTypes.Contains(componentType))
      {
        switch (componentType)
        {
          case ComponentType.Treeview:
            if (loadingTreeview.Visibility == Visibility.Visible)
            {
              loadingTreeview.Text = loadingTreeview.Text + " " + done;
              loadedComponentTypes.Add(componentType);
            }
            break;
          case ComponentType.ListView:
            if (loadingListView.Visibility == Visibility.Visible)
            {
              loadingListView.Text = loadingListView.Text + " " + done;
              loadedComponentTypes.Add(componentType);
            }
            break;
          case ComponentType.Toolbar:
            if (loadingToolbar.Visibility == Visibility.Visible)
            {
              loadingToolbar.Text = loadingToolbar.Text + " " + done;
              loadedComponentTypes.Add(componentType);
            }
            break;
          case ComponentType.Default:
            if (loading.Visibility == Visibility.Visible)
            {
              loading.Text = loading.Text + " " + done;
              loadedComponentTypes.Add(componentType);
            }
            break;
        }
      }
      if(loadedComponentTypes.Count == loadingCount && visibility == Visibility.Visible && isOpened)
      {
        // A due time of 2000 ms with a period of -1 fires once. Parent is passed as the state so
        // the callback can turn its hit testing back on.
        timer = new Timer(ClosePopup, Parent, 2000, -1);
      }
    }

    /// <summary>
    /// Runs on a timer thread, so both UI updates are queued to the owning dispatchers. The timer
    /// is disposed after queuing them, since it never fires again.
    /// </summary>
    private void ClosePopup(object state)
    { 
      Dispatcher.BeginInvoke(()=>
                             {
                               Visibility = Visibility.Collapsed;
                               visibility = Visibility.Collapsed;
                               isOpened = false;
                             });
      ((UIElement)state).Dispatcher.BeginInvoke(()=>
                                                {
                                                  ((UIElement)state).IsHitTestVisible = true;
                                                });
      timer.Dispose();
    }
    
    /// <summary>
    /// A null dictionary changes nothing, and each key is optional; a missing key keeps the text
    /// already in place.
    /// </summary>
    private void InitLanguage(Dictionary<string, string> localization)
    {
      if (localization != null)
      {
        // appNameKey is empty when no known application type was set, so the heading keeps its
        // current text.
        if (!string.IsNullOrEmpty(appNameKey) && localization.ContainsKey(appNameKey))
        {
          appLabel.Text = localization[appNameKey];
        }
        if (localization.ContainsKey("LoadingText"))
        {
          loading.Text = localization["LoadingText"];
        }

        if (localization.ContainsKey("LoadingListViewText"))
        {
          loadingListView.Text = localization["LoadingListViewText"];
        }

        if (localization.ContainsKey("LoadingTreeViewText"))
        {
          loadingTreeview.Text = localization["LoadingTreeViewText"];
        }

        if (localization.ContainsKey("LoadingToolbarText"))
        {
          loadingToolbar.Text = localization["LoadingToolbarText"];
        }
        if (localization.ContainsKey("DoneText"))
        {
          done = localization["DoneText"];
        }
      }
    }

    private void LoadingPopupSizeChanged(object sender, SizeChangedEventArgs e)
    {
      // Each dimension takes the larger of the root visual's rendered size and the host content
      // size; for example, a root width of 800 and a host width of 1024 give 1024.
      mainGrid.Width = Application.Current.RootVisual.RenderSize.Width < Application.Current.Host.Content.ActualWidth ? Application.Current.Host.Content.ActualWidth : Application.Current.RootVisual.RenderSize.Width;
      mainGrid.Height = Application.Current.RootVisual.RenderSize.Height < Application.Current.Host.Content.ActualHeight ? Application.Current.Host.Content.ActualHeight : Application.Current.RootVisual.RenderSize.Height;
    }
    
  }
}
