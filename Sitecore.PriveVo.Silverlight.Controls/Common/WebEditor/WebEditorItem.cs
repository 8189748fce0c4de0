using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using Microsoft.Windows;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.Models.WebEditor.Enums;
using Sitecore.PriveVo.Silverlight.Controls.DragDrop;
using Sitecore.PriveVo.Silverlight.Controls.Interactivity;

namespace Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor
{
  /// <summary>
  /// Represents item in webeditor.
  /// </summary>
  public partial class WebEditorItem : UserControl
  {
    #region Delegates

    public delegate void OnAngleUpdated(int angle);

    #endregion

    #region Fields
    /// <summary>
    /// Proprty that represents binding of x coordinate to this control.
    /// </summary>
    public static readonly DependencyProperty XCoordinateProperty =
      DependencyProperty.Register("X", typeof(double), typeof(WebEditorItem), new PropertyMetadata(0d, XChanged));

    /// <summary>
    /// Proprty that represents binding of y coordinate to this control.
    /// </summary>
    public static readonly DependencyProperty YCoordinateProperty =
      DependencyProperty.Register("Y", typeof(double), typeof(WebEditorItem), new PropertyMetadata(0d, YChanged));

    /// <summary>
    /// Proprty that represents binding of x coordinate to this control.
    /// </summary>
    public static readonly DependencyProperty XmmCoordinateProperty =
      DependencyProperty.Register("Xmm", typeof(double), typeof(WebEditorItem), null);

    /// <summary>
    /// Proprty that represents binding of y coordinate to this control.
    /// </summary>
    public static readonly DependencyProperty YmmCoordinateProperty =
      DependencyProperty.Register("Ymm", typeof(double), typeof(WebEditorItem), null);

    /// <summary>
    /// Proprty that represents binding of rotation angle to this control.
    /// </summary>
    public static readonly DependencyProperty AngleProperty =
      DependencyProperty.Register("Angle", typeof(int), typeof(WebEditorItem), null);

    /// <summary>
    /// The cached absolute x.
    /// </summary>
    private double absoluteX;

    /// <summary>
    /// The cached absolute y.
    /// </summary>
    private double absoluteY;

    /// <summary>
    /// Occurs when the angle is updated.
    /// </summary>
    public event OnAngleUpdated AngleUpdated;

    #endregion

    #region Ctor

    /// <summary>
    /// Initializes a new instance of the <see cref="WebEditorItem"/> class.
    /// </summary>
    /// <param name="core">
    /// core of webeditor
    /// </param>
    public WebEditorItem(ICore core)
    {
      BorderWrapper = new Border()
      {
        Background = new SolidColorBrush(Colors.Transparent),
        VerticalAlignment = VerticalAlignment.Stretch,
        HorizontalAlignment = HorizontalAlignment.Stretch,
        IsHitTestVisible = false
      };

      CanvasContainer = new Canvas { Background = new SolidColorBrush(Colors.Transparent) };
      // Clicks on the canvas select this item. HostedItemMouseLeftButtonDown only reacts when the
      // canvas itself was clicked, not a child of it.
      CanvasContainer.MouseLeftButtonDown += HostedItemMouseLeftButtonDown;
      CanvasContainer.Children.Add(BorderWrapper);
      // Keeps the border above hosted items added to the same canvas. It cannot swallow their
      // clicks because it is not hit-test visible.
      Canvas.SetZIndex(BorderWrapper, 1000000);

      // The drop target only offers the Copy effect.
      BorderDragDropTarget target = new BorderDragDropTarget
      {
        AllowDrop = true,
        AllowedSourceEffects = DragDropEffects.Copy,
        Content = CanvasContainer,
        VerticalAlignment = VerticalAlignment.Stretch,
        VerticalContentAlignment = VerticalAlignment.Stretch,
        HorizontalAlignment = HorizontalAlignment.Stretch,
        HorizontalContentAlignment = HorizontalAlignment.Stretch
      };
      target.Drop += DragDropTargetDrop;

      Content = target;

      Core = core;

      HostedItems = new List<UIElement>();

      RenderTransform = rotateTransform;
      // The relative origin makes rotation pivot on the item's centre, whatever its size.
      RenderTransformOrigin = new Point(0.5, 0.5);
      CanRotate = true;

      MaxWidth = core.DefaultMaxItemSize;
      MaxHeight = core.DefaultMaxItemSize;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the proportion.
    /// </summary>
    /// <value>
    /// The proportion.
    /// </value>
    public double Proportion
    {
      get
      {
        // Guards against division by zero. A Height of 0, or NaN when no height is set, yields 1.
        // Example: Width 200, Height 100 gives 2.
        if (Math.Abs(Height - 0) > double.Epsilon)
        {
          return Width / Height;
        }

        return 1;
      }
    }

    /// <summary>
    /// Gets or sets the canvas container.
    /// </summary>
    /// <value>
    /// The canvas container.
    /// </value>
    public Canvas CanvasContainer { get; set; }

    /// <summary>
    /// Gets or sets the hosted items.
    /// </summary>
    /// <value>
    /// The hosted items.
    /// </value>
    public List<UIElement> HostedItems { get; set; }

    /// <summary>
    /// Gets or sets the title.
    /// </summary>
    /// <value>
    /// The title.
    /// </value>
    public string Title { get; set; }

    /// <summary>
    /// Gets or sets the original item.
    /// </summary>
    /// <value>
    /// The original item.
    /// </value>
    public PrintWebEditorItem OriginalItem { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is page item.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is page item; otherwise, <c>false</c>.
    /// </value>
    public bool IsPageItem { get; set; }

    /// <summary>
    /// Gets or sets the parent container.
    /// </summary>
    /// <value>
    /// The parent container.
    /// </value>
    public WebEditorItem ParentContainer { get; set; }

    /// <summary>
    /// Gets or sets the page.
    /// </summary>
    /// <value>
    /// The page.
    /// </value>
    public WebEditorItem Page { get; set; }

    /// <summary>
    /// Gets or sets the item ID.
    /// </summary>
    /// <value>
    /// The item ID.
    /// </value>
    public Guid ItemID { get; set; }

    /// <summary>
    /// Gets or sets the layer.
    /// </summary>
    /// <value>
    /// The layer.
    /// </value>
    public WebEditorLayer Layer { get; set; }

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
    public bool IsLocked { get; set; }

    /// <summary>
    /// Gets or sets the core.
    /// </summary>
    /// <value>
    /// The core object for the webeditor.
    /// </value>
    public ICore Core { get; set; }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    /// <value>
    /// The type of the item.
    /// </value>
    public PrintWebEditorItemType Type { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [show close button].
    /// </summary>
    /// <value>
    /// <c>true</c> if [show close button]; otherwise, <c>false</c>.
    /// </value>
    public bool ShowCloseButton { get; set; }
        
    /// <summary>
    /// Gets or sets a value indicating whether this instance can rotate.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance can rotate; otherwise, <c>false</c>.
    /// </value>
    public bool CanRotate { get; set; }

    /// <summary>
    /// Gets or sets the thickness of the stroke.
    /// </summary>
    /// <value>
    /// The thickness of the stroke.
    /// </value>
    /// <remarks>Obosolete.</remarks>
    [Obsolete]
    public double StrokeThickness { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is fadeable.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is fadeable; otherwise, <c>false</c>.
    /// </value>
    /// <remarks>Obsolete.</remarks>
    [Obsolete]
    public bool IsFadeable { get; set; }

    /// <summary>
    /// Gets a value indicating whether this instance can select.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance can select; otherwise, <c>false</c>.
    /// </value>
    public bool CanSelect
    {
      get
      {
        // OriginalItem must be set before this is read, or it throws. Items in the Places state
        // are never selectable.
        return !IsLocked && Visibility == Visibility.Visible && !IsPageItem && OriginalItem.ItemState != PrintWebEditorItemState.Places;
      }
    }

    /// <summary>
    /// Gets the absolute X.
    /// </summary>
    /// <value>
    /// The absolute X.
    /// </value>
    public double AbsoluteX
    {
      get
      {
        // The field is rewritten on every read, so it only holds the last computed value.
        absoluteX = 0;

        if (ParentContainer != null)
        {
          // Sums X up the ParentContainer chain. Example: X 10, parent X 30, grandparent X 5 gives
          // 45. The chain must end, or this recursion never returns.
          absoluteX = X + ParentContainer.AbsoluteX;
        }
        else
        {
          absoluteX = X;
        }

        return absoluteX;
      }
    }

    /// <summary>
    /// Gets the absolute Y.
    /// </summary>
    /// <value>
    /// The absolute Y.
    /// </value>
    public double AbsoluteY
    {
      get
      {
        absoluteY = 0;

        if (ParentContainer != null)
        {
          // Same sum as AbsoluteX, over Y.
          absoluteY = Y + ParentContainer.AbsoluteY;
        }
        else
        {
          absoluteY = Y;
        }

        return absoluteY;
      }
    }
        
    /// <summary>
    /// Gets or sets the X coordinate.
    /// </summary>
    /// <value>
    /// The X coordinate.
    /// </value>
    public double X
    {
      get
      {
        return (double)GetValue(XCoordinateProperty);
      }

      set
      {
        SetValue(XCoordinateProperty, value);
      }
    }

    /// <summary>
    /// Gets or sets the in designer X.
    /// </summary>
    /// <value>
    /// The in designer X.
    /// </value>
    public double Xmm
    {
      get
      {
        // Xmm has no callback of its own. It follows X through XChanged, so writing it directly
        // does not move the item.
        return (double)GetValue(XmmCoordinateProperty);
      }

      set
      {
        SetValue(XmmCoordinateProperty, value);
      }
    }

    /// <summary>
    /// Gets or sets the in designer Y.
    /// </summary>
    /// <value>
    /// The in designer Y.
    /// </value>
    public double Ymm
    {
      get
      {
        return (double)GetValue(YmmCoordinateProperty);
      }

      set
      {
        SetValue(YmmCoordinateProperty, value);
      }
    }

    /// <summary>
    /// Gets or sets the Y coordinate.
    /// </summary>
    /// <value>
    /// The Y coordinate.
    /// </value>
    public double Y
    {
      get
      {
        return (double)GetValue(YCoordinateProperty);
      }

      set
      {
        SetValue(YCoordinateProperty, value);
      }
    }

    /// <summary>
    /// Gets or sets the angle.
    /// </summary>        
    /// <value>
    /// The angle.
    /// </value>
    public int Angle
    {
      get
      {
        return (int)GetValue(AngleProperty);
      }

      set
      {
        // Only this setter updates rotateTransform and raises AngleUpdated. A value written
        // through AngleProperty directly, for example by a binding, does neither.
        SetValue(AngleProperty, value);
        rotateTransform.Angle = value;

        if (AngleUpdated != null)
        {
          AngleUpdated(value);
        }
      }
    }

    /// <summary>
    /// Gets or sets the offset x.
    /// </summary>
    /// <value>
    /// The offset x.
    /// </value>
    public double OffsetX
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the offset y.
    /// </summary>
    /// <value>
    /// The offset y.
    /// </value>
    public double OffsetY
    {
      get;
      set;
    }

    /// <summary>
    /// The rotate transform.
    /// </summary>
    private readonly RotateTransform rotateTransform = new RotateTransform()
    {
      CenterX = 0.5,
      CenterY = 0.5
    };

    /// <summary>
    /// Gets or sets the border wrapper.
    /// </summary>
    /// <value>
    /// The border wrapper.
    /// </value>
    protected Border BorderWrapper { get; set; }
    #endregion

    #region Methods

    /// <summary>
    /// Adds a control as hosted control in item control.
    /// </summary>
    /// <param name="itemToHost">Item to host.</param>
    public void AddHostedItem(UIElement itemToHost)
    {
      // Safe to call repeatedly: the item is added to the list and the canvas at most once.
      if (!HostedItems.Contains(itemToHost))
      {
        HostedItems.Add(itemToHost);
      }

      if (!CanvasContainer.Children.Contains(itemToHost))
      {
        CanvasContainer.Children.Add(itemToHost);
      }

      // Unsubscribing first leaves exactly one handler, however many times the item is added.
      itemToHost.MouseLeftButtonDown -= HostedItemMouseLeftButtonDown;
      itemToHost.MouseLeftButtonDown += HostedItemMouseLeftButtonDown;
    }

    /// <summary>
    /// Removes the hosted item.
    /// </summary>
    /// <param name="itemToRemove">
    /// The item to remove.
    /// </param>
    /// <returns>
    /// True / false wheter item is removed.
    /// </returns>
    public bool RemoveHostedItem(UIElement itemToRemove)
    {
      // Returns true only when the item was in both HostedItems and the canvas. The list removal
      // happens first either way, and the canvas is not checked if the list did not hold the item.
      if (HostedItems.Remove(itemToRemove) && CanvasContainer.Children.Contains(itemToRemove))
      {
        CanvasContainer.Children.Remove(itemToRemove);
        itemToRemove.MouseLeftButtonDown -= HostedItemMouseLeftButtonDown;
        return true;
      }

      return false;
    }

    /// <summary>
    /// Executes the save preparations.
    /// </summary>
    public virtual void ExecuteSavePreparations()
    {            
      // Width and Height must be converted before X and Y, because the coordinate conversion reads
      // the new millimetre size from OriginalItem.
      OriginalItem.Width = WebEditorGlobalMethods.ConvertPixelsToMillimeters(Width);
      OriginalItem.Height = WebEditorGlobalMethods.ConvertPixelsToMillimeters(Height);
      OriginalItem.X = WebEditorGlobalMethods.ConvertScreenToInDesignCoordinatesFramedItem(
        WebEditorGlobalMethods.ConvertPixelsToMillimeters(X),
        OriginalItem.Width);
      OriginalItem.Y = WebEditorGlobalMethods.ConvertScreenToInDesignCoordinatesFramedItem(
        WebEditorGlobalMethods.ConvertPixelsToMillimeters(Y),
        OriginalItem.Height);
      OriginalItem.Rotation = Angle;
    }

    /// <summary>
    /// Changes the background color.
    /// </summary>
    /// <param name="swatchToSet">
    /// The swatch to set.
    /// </param>
    /// <returns>
    /// If null default color is used.
    /// </returns>
    public virtual string ChangeBackGroundColor(WebEditorSwatch swatchToSet)
    {
      // The base class always returns null; derived items may return something else.
      Background = new SolidColorBrush(swatchToSet.RealColor);

      return null;
    }

    /// <summary>
    /// Hittestibilities the enable.
    /// </summary>
    public virtual void HitTestibilityEnable()
    {
      // Hit testing is not turned back on while the text tool is selected.
      if (Core.SelectedTool != WebEditorSelectedTool.TextTool)
      {
        IsHitTestVisible = true;
      }
    }

    /// <summary>
    /// Hittestibilities the disable.
    /// </summary>
    public virtual void HitTestibilityDisable()
    {
      IsHitTestVisible = false;
    }

    /// <summary>
    /// Changes the alignment.
    /// </summary>
    /// <param name="alignment">
    /// The alignment.
    /// </param>
    public virtual void ChangeAlignment(Alignment alignment)
    {
    }

    /// <summary>
    /// Updates the item.
    /// </summary>
    public virtual void Update()
    {
    }

    /// <summary>
    /// Updates the specified item.
    /// </summary>
    /// <param name="item">The item.</param>
    public virtual void Update(PrintWebEditorItem item)
    {
    }

    /// <summary>
    /// Closes the item.
    /// </summary>
    public virtual void Close()
    {
    }

    /// <summary>
    /// Performs undo operation.
    /// </summary>
    public virtual void Undo()
    {
    }

    /// <summary>
    /// Performs redo operation.
    /// </summary>
    public virtual void Redo()
    {
    }

    /// <summary>
    /// Adds the behaviors.
    /// </summary>
    /// <param name="selectedTool">
    /// The selected tool.
    /// </param>
    public virtual void AddBehaviors(WebEditorSelectedTool selectedTool)
    {
    }

    /// <summary>
    /// Links the item with webeditor.
    /// </summary>
    public virtual void LinkItem()
    {
      // Scales of zero or below count as 1, so the multiplication never zeroes or flips the size.
      if (OriginalItem.VerticalScale <= 0)
      {
        OriginalItem.VerticalScale = 1;
      }

      if (OriginalItem.HorizontalScale <= 0)
      {
        OriginalItem.HorizontalScale = 1;
      }
            
      // The scales are folded into the size, then reset to 1 so a second LinkItem does not apply
      // them again. Example: Height 50 mm with VerticalScale 1.2 becomes 60 mm with scale 1.
      OriginalItem.Height *= OriginalItem.VerticalScale;
      OriginalItem.Width *= OriginalItem.HorizontalScale;
      
      OriginalItem.VerticalScale = 1;
      OriginalItem.HorizontalScale = 1;

      // Width and Height are set first because the X and Y conversions take the new pixel size.
      Width = WebEditorGlobalMethods.ConvertMillimetersToPixels(OriginalItem.Width);
      Height = WebEditorGlobalMethods.ConvertMillimetersToPixels(OriginalItem.Height);

      X = WebEditorGlobalMethods.ConvertInDesignToScreenCoordinatesFramedItem(
        WebEditorGlobalMethods.ConvertMillimetersToPixels(
        OriginalItem.X),
        Width);
      Y = WebEditorGlobalMethods.ConvertInDesignToScreenCoordinatesFramedItem(
        WebEditorGlobalMethods.ConvertMillimetersToPixels(
        OriginalItem.Y),
        Height);

      // Offsets are in pixels and are applied after the conversion from millimetres.
      X += OffsetX;
      Y += OffsetY;

      // C# % keeps the dividend's sign, so adding 360 and taking % 360 again maps every result
      // into 0..359. Example: -90 gives 270, 450 gives 90, -450 gives 270. Math.Round rounds
      // halves to even.
      Angle = (360 + (int)Math.Round(OriginalItem.Rotation) % 360) % 360;

      if (OriginalItem is PrintWebEditorFramedItem)
      {       
        Opacity = ((PrintWebEditorFramedItem)OriginalItem).Opacity / 100;
        BorderWrapper.CornerRadius = new CornerRadius(
          ((PrintWebEditorFramedItem)OriginalItem).CornerTopLeft * 3,
          ((PrintWebEditorFramedItem)OriginalItem).CornerTopRight * 3,
          ((PrintWebEditorFramedItem)OriginalItem).CornerBottomLeft * 3,
          ((PrintWebEditorFramedItem)OriginalItem).CornerBottomRight * 3);

        // Border thickness is 1.5 times the stroke, capped at half the smaller side so the border
        // never covers more than the item. Example: stroke 4, width 10, height 6 gives min(6, 5)
        // and min(6, 3), so 3.
        BorderWrapper.BorderThickness = new Thickness(
          Math.Min(
            Math.Min(((PrintWebEditorFramedItem)OriginalItem).StrokeThickness * 1.5, Width / 2), 
            Math.Min(((PrintWebEditorFramedItem)OriginalItem).StrokeThickness * 1.5, Height / 2)));
        // The wrapper grows by one full thickness and shifts up and left by half of it, so the
        // stroke straddles the item's edge. Example: thickness 3, width 100 gives a wrapper width
        // of 103 placed at -1.5. Left is used for both sides because the thickness is uniform.
        BorderWrapper.Width = Width + BorderWrapper.BorderThickness.Left;
        BorderWrapper.Height = Height + BorderWrapper.BorderThickness.Left;

        Canvas.SetLeft(BorderWrapper, -BorderWrapper.BorderThickness.Left / 2);
        Canvas.SetTop(BorderWrapper, -BorderWrapper.BorderThickness.Left / 2);
      }
    }

    /// <summary>
    /// Called when item is dropped.
    /// </summary>
    /// <param name="droppedItem">
    /// The dropped item.
    /// </param>
    /// <param name="e">
    /// The <see cref="Microsoft.Windows.DragEventArgs"/> instance containing the event data.
    /// </param>
    public virtual void ItemDropped(PrintTreeNode droppedItem, Microsoft.Windows.DragEventArgs e)
    {
    }

    /// <summary>
    /// Hands the tree node dragged onto the item to <see cref="ItemDropped"/>.
    /// </summary>
    /// <param name="sender">The drop target.</param>
    /// <param name="e">The <see cref="Microsoft.Windows.DragEventArgs"/> instance containing the event data.</param>
    private void DragDropTargetDrop(object sender, Microsoft.Windows.DragEventArgs e)
    {
      // Only the first entry of a dragged selection is used, and only when it is a TreeViewItem
      // tagged with a PrintTreeNode. Any other payload is ignored.
      ItemDragEventArgs args = e.Data.GetData(typeof(ItemDragEventArgs)) as ItemDragEventArgs;
      SelectionCollection collection = args != null ? args.Data as SelectionCollection : null;

      if (collection != null && collection.Count != 0)
      {
        TreeViewItem sourceItem = collection[0].Item as TreeViewItem;
        if (sourceItem != null && sourceItem.Tag is PrintTreeNode)
        {
          ItemDropped((PrintTreeNode)sourceItem.Tag, e);
        }
      }
    }
    

    /// <summary>
    /// Makes the undo redo preperations.
    /// </summary>
    /// <param name="type">
    /// The type.
    /// </param>
    public virtual void MakeUndoRedoPreperations(WebEditorUndoRedoOperationType type)
    {
      // Values are captured before the change, so the undo entry holds the prior state. Operation
      // types other than Resize, Move and Rotate record nothing.
      WebEditorUndoRedoOperation<WebEditorItem> undoRedoArg = new WebEditorUndoRedoOperation<WebEditorItem>();
      List<WebEditorUndoRedoOperation<WebEditorItem>> lstUndoOperations =
        new List<WebEditorUndoRedoOperation<WebEditorItem>>();
      switch (type)
      {
        case WebEditorUndoRedoOperationType.Resize:
            undoRedoArg.OperationType = WebEditorUndoRedoOperationType.Resize;
            undoRedoArg.ManagedItem = this;
            // Resize values are stored in the order X, Y, Width, Height.
            undoRedoArg.ValueArguments.Add(X);
            undoRedoArg.ValueArguments.Add(Y);
            undoRedoArg.ValueArguments.Add(Width);
            undoRedoArg.ValueArguments.Add(Height);
            lstUndoOperations.Add(undoRedoArg);
            //handle bindings in case of scale
            if (Type == PrintWebEditorItemType.ScaleImage)
            {
              // A ScaleImage must host at least one item, and HostedItems[0] must be a
              // WebEditorItem, or this throws. Its geometry is recorded alongside the frame's.
              WebEditorUndoRedoOperation<WebEditorItem> undoRedoArg1 =
                new WebEditorUndoRedoOperation<WebEditorItem>()
                {
                  OperationType = WebEditorUndoRedoOperationType.Resize,
                  ManagedItem = (WebEditorItem)HostedItems[0]
                };
              undoRedoArg1.ValueArguments.Add(undoRedoArg1.ManagedItem.X);
              undoRedoArg1.ValueArguments.Add(undoRedoArg1.ManagedItem.Y);
              undoRedoArg1.ValueArguments.Add(undoRedoArg1.ManagedItem.Width);
              undoRedoArg1.ValueArguments.Add(undoRedoArg1.ManagedItem.Height);
              lstUndoOperations.Add(undoRedoArg1);
            }
            Core.AddUndoOperation(lstUndoOperations, false);
            break;
        case WebEditorUndoRedoOperationType.Move:
            undoRedoArg.OperationType = WebEditorUndoRedoOperationType.Move;
            undoRedoArg.ManagedItem = this;
            undoRedoArg.ValueArguments.Add(X);
            undoRedoArg.ValueArguments.Add(Y);
            lstUndoOperations.Add(undoRedoArg);

            // Move records every selected item so the whole selection can be restored. This item
            // is skipped because it is already the first entry.
            foreach (var selectedItem in Core.SelectedItems)
            {
              if (selectedItem != this)
              {
                undoRedoArg = new WebEditorUndoRedoOperation<WebEditorItem>
                                {
                                  OperationType = WebEditorUndoRedoOperationType.Move,
                                  ManagedItem = selectedItem
                                };
                undoRedoArg.ValueArguments.Add(selectedItem.X);
                undoRedoArg.ValueArguments.Add(selectedItem.Y);

                lstUndoOperations.Add(undoRedoArg);
              }
            }

            Core.AddUndoOperation(lstUndoOperations, false);
            break;
        case WebEditorUndoRedoOperationType.Rotate:
            undoRedoArg.OperationType = WebEditorUndoRedoOperationType.Rotate;
            undoRedoArg.ManagedItem = this;
            undoRedoArg.ValueArguments.Add(Angle);
            lstUndoOperations.Add(undoRedoArg);
            Core.AddUndoOperation(lstUndoOperations, false);
            break;
      }
    }

    /// <summary>
    /// Moves this instance.
    /// </summary>
    /// <param name="prepareUndo">
    /// The prepare undo.
    /// </param>
    /// <param name="horizontalChange">
    /// The horizontal change.
    /// </param>
    /// <param name="verticalChange">
    /// The vertical change.
    /// </param>
    public virtual void Move(bool prepareUndo, double horizontalChange, double verticalChange)
    {
      // The snapshot is taken before X and Y change, so it holds the pre-move position.
      if (prepareUndo)
      {
        MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Move);
      }

      X += horizontalChange;
      Y += verticalChange;

      MoveBehavior moveBehavior =
        (MoveBehavior)
        Interaction.GetBehaviors(this).FirstOrDefault(o => o is MoveBehavior);
      if (moveBehavior != null)
      {
        // The behavior is given the same delta so its own position state stays in line with X and
        // Y.
        moveBehavior.ChangePosition(horizontalChange, verticalChange);
      }
    }

    /// <summary>
    /// Rotates the specified angle.
    /// </summary>
    /// <param name="angle">
    /// The angle.
    /// </param>
    public virtual void Rotate(int angle)
    {
      // Unlike Move, a rotation always records an undo entry.
      MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Rotate);
      Angle = angle;
      RotateBehavior rotateBehavior =
        (RotateBehavior)
        Interaction.GetBehaviors(this).FirstOrDefault(o => o is RotateBehavior);
      if (rotateBehavior != null)
      {
        // Reads back the value just set so the behavior matches the item's angle.
        rotateBehavior.Angle = Angle;
      }
    }

    /// <summary>
    /// Resizes the specified width.
    /// </summary>
    /// <param name="width">
    /// The width.
    /// </param>
    /// <param name="height">
    /// The height.
    /// </param>
    public virtual void Resize(double width, double height)
    {
      // This method sets no size itself. With neither behavior attached, the call only records an
      // undo entry.
      MakeUndoRedoPreperations(WebEditorUndoRedoOperationType.Resize);
      ResizeBehavior resizeBehavior =
        Interaction.GetBehaviors(this).FirstOrDefault(o => o is ResizeBehavior) as
        ResizeBehavior;
      if (resizeBehavior != null)
      {
        resizeBehavior.UpdateSize(width, height);
      }

      RotateBehavior rotateBehavior =
        Interaction.GetBehaviors(this).FirstOrDefault(o => o is RotateBehavior) as
        RotateBehavior;
      if (rotateBehavior != null)
      {
        rotateBehavior.UpdateSize(width, height);
      }
    }

    /// <summary>
    /// Selects the item.
    /// </summary>
    public void SelectItem()
    {
      Core.SelectItem(this, false);
    }

    /// <summary>
    /// Called when [X changed].
    /// </summary>
    /// <param name="d">
    /// The dependency object.
    /// </param>
    /// <param name="args">
    /// The args.
    /// </param>
    private static void XChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
    {
      WebEditorItem item = d as WebEditorItem;
      if (item != null)
      {
        // Keeps Xmm in millimetres matching X in pixels on every change, including bindings and
        // animations.
        item.Xmm = WebEditorGlobalMethods.ConvertPixelsToMillimeters((double)args.NewValue);
      }
    }

    /// <summary>
    /// Called when [Y changed].
    /// </summary>
    /// <param name="d">
    /// The d.
    /// </param>
    /// <param name="args">
    /// The args.
    /// </param>
    private static void YChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
    {
      WebEditorItem item = d as WebEditorItem;
      if (item != null)
      {
        item.Ymm = WebEditorGlobalMethods.ConvertPixelsToMillimeters((double)args.NewValue);
      }
    }

    /// <summary>
    /// Hosteds the item mouse left button down.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="e">
    /// The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.
    /// </param>
    private void HostedItemMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Mouse events bubble. Comparing sender with OriginalSource means only the element actually
      // clicked selects the item, so one click does not select it again as the event bubbles up to
      // the canvas.
      if (sender == e.OriginalSource)
      {
        Core.SelectItem(this, false);
      }
    }
    #endregion
  }
}
