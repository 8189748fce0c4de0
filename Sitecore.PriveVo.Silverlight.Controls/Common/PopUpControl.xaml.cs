/*
 * Wraps an IDialogControl in a skinned frame with a title header, an optional close button, a drag
 * thumb and an optional bottom-right resize thumb. The popup never moves, resizes or removes
 * itself; it raises MovePopup and ResizePopup with raw drag deltas and ClosePopup for its owner to
 * act on. Closing always goes through the content: the close button or Escape calls the content's
 * Close, the content raises OnClosing, and ContentControlInitiateClose detaches it and raises
 * ClosePopup. Once loaded, it records the previously focused element, moves focus into the content
 * and handles Escape and Enter there.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
    public partial class PopUpControl : UserControl
    {
        private readonly IDialogControl contentControl;

        /// <summary>
        /// Only builds the visual tree; contentControl stays null and no closing, loading or key
        /// handlers are attached.
        /// </summary>
        public PopUpControl()
        {
            InitializeComponent();
        }

        public PopUpControl(IDialogControl contentControl, UserControl parent, string title)
            : this(contentControl, parent, title, true, false, false) {}

        public PopUpControl(IDialogControl contentControl, UserControl parent, string title, bool showClose)
            : this(contentControl, parent, title, showClose, false, false) {}

        /// <summary>
        /// The content must be a UserControl, because it is cast to one for alignment, and it gets
        /// this popup as its ParentControl before anything else is wired.
        /// </summary>
        public PopUpControl(IDialogControl contentControl, UserControl parent, string title, bool showClose,
                            bool isResizable, bool isToolbarPopup)
        {
            InitializeComponent();

            contentControl.ParentControl = this;
            this.contentControl = contentControl;
            if(!showClose)
            {
                // Removing the button, rather than hiding it, is what PopUpControlKeyDown checks
                // to decide whether Escape may close the popup.
                grdHeader.Children.Remove(btnClose);
            }

            txtHeader.Text = title;
            ParentControl = parent;

            contentControl.OnClosing += ContentControlInitiateClose;

            stkContainer.Content = ContentControl;
            ((UserControl)ContentControl).HorizontalAlignment = HorizontalAlignment.Stretch;
            ((UserControl)ContentControl).VerticalAlignment = VerticalAlignment.Stretch;
            SetStyles(isResizable, isToolbarPopup);

            Loaded += PopUpControlLoaded;
        }

        public delegate void ClosePopupHandler(PopUpControl sender);

        public delegate void MoveHandler(PopUpControl sender, Point newLocation);

        public delegate void ResizeHandler(PopUpControl sender, double horizontalChange, double verticalChange);

        public event ResizeHandler ResizePopup;

        public event MoveHandler MovePopup;

        public event ClosePopupHandler ClosePopup;

        public IDialogControl ContentControl
        {
            get { return contentControl; }
        }

        public UserControl ParentControl { get; set; }

        public object LastFocusedElement { get; set; }

        /// <summary>
        /// Clears the scroll viewer's content before notifying listeners, so the dialog control is
        /// already out of this popup's tree when ClosePopup handlers run.
        /// </summary>
        private void ContentControlInitiateClose()
        {
            stkContainer.Content = null;

            if(ClosePopup != null)
            {
                ClosePopup(this);
            }
        }

        private void BtnCloseClick(object sender, RoutedEventArgs e)
        {
            contentControl.Close();
        }

        /// <summary>
        /// The Point carries the change since the last drag event, not a position; a handler must
        /// add it to the current location, e.g. (5, -3) means five right and three up.
        /// </summary>
        private void ThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            if(MovePopup != null)
            {
                MovePopup(this, new Point(e.HorizontalChange, e.VerticalChange));
            }
        }

        private void ResizeDragDelta(object sender, DragDeltaEventArgs e)
        {
            if(ResizePopup != null)
            {
                ResizePopup(this, e.HorizontalChange, e.VerticalChange);
            }
        }

        /// <summary>
        /// Runs once: the handler removes itself, so a later Loaded, for example after the popup is
        /// re-added to the tree, neither steals focus again nor attaches a second KeyDown handler.
        /// </summary>
        private void PopUpControlLoaded(object sender, RoutedEventArgs e)
        {
            LastFocusedElement = FocusManager.GetFocusedElement();
            Control focusingControl = this;

            // Keys are handled on the content when it is a Control, otherwise on the popup itself;
            // IsTabStop is forced on so Focus can succeed.
            if(contentControl is Control)
            {
                focusingControl = contentControl as Control;
            }

            focusingControl.IsTabStop = true;
            focusingControl.Focus();

            focusingControl.KeyDown += PopUpControlKeyDown;

            Loaded -= PopUpControlLoaded;
        }

        private void PopUpControlKeyDown(object sender, KeyEventArgs e)
        {
            // A key already handled by the content, such as Enter in its own handler, is left
            // alone.
            if(e.Handled)
            {
                return;
            }

            switch(e.Key)
            {
                case Key.Escape:
                    // Without a close button the popup is not meant to be closable by the user, so
                    // Escape is ignored.
                    if (!grdHeader.Children.Contains(btnClose))
                    {
                        return;
                    }

                    object focusedElement = FocusManager.GetFocusedElement();
                    if(!(focusedElement is ComboBoxItem))
                    {
                        e.Handled = true;
                        // A TextBox binding normally updates its source only on losing focus, so
                        // the pending text is pushed before the dialog acts on it.
                        if (focusedElement is TextBox)
                        {
                            var binding = (focusedElement as TextBox).GetBindingExpression(TextBox.TextProperty);
                            if (binding != null)
                            {
                                binding.UpdateSource();
                            }
                        }

                        contentControl.Close();
                    }

                    break;
                case Key.Enter:
                    object focusedEl = FocusManager.GetFocusedElement();
                    // Enter is left to multi-line text boxes, where it inserts a line break, and
                    // to combo box items, where it picks the item.
                    if((focusedEl is TextBox && (focusedEl as TextBox).AcceptsReturn) || focusedEl is ComboBoxItem)
                    {
                        return;
                    }

                    e.Handled = true;
                    if (focusedEl is TextBox)
                    {
                        var binding = (focusedEl as TextBox).GetBindingExpression(TextBox.TextProperty);
                        if (binding != null)
                        {
                            binding.UpdateSource();
                        }
                    }
                    contentControl.OnEnter();
                    
                    break;
            }
        }

        /// <summary>
        /// Styles are looked up by key in the current user skin; an entry that is not a Style
        /// yields null. Toolbar popups turn off both scroll bars so their content is never
        /// scrolled.
        /// </summary>
        private void SetStyles(bool isResizable, bool isToolbarPopup)
        {
            brdHeader.Style = SkinManager.UserSkin["RoundedHeaderBorderStyle"] as Style;
            brdHeaderSecondColor.Style = SkinManager.UserSkin["RoundedHeaderSecondBorderStyle"] as Style;
            txtHeader.Style = SkinManager.UserSkin["HeaderTextBlockStyle"] as Style;
            btnClose.Style = SkinManager.UserSkin["CloseButtonStyle"] as Style;
            brdContainer.Style = SkinManager.UserSkin["RoundedContainerBorderStyle"] as Style;
            stkContainer.Style = SkinManager.UserSkin["ScrollViewerStyle"] as Style;
            brdFooter.Style = SkinManager.UserSkin["RoundedFooterBorderStyle"] as Style;
            tmbBottomRight.Visibility = isResizable ? Visibility.Visible : Visibility.Collapsed;
            if (isToolbarPopup)
            {
                stkContainer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                stkContainer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            }
        }
    }
}
