/*
 * A tab item whose header can be replaced by a skin-supplied template with a close button and a
 * red-star marker. When closable, the constructor loads the "ClosableTabItemHeader" template and
 * makes it the permanent Header. Any header value assigned later is routed into that template's
 * DataContext, and HeaderText reads it back from there. Clicking the close button raises Close
 * first. Unless HideOnClosing is set, it then removes the item from the nearest TabControl
 * ancestor.
 */
using System.Windows;
using System.Windows.Controls;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public class ClosableTabItem : TemplatableTabItem
  {
    /// <summary>
    /// Instantiated header element, or null when the item is not closable or the skin has no usable
    /// template; it stays the Header for the item's lifetime.
    /// </summary>
    private readonly FrameworkElement headerTemplate;

    private TextBlock txtRedStar;
    public ClosableTabItem() : this(true)
    {
    }

    /// <summary>
    /// Inits new object.
    /// </summary>
    /// <param name="canClose">If set to true tab item can be closed by user.</param>
    public ClosableTabItem(bool canClose)
    {
      // Assigned before Header is touched, because OnHeaderChanged reads CanClose to decide
      // whether to redirect header values.
      CanClose = canClose;

      if (!canClose)
      {
        return;
      }

      var template = SkinManager.UserSkin["ClosableTabItemHeader"] as DataTemplate;
      if (template == null)
      {
        return;
      }

      headerTemplate = template.LoadContent() as FrameworkElement;
      if (headerTemplate == null)
      {
        return;
      }

      // Fires OnHeaderChanged with newHeader equal to headerTemplate, which returns early, so the
      // template is not wrapped in itself.
      Header = headerTemplate;
      var closeButton = headerTemplate.FindName("btnClose") as Button;

      if (closeButton != null)
      {
        closeButton.Click += OnClose;
      }

      txtRedStar = headerTemplate.FindName("txtRedStar") as TextBlock;
    }

    public event RoutedEventHandler Close;
    public bool CanClose { get; private set; }

    public bool HideOnClosing { get; set; }

    /// <summary>
    /// When closable, this is the last header value assigned, recovered from the template's
    /// DataContext.
    /// </summary>
    public string HeaderText
    {
      get
      {
        if (headerTemplate == null)
        {
          return Header.ToString();
        }

        return headerTemplate.DataContext.ToString();
      }
    }

    /// <summary>
    /// Reports false and ignores writes when the template has no txtRedStar element.
    /// </summary>
    public bool ShowRedStar
    {
      get
      {
        if (txtRedStar == null)
        {
          return false;
        }

        return (txtRedStar.Visibility == Visibility.Visible);
      }

      set
      {
        if (txtRedStar != null)
        {
          txtRedStar.Visibility = value == true ? Visibility.Visible : Visibility.Collapsed;
        }
      }
    }

    /// <summary>
    /// Gives the header element the height of the template's TemplateTopSelected grid. The base
    /// call runs first and enforces its own border parts.
    /// </summary>
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();

      var templateTopSelected = GetTemplateChild("TemplateTopSelected") as Grid;

      if (templateTopSelected != null)
      {
        if (headerTemplate != null)
        {
          headerTemplate.Height = templateTopSelected.Height;
        }
      }
      else
      {
      throw new System.Exception("Elements 'TemplateTopUnSelected' doesn't exist in TabControl Template");
      }
    }

    protected override void OnHeaderChanged(object oldHeader, object newHeader)
    {
      if (!CanClose)
      {
        base.OnHeaderChanged(oldHeader, newHeader);
        return;
      }

      // Guard against re-entry: the reassignment of Header below raises this method again with
      // headerTemplate as the new value.
      if (newHeader == headerTemplate)
      {
        return;
      }

      if (headerTemplate != null)
      {
        // For example, setting Header = "Page 1" stores "Page 1" as the DataContext, and Header
        // goes back to the template element.
        headerTemplate.DataContext = newHeader;
      }

      Header = headerTemplate;
      base.OnHeaderChanged(oldHeader, newHeader);
    }

    /// <summary>
    /// Walks the Parent chain upward one level per call and returns the first TabControl found, or
    /// null at the top of the tree.
    /// </summary>
    private static TabControl GetParentTabControl(FrameworkElement tabItem)
    {
      var parent = (FrameworkElement) tabItem.Parent;

      if (parent == null)
      {
        return null;
      }

      if (parent is TabControl)
      {
        return (TabControl) parent;
      }

      return GetParentTabControl(parent);
    }

    /// <summary>
    /// Subscribers to Close run before removal, so they still see the item inside its TabControl.
    /// </summary>
    private void OnClose(object sender, RoutedEventArgs e)
    {
      if (Close != null)
      {
        Close(this, e);
      }

      if (!HideOnClosing)
      {
        var tabControl = GetParentTabControl(this);
        if (tabControl != null)
        {
          tabControl.Items.Remove(this);
          Content = null;
        }
      }
    }
  }
}
