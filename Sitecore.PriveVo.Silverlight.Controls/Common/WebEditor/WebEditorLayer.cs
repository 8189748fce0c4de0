using System.Collections.Generic;
using Sitecore.PriveVo.Models.WebEditor;
using System.Windows;

namespace Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor
{
  /// <summary>
  /// Represents layer in webeditor.
  /// </summary>
  public class WebEditorLayer
  {
    #region Fields

        // Items in this layer.
        private readonly List<WebEditorItem> items = new List<WebEditorItem>();

        // Layer name.
        private readonly string name = string.Empty;

        // Is layer locked.
        private bool isLocked = true;

        // is layer visible.
        private bool isVisible = true;

    #endregion

    #region Ctor
    /// <summary>
    /// Initializes a new instance of the <see cref="WebEditorLayer"/> class.
    /// </summary>
    /// <param name="layer">The layer.</param>
    public WebEditorLayer(PrintWebEditorLayer layer)
    {
      name = layer.Name;

      // Scales the layer index so layers stay apart; layer 2 maps to 20000 and layer 3 to 30000.
      // An index above 214748 overflows int.
      ZIndex = layer.ZIndex * 10000;

      // Assigns fields, not the properties: the setters write to OriginalLayer, which is still
      // null here, and items is empty anyway.
      isLocked = layer.IsLocked;

      isVisible = layer.IsVisible;

      OriginalLayer = layer;
    }
    #endregion

    #region Properties

    public PrintWebEditorLayer OriginalLayer { get; set; }

    /// <summary>
    /// Gets the items.
    /// </summary>
    /// <value>
    /// The items.
    /// </value>
    public List<WebEditorItem> Items
    {
      get
      {
        return items;
      }
    }

    /// <summary>
    /// Gets the name.
    /// </summary>
    /// <value>
    /// The name.
    /// </value>
    public string Name
    {
      get
      {
        return name;
      }
    }

    /// <summary>
    /// Gets or sets the z index.
    /// </summary>
    /// <value>
    /// The z index.
    /// </value>
    public int ZIndex { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is locked.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is locked; otherwise, <c>false</c>.
    /// </value>
    public bool IsLocked
    {
      get
      {
        return isLocked;
      }

      // Applies the state to every item even when the value is unchanged. OriginalLayer must be
      // set, since the new state is mirrored into it.
      set
      {
        if (value)
        {
          LockLayer();
        }
        else
        {
          UnLockLayer();
        }

        isLocked = value;

        OriginalLayer.IsLocked = value;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is visible.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is visible; otherwise, <c>false</c>.
    /// </value>
    public bool IsVisible
    {
      get
      {
        return isVisible;
      }

      set
      {
        if (value)
        {
          ShowLayer();
        }
        else
        {
          HideLayer();
        }

        isVisible = value;

        OriginalLayer.IsVisible = value;
      }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Adds the item.
    /// </summary>
    /// <param name="itemToAdd">
    /// The item to add.
    /// </param>
    public void AddItem(WebEditorItem itemToAdd)
    {
      // The layer's current lock and visibility are not applied to the added item.
      items.Add(itemToAdd);
    }

    /// <summary>
    /// Locks the layer.
    /// </summary>
    private void LockLayer()
    {
      foreach (var item in items)
      {
        RecursiveLock(item, true);
      }
    }

    /// <summary>
    /// Unlocks the layer.
    /// </summary>
    private void UnLockLayer()
    {
      foreach (var item in items)
      {
        RecursiveLock(item, false);
      }
    }

    /// <summary>
    /// Shows the layer.
    /// </summary>
    private void ShowLayer()
    {
      foreach (var item in items)
      {
        RecursiveVisible(item, true);
      }
    }

    /// <summary>
    /// Hides the layer.
    /// </summary>
    private void HideLayer()
    {
      foreach (var item in items)
      {
        RecursiveVisible(item, false);
      }
    }

    /// <summary>
    /// Recursive locks the specified item.
    /// </summary>
    /// <param name="item">
    /// The item.
    /// </param>
    /// <param name="lockItem">
    /// The lock item.
    /// </param>
    private void RecursiveLock(WebEditorItem item, bool lockItem)
    {
      // Locking also turns off hit testing, so locked items ignore pointer input.
      item.IsLocked = lockItem;

      if (lockItem)
      {
        item.HitTestibilityDisable();
      }
      else
      {
        item.HitTestibilityEnable();
      }

      // Only hosted entries that are WebEditorItem are descended into; other entries keep their
      // state.
      foreach (var hostedItem in item.HostedItems)
      {
        if (hostedItem is WebEditorItem)
        {
          RecursiveLock(hostedItem as WebEditorItem, lockItem);
        }
      }
    }

    /// <summary>
    /// Recursives the visible.
    /// </summary>
    /// <param name="item">
    /// The item.
    /// </param>
    /// <param name="visible">
    /// The visible.
    /// </param>
    private void RecursiveVisible(WebEditorItem item, bool visible)
    {
      // Hidden items are collapsed, so they take no layout space.
      item.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;

      foreach (var hostedItem in item.HostedItems)
      {
        if (hostedItem is WebEditorItem)
        {
          RecursiveVisible(hostedItem as WebEditorItem, visible);
        }
      }
    }
    #endregion    
  }
}
