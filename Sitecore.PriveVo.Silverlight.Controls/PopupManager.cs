using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Sitecore.PriveVo.Silverlight.Controls.Common;

namespace Sitecore.PriveVo.Silverlight.Controls
{
    /// <summary>
    /// Manages Display of Popup Controls.
    /// </summary>
    public static class PopupManager
    {
        #region Fields (1) 

        // The locations where controls will be popped.
        private static Popup refreshPopup;

        #endregion Fields 

        #region Properties (2) 

        /// <summary>
        /// Gets a Reference to the last parent control that initiated a Popup.
        /// </summary>
        public static UserControl CurrentParent
        {
            // Only the refresh popup is kept in a field. So this reports the parent of the current
            // refresh, and is null when none is showing. Popups from OpenPopup are not reflected
            // here.
            get { return refreshPopup != null && refreshPopup.Child is PopUpControl ? (refreshPopup.Child as PopUpControl).ParentControl : null; }
        }

        /// <summary>
        /// Gets or sets the last known Global Mouse Position.
        /// </summary>
        public static Point GlobalMousePosition { get; set; }

        #endregion Properties 

        #region Methods (8) 

        /// <summary>
        /// Opens a popup that contains the passed in control.
        /// When calling this method, the specified title is defaulted to "Title", showClose = true, and isResizable = false.
        /// </summary>
        /// <param name="controlToPop">The control to pop.</param>
        /// <param name="popupParent">The usercontrol that you want to popup from.</param>      
        public static void OpenPopup(IDialogControl controlToPop, UserControl popupParent)
        {
            OpenPopup(controlToPop, popupParent, "Title");
        }

        /// <summary>
        /// Opens a popup that contains the passed in control. 
        /// When calling this method, showClose = true, and isResizable = false.
        /// </summary>
        /// <param name="controlToPop">The control to pop.</param>
        /// <param name="popupParent">The usercontrol that you want to popup from.</param>
        /// <param name="popupTitle">The title to be displayed on the popup.</param>
        public static void OpenPopup(IDialogControl controlToPop, UserControl popupParent, string popupTitle)
        {
            // Animate the opacity to the popupParent.
            DoubleAnimation animation = new DoubleAnimation
            {
                From = popupParent.Opacity,
                To = .55,
                Duration = new Duration(TimeSpan.FromMilliseconds(300))
            };
            // The parent dims to 0.55 over 300 ms. Eliminate animates it back to 1.
            AnimationHelpers.BeginAnimation(popupParent, UIElement.OpacityProperty, animation);

            popupParent.SizeChanged += PopupParentSizeChanged;

            // The overlay is opened before the content popup. Its reference is stored in the
            // content popup's Tag so Eliminate can close both together.
            Popup modalPopup = ShowModalPopup();

            Popup popup = new Popup();
            PopUpControl popupContainer = new PopUpControl(controlToPop, popupParent, popupTitle);
            popupContainer.MovePopup += ControlContainerMovePopup;
            popupContainer.ClosePopup += ControlContainerClosePopup;
            popupContainer.MouseRightButtonDown += ControlContainerMouseRightButtonDown;

            popup.Child = popupContainer;
            popup.IsOpen = true;
            // Eliminate reads this Tag back with "as Popup" to close the overlay.
            popup.Tag = modalPopup;

            // Measuring with unbounded size fills DesiredSize with the container's natural size
            // before any layout pass. The centring below needs that size.
            popupContainer.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            // The container is centred on the host. For example, a 1024-wide host and a 400-wide
            // container give 512 − 200 = 312.
            popup.HorizontalOffset =
                Application.Current.Host.Content.ActualWidth / 2 - popupContainer.DesiredSize.Width / 2;

            // A container wider than the host would get a negative offset. Clamping to 0 keeps its
            // top-left corner on screen.
            if (popup.HorizontalOffset < 0)
            {
                popup.HorizontalOffset = 0;
            }

            popup.VerticalOffset = Application.Current.Host.Content.ActualHeight / 2 - popupContainer.DesiredSize.Height / 2;

            if (popup.VerticalOffset < 0)
            {
                popup.VerticalOffset = 0;
            }

            // See if the popup was opened from another popup and if so, calculate the proper offset
            // and fade out the PopUpControl's closeButton.

            if (popupParent is IDialogControl
                && (popupParent as IDialogControl).ParentControl is PopUpControl
                && (popupParent as IDialogControl).ParentControl.Parent is Popup)
            {
                // When the parent dialog sits inside another popup, the new one is centred over it
                // instead. For example, a parent popup at 100 with a 600-wide parent and a
                // 200-wide container gives 100 + 300 − 100 = 300. These nested offsets are not
                // clamped to 0.
                var currentPopup = (popupParent as IDialogControl).ParentControl.Parent as Popup;
                if (currentPopup != null)
                {
                    popup.HorizontalOffset = currentPopup.HorizontalOffset + popupParent.ActualWidth / 2 -
                                             popupContainer.DesiredSize.Width / 2;
                    popup.VerticalOffset = currentPopup.VerticalOffset + popupParent.ActualHeight / 2 -
                                           popupContainer.DesiredSize.Height / 2;
                }

                (((PopUpControl)(popupParent as IDialogControl).ParentControl).btnClose).Opacity = 0.55;
            }
        }

        /// <summary>
        /// Opens a popup that contains the passed in control. 
        /// When calling this method, isResizable = false.
        /// </summary>
        /// <param name="controlToPop">The control to pop.</param>
        /// <param name="popupParent">The usercontrol that you want to popup from.</param>
        /// <param name="popupTitle">The title to be displayed on the popup.</param>
        /// <param name="showClose">Should the close button be shown.</param>
        public static void OpenPopup(IDialogControl controlToPop, UserControl popupParent, string popupTitle, bool showClose)
        {
            // Animate the opacity to the popupParent.
            DoubleAnimation animation = new DoubleAnimation
            {
                From = popupParent.Opacity,
                To = .55,
                Duration = new Duration(TimeSpan.FromMilliseconds(300))
            };
            // The parent dims to 0.55 over 300 ms, as in the other overloads.
            AnimationHelpers.BeginAnimation(popupParent, UIElement.OpacityProperty, animation);

            popupParent.SizeChanged += PopupParentSizeChanged;

            Popup modalPopup = ShowModalPopup();

            Popup popup = new Popup();            
            // The steps match the three-argument overload. showClose is passed on to the
            // container.
            PopUpControl popupContainer = new PopUpControl(controlToPop, popupParent, popupTitle, showClose);            
            popupContainer.MovePopup += ControlContainerMovePopup;
            popupContainer.ClosePopup += ControlContainerClosePopup;
            popupContainer.MouseRightButtonDown += ControlContainerMouseRightButtonDown;

            popup.Child = popupContainer;
            popup.IsOpen = true;
            popup.Tag = modalPopup;

            popupContainer.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            popup.HorizontalOffset =
                Application.Current.Host.Content.ActualWidth / 2 - popupContainer.DesiredSize.Width / 2;

            if (popup.HorizontalOffset < 0)
            {
                popup.HorizontalOffset = 0;
            }

            popup.VerticalOffset = Application.Current.Host.Content.ActualHeight / 2 - popupContainer.DesiredSize.Height / 2;

            if (popup.VerticalOffset < 0)
            {
                popup.VerticalOffset = 0;
            }

            // See if the popup was opened from another popup and if so, calculate the proper offset
            // and fade out the PopUpControl's closeButton.
            
            if (popupParent is IDialogControl
                && (popupParent as IDialogControl).ParentControl is PopUpControl
                && (popupParent as IDialogControl).ParentControl.Parent is Popup)
            {
                var currentPopup = (popupParent as IDialogControl).ParentControl.Parent as Popup;
                if (currentPopup != null)
                {
                    popup.HorizontalOffset = currentPopup.HorizontalOffset + popupParent.ActualWidth / 2 -
                                             popupContainer.DesiredSize.Width / 2;
                    popup.VerticalOffset = currentPopup.VerticalOffset + popupParent.ActualHeight / 2 -
                                           popupContainer.DesiredSize.Height / 2;
                }

                (((PopUpControl)(popupParent as IDialogControl).ParentControl).btnClose).Opacity = 0.55;
            }
        }

        /// <summary>
        /// Opens a popup that contains the passed in control.
        /// </summary>
        /// <param name="controlToPop">The control to pop.</param>
        /// <param name="popupParent">The usercontrol that you want to popup from.</param>
        /// <param name="popupTitle">The title to be displayed on the popup.</param>
        /// <param name="showClose">Should the close button be shown.</param>
        /// <param name="isResizable">Should the popup be resizable?</param>
        public static void OpenPopup(IDialogControl controlToPop, UserControl popupParent, string popupTitle, bool showClose, bool isResizable, bool isToolbarPopup = false)
        {
            // Animate the opacity to the popupParent.
            DoubleAnimation animation = new DoubleAnimation
                                            {
                                                From = popupParent.Opacity,
                                                To = .55,
                                                Duration = new Duration(TimeSpan.FromMilliseconds(300))
                                            };
            AnimationHelpers.BeginAnimation(popupParent, UIElement.OpacityProperty, animation);

            popupParent.SizeChanged += PopupParentSizeChanged;

            Popup modalPopup = ShowModalPopup();

            Popup popup = new Popup();            
            // isToolbarPopup defaults to false and is only passed on to the container.
            PopUpControl popupContainer = new PopUpControl(controlToPop, popupParent, popupTitle, showClose, isResizable, isToolbarPopup);
            popupContainer.MovePopup += ControlContainerMovePopup;
            popupContainer.ClosePopup += ControlContainerClosePopup;
            // Only this overload subscribes ResizePopup. Eliminate removes the handler from every
            // container, which does nothing when it was never added.
            popupContainer.ResizePopup += ControlContainerResizePopup;
            popupContainer.MouseRightButtonDown += ControlContainerMouseRightButtonDown;

            popup.Child = popupContainer;
            popup.IsOpen = true;
            popup.Tag = modalPopup;

            popupContainer.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            popup.HorizontalOffset = Application.Current.Host.Content.ActualWidth / 2 - popupContainer.DesiredSize.Width / 2;

            if (popup.HorizontalOffset < 0)
            {
                popup.HorizontalOffset = 0;
            }

            popup.VerticalOffset = Application.Current.Host.Content.ActualHeight / 2 - popupContainer.DesiredSize.Height / 2;

            if (popup.VerticalOffset < 0)
            {
                popup.VerticalOffset = 0;
            }

            // See if the popup was opened from another popup and if so, calculate the proper offset
            // and fade out the PopUpControl's closeButton.

            if (popupParent is IDialogControl
                && (popupParent as IDialogControl).ParentControl is PopUpControl
                && (popupParent as IDialogControl).ParentControl.Parent is Popup)
            {
                var currentPopup = (popupParent as IDialogControl).ParentControl.Parent as Popup;
                if (currentPopup != null)
                {
                    popup.HorizontalOffset = currentPopup.HorizontalOffset + popupParent.ActualWidth / 2 -
                                             popupContainer.DesiredSize.Width / 2;
                    popup.VerticalOffset = currentPopup.VerticalOffset + popupParent.ActualHeight / 2 -
                                           popupContainer.DesiredSize.Height / 2;
                }

                // Fade out the PopUpControl's close button.
                (((PopUpControl)(popupParent as IDialogControl).ParentControl).btnClose).Opacity = 0.55;
            }
        }

        /// <summary>
        /// Inits the "refreshing" popup.
        /// </summary>
        /// <param name="popupParent">The popup parent.</param>
        /// <param name="title">The title.</param>
        /// <param name="forceNewRefresh">if set to <c>true</c> [force new refresh].</param>
        public static void InitiateRefresh(UserControl popupParent, string title, bool forceNewRefresh)
        {
            // With forceNewRefresh, any existing refresh is closed and replaced. Otherwise at most
            // one refresh shows, and later requests are dropped while one is open.
            if (forceNewRefresh)
            {
                // Close the other refresh.
                CloseRefresh();
            }
            else if (refreshPopup != null)
            {
                // Don't cover up other refreshes.
                return;
            }

            Refresh(popupParent, title);
        }

        /// <summary>
        /// Inits the "refreshing" popup.
        /// </summary>
        /// <param name="popupParent">The popup parent.</param>
        /// <param name="title">The title.</param>
        public static void InitiateRefresh(UserControl popupParent, string title)
        {
            // Only one refresh popup is tracked. A second request would overwrite the field and
            // lose the first.
            if (refreshPopup != null)
            {
                // Don't cover up other refreshes.
                return;
            }

            Refresh(popupParent, title);
        }

        /// <summary>
        /// Closes the "refreshing" popup.
        /// </summary>
        public static void CloseRefresh()
        {
            if (refreshPopup != null && refreshPopup.Child != null)
            {
                // Eliminate restores the parent's opacity and focus and closes the overlay kept in
                // the Tag.
                Eliminate((PopUpControl)refreshPopup.Child);
                refreshPopup = null;
            }
        }

        /// <summary>
        /// Shows the modal popup.
        /// </summary>
        /// <returns></returns>
        private static Popup ShowModalPopup()
        {
            // A transparent background, rather than none, makes the whole canvas hit-testable. It
            // therefore takes clicks meant for the content behind it. It is sized once, to the
            // host's size at open time.
            Canvas modalCanvas = new Canvas
            {
                Width = Application.Current.Host.Content.ActualWidth,
                Height = Application.Current.Host.Content.ActualHeight,
                Background = new SolidColorBrush(Colors.Transparent)
            };
            modalCanvas.MouseRightButtonDown += ModalCanvasMouseRightButtonDown;

            Popup popup = new Popup {Child = modalCanvas, IsOpen = true};
            return popup;
        }

        private static void CloseModalPopup(Popup popup)
        {
            // The IsOpen check makes a repeated close do nothing. A missing or non-Popup Tag
            // arrives as null and is ignored.
            if (popup != null && popup.IsOpen)
            {
                popup.IsOpen = false;
                popup.Child.MouseRightButtonDown -= ModalCanvasMouseRightButtonDown;
            }
        }

        /// <summary>
        /// Displays a "refreshing" popup with the given title.
        /// </summary>
        /// <param name="popupParent">The usercontrol that you want to refresh from.</param>
        /// <param name="title">The title to be displayed on the popup.</param>
        private static void Refresh(UserControl popupParent, string title)
        {
            // Animate the opacity to the popupParent.
            DoubleAnimation animation = new DoubleAnimation
                                            {
                                                From = popupParent.Opacity,
                                                To = .55,
                                                Duration = new Duration(TimeSpan.FromMilliseconds(300))
                                            };
            AnimationHelpers.BeginAnimation(popupParent, UIElement.OpacityProperty, animation);

            // Add a SizeChanged event to resize the Refresh popup.
            popupParent.SizeChanged += PopupParentSizeChanged;

            Popup modalPopup = ShowModalPopup();

            refreshPopup = new Popup(); 
            // With showClose false and no ClosePopup handler attached, the refresh popup can only
            // be closed through CloseRefresh.
            PopUpControl popupContainer = new PopUpControl(new RefreshControl(), popupParent, title, false);            
            popupContainer.MovePopup += ControlContainerMovePopup;
            popupContainer.MouseRightButtonDown += ControlContainerMouseRightButtonDown;

            refreshPopup.Child = popupContainer;
            refreshPopup.IsOpen = true;
            refreshPopup.Tag = modalPopup;

            refreshPopup.Child.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            // With a sized parent the offset is host width − half the parent − half the child. For
            // example, 1000 − 400 − 100 = 500 for an 800-wide parent and a 200-wide child. An
            // unmeasured parent, with size 0, falls back to centring on the host.
            refreshPopup.HorizontalOffset = popupParent.ActualWidth > 0 ? Application.Current.Host.Content.ActualWidth - popupParent.ActualWidth / 2 - refreshPopup.Child.DesiredSize.Width / 2 :
                                            Application.Current.Host.Content.ActualWidth / 2 - refreshPopup.Child.DesiredSize.Width / 2;
            refreshPopup.VerticalOffset = popupParent.ActualHeight > 0 ? Application.Current.Host.Content.ActualHeight - popupParent.ActualHeight / 2 - refreshPopup.Child.DesiredSize.Height / 2 :
                                          Application.Current.Host.Content.ActualHeight / 2 - refreshPopup.Child.DesiredSize.Height / 2;

            // Focus moves to the refresh container. Eliminate later returns it to the last focused
            // element.
            popupContainer.Focus();

            // See if the refresh was initiated from within a popup and if so, calculate the proper offset
            // and fade out the PopUpControl's closeButton.

            if (popupParent is IDialogControl
                && (popupParent as IDialogControl).ParentControl is PopUpControl
                && (popupParent as IDialogControl).ParentControl.Parent is Popup)
            {
                var currentPopup = (popupParent as IDialogControl).ParentControl.Parent as Popup;
                if (currentPopup != null)
                {
                    refreshPopup.HorizontalOffset = currentPopup.HorizontalOffset + popupParent.ActualWidth / 2 -
                                             refreshPopup.Child.DesiredSize.Width / 2;
                    refreshPopup.VerticalOffset = currentPopup.VerticalOffset + popupParent.ActualHeight / 2 -
                                           refreshPopup.Child.DesiredSize.Height / 2;
                }

                // Fade out the PopUpControl's closeButton.
                (((PopUpControl)(popupParent as IDialogControl).ParentControl).btnClose).Opacity = 0.55;
            }
        }

        /// <summary>
        /// Popup Parent was Changed Size.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Size Change Event Arguments.</param>
        private static void PopupParentSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // This acts only when the sender's Tag holds a Popup. That popup is then stretched to
            // the host's current size.
            if (((FrameworkElement) sender).Tag is Popup)
            {
                ((Popup) ((FrameworkElement) sender).Tag).Width = Application.Current.Host.Content.ActualWidth;
                ((Popup) ((FrameworkElement) sender).Tag).Height = Application.Current.Host.Content.ActualHeight;
            }
        }

        /// <summary>
        /// Handles the MouseRightButtonDown event of the ControlContainer control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private static void ControlContainerMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking right-clicks handled stops them bubbling past the container. In Silverlight
            // this also suppresses the plug-in's default right-click menu.
            e.Handled = true;
        }

        /// <summary>
        /// Handles the MouseRight ButtonDown event of the ModalCanvas control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private static void ModalCanvasMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // This is the same suppression for right-clicks on the modal overlay.
            e.Handled = true;
        }       


        /// <summary>
        /// Handles the ClosePopup event of the ControlContainer control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private static void ControlContainerClosePopup(PopUpControl sender)
        {
            Eliminate(sender);
        }

        /// <summary>
        /// Handles the MovePopup event of the ControlContainer control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="newLocation">The new location.</param>
        private static void ControlContainerMovePopup(PopUpControl sender, Point newLocation)
        {
            ((Popup)sender.Parent).HorizontalOffset = ((Popup)sender.Parent).HorizontalOffset + newLocation.X;
            ((Popup)sender.Parent).VerticalOffset = ((Popup)sender.Parent).VerticalOffset + newLocation.Y;
        }

        /// <summary>
        /// Handles the ResizePopup event of the ControlContainer control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="horizontalChange">The horizontal change.</param>
        /// <param name="verticalChange">The vertical change.</param>
        private static void ControlContainerResizePopup(PopUpControl sender, double horizontalChange, double verticalChange)
        {
            // The cast throws if ContentControl is something other than a UserControl. Null
            // content falls back to bounding the container's own size.
            UserControl userControl = (UserControl)sender.ContentControl;
            UserControl resizableUserControl = userControl ?? sender;

            // Resize the Height.
            if (resizableUserControl.ActualHeight + verticalChange > resizableUserControl.MinHeight &&
                    resizableUserControl.ActualHeight + verticalChange < sender.ParentControl.ActualHeight)
            {
                // The height changes only while the new height stays strictly above MinHeight and
                // strictly below the parent control's height. A drag past either bound is ignored
                // as a whole, not clamped. Width is checked on its own.
                sender.Height = sender.ActualHeight + verticalChange;
                // The content grows by the same delta as the container so the two stay in step.
                if (userControl != null) userControl.Height = userControl.ActualHeight + verticalChange;
            }

            // Resize the Width.
            if (resizableUserControl.ActualWidth + horizontalChange > resizableUserControl.MinWidth &&
                resizableUserControl.ActualWidth + horizontalChange < sender.ParentControl.ActualWidth)
            {
                sender.Width = sender.ActualWidth + horizontalChange;
                if (userControl != null) userControl.Width = userControl.ActualWidth + horizontalChange;
            }
        }

        /// <summary>
        /// Eliminates the specified control to close.
        /// </summary>
        /// <param name="controlToClose">The control to close.</param>
        private static void Eliminate(PopUpControl controlToClose)
        {
            // Read the popup before Child is set to null below, because that detaches the
            // container and leaves its Parent unset.
            Popup popup = (Popup)controlToClose.Parent;
            UserControl parent = controlToClose.ParentControl;

            // If the ControlContainer is a child of a child, fade back in the parent ControlContainer's CloseButton.
            if (parent is IDialogControl
                && (parent as IDialogControl).ParentControl is PopUpControl
                && (parent as IDialogControl).ParentControl.Parent is Popup)
            {
                ((PopUpControl)(parent as IDialogControl).ParentControl).btnClose.Opacity = 1;
            }

            // Focus goes back to the element that was focused before the popup opened, when that
            // is a Control. Otherwise it goes to the root visual, which must be a UserControl or
            // the cast throws.
            if (controlToClose.LastFocusedElement is Control)
            {
                (controlToClose.LastFocusedElement as Control).Focus();
            }
            else
            {
                ((UserControl)Application.Current.RootVisual).Focus();
            }

            // The overlay comes from the Tag set at open time. It has to be closed while the popup
            // still holds it, or the transparent canvas stays over the host and keeps taking
            // clicks.
            CloseModalPopup(popup.Tag as Popup);

            controlToClose.MovePopup -= ControlContainerMovePopup;
            controlToClose.ClosePopup -= ControlContainerClosePopup;
            controlToClose.MouseRightButtonDown -= ControlContainerMouseRightButtonDown;
            controlToClose.ResizePopup -= ControlContainerResizePopup;
            
            popup.SizeChanged -= PopupParentSizeChanged;
            
            popup.IsOpen = false;
            popup.Child = null;
            
            // This runs after the popup is detached, using the container's ParentControl. The fade
            // starts from the parent's current opacity, normally 0.55, and returns to 1 over 300
            // ms.
            DoubleAnimation animation = new DoubleAnimation
            {
                From = controlToClose.ParentControl.Opacity,
                To = 1,
                Duration = new Duration(TimeSpan.FromMilliseconds(300))
            };
            AnimationHelpers.BeginAnimation(controlToClose.ParentControl, UIElement.OpacityProperty, animation);
        }

        #endregion Methods 
    }
}
