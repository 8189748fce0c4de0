/*
 * Shows a skinned balloon popup beside a rectangle, opening to its left or right, and grows it in
 * vertically with a 300 ms scale animation. Show sets the side-specific mirroring, scale origin,
 * offsets and canvas margin, then opens the popup. When the animation completes, the second-colour
 * border is made visible; Hide collapses that border again and clears TreeNode. Each TreeNode
 * change starts the loading indicator and hides the icon, and the image's opened or failed
 * handlers stop the indicator, so the icon reappears only once an image loads.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.ProjectManager;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls.ProjectManager
{
    public partial class BaloonPopUp
    {
        #region Delegates

        public delegate void ClosePopupHandler(PrintTreeNode sender);

        public delegate void SelectHandler(BaloonPopUp sender);

        public delegate void MouseLeavePopupHandler(BaloonPopUp sender);

        #endregion

        #region Properties and Fields

        /// <summary>
        /// Set in the constructor because it needs controlContainer.Width, which a field
        /// initializer cannot read and which InitializeComponent sets up. The left value puts the
        /// canvas 14 units past the container's width.
        /// </summary>
        private Thickness marginForLeftAlignment;

        /// <summary>
        /// Show subtracts the top value of 30 from the vertical offset, and the canvas margin adds
        /// it back, so the canvas lands level with bounds.Y. The same 30 is the animation's
        /// vertical scale origin.
        /// </summary>
        private Thickness marginForRightAlignment = new Thickness(-14, 30, 0, 0);

        #region DependencyProperties

        public static readonly DependencyProperty CloseButtonVisibilityProperty =
            DependencyProperty.Register("CloseButtonVisibility", typeof(Visibility), typeof(BaloonPopUp), null);

        public static readonly DependencyProperty TreeNodeProperty =
            DependencyProperty.Register("TreeNode", typeof(PrintTreeNode), typeof(BaloonPopUp), new PropertyMetadata(TreeNodeChanged));

        /// <summary>
        /// True from Show until Hide, including while the grow animation is still running.
        /// </summary>
        public bool IsVisible
        {
            get { return popupBaloon.IsOpen; }
        }

        public Visibility CloseButtonVisibility
        {
            get { return (Visibility)GetValue(CloseButtonVisibilityProperty); }
            set { SetValue(CloseButtonVisibilityProperty, value); }
        }

        public PrintTreeNode TreeNode
        {
            get { return (PrintTreeNode)GetValue(TreeNodeProperty); }
            set { SetValue(TreeNodeProperty, value); }
        }

        public double ControlContainerWidth { get { return controlContainer.Width; } }

        #endregion

        #endregion



        #region Constructors

        public BaloonPopUp()
            : this(System.Windows.Visibility.Visible)
        {
        }

        /// <summary>
        /// SetStyles runs after InitializeComponent because it writes to the named XAML elements.
        /// </summary>
        public BaloonPopUp(Visibility closeButtonVisibility)
        {
            InitializeComponent();
            SetStyles();

            CloseButtonVisibility = closeButtonVisibility;
            marginForLeftAlignment = new Thickness(controlContainer.Width + 14, 30, 0, 0);
        }

        #endregion



        #region Events

        public event MouseLeavePopupHandler MouseLeavePopup;

        #endregion



        #region Public Methods

        /// <summary>
        /// Left alignment mirrors the paths and grows the balloon from its right edge: with
        /// bounds.X 500 and a container width of 200, HorizontalOffset is 500 - 200 - 5 = 295.
        /// Right alignment with bounds.X 100 and bounds.Width 90 gives 100 + 30 = 130. Any other
        /// Alignment value leaves the previous transforms and offsets in place.
        /// </summary>
        public void Show(Rect bounds, Alignment alignment)
        {
            switch (alignment)
            {
                case Alignment.LeftAlignment:
                    PathsScaleTransform.ScaleX = -1;
                    BaloonScaleTransform.CenterX = controlContainer.Width;
                    BaloonScaleTransform.CenterY = marginForLeftAlignment.Top;
                    popupBaloon.HorizontalOffset = bounds.X - controlContainer.Width - 5;
                    popupBaloon.VerticalOffset = bounds.Y - marginForLeftAlignment.Top;
                    canvasPaths.Margin = marginForLeftAlignment;
                    break;

                case Alignment.RightAlignment:
                    PathsScaleTransform.ScaleX = 1;
                    BaloonScaleTransform.CenterX = 0;
                    BaloonScaleTransform.CenterY = marginForRightAlignment.Top;
                    popupBaloon.HorizontalOffset = bounds.X + bounds.Width /3;
                    popupBaloon.VerticalOffset = bounds.Y  - marginForRightAlignment.Top;
                    canvasPaths.Margin = marginForRightAlignment;
                    break;
            }

            // Opened before the animation begins, so the balloon is on screen while ScaleY grows
            // from 0 to 1 around the CenterY chosen above. A new animation and Completed
            // subscription are created on each call.
            popupBaloon.IsOpen = true;
            
            var anim = new DoubleAnimation
                           {
                               From = 0,
                               To = 1,
                               Duration = new Duration(TimeSpan.FromMilliseconds(300))
                           };
            anim.Completed += ScaleYAnimationCompleted;
            AnimationHelpers.BeginAnimation(BaloonScaleTransform, System.Windows.Media.ScaleTransform.ScaleYProperty, anim);
        }

        /// <summary>
        /// Collapsing secondColorBorder means the next Show reveals it only after its animation
        /// completes. Clearing TreeNode triggers TreeNodeChanged, which starts the loading
        /// indicator again.
        /// </summary>
        public void Hide()
        {
            popupBaloon.IsOpen = false;
            secondColorBorder.Visibility = Visibility.Collapsed;

            TreeNode = null;
        }

        #endregion



        #region DependencyProperties Methods :

        /// <summary>
        /// Runs on every change of value, including the reset to null in Hide. The cast uses as, so
        /// any other owner type is ignored.
        /// </summary>
        private static void TreeNodeChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            var control = d as BaloonPopUp;

            if (control != null)
            {
                control.loading.Start();
                control.imgIcon.Visibility = Visibility.Collapsed;
            }
        }

        #endregion


        #region Event Methods :

        /// <summary>
        /// Stops the loader but leaves imgIcon collapsed, so a failed image shows no icon.
        /// </summary>
        private void ImageImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            loading.Stop();
        }

        private void ScaleYAnimationCompleted(object sender, EventArgs e)
        {
            secondColorBorder.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Forwards leaving the whole control to MouseLeavePopup subscribers; nothing happens if
        /// there are none.
        /// </summary>
        private void UserControlMouseLeave(object sender, MouseEventArgs e)
        {
            if (MouseLeavePopup != null)
            {
                MouseLeavePopup(this);
            }
        }

        private void ImageImageOpened(object sender, RoutedEventArgs e)
        {
            loading.Stop();
            imgIcon.Visibility = Visibility.Visible;
        }
        #endregion

        #region Style Methods :

        /// <summary>
        /// Brush entries are read with as, so a missing or mistyped entry yields null. The two
        /// ShadowEffectColor reads are unboxing casts and throw if that entry is absent or is not a
        /// Color.
        /// </summary>
        private void SetStyles()
        {
            path1.Fill = SkinManager.UserSkin["ContextMenuBackgroundBrush"] as System.Windows.Media.SolidColorBrush;
            path1.Stroke = SkinManager.UserSkin["SeparatorMasterBorderBrush"] as System.Windows.Media.SolidColorBrush;
            path2.Stroke = SkinManager.UserSkin["SeparatorSecondBorderBrush"] as System.Windows.Media.SolidColorBrush;
            path3.Stroke = SkinManager.UserSkin["SeparatorMasterBorderBrush"] as System.Windows.Media.SolidColorBrush;
            path3ShadowEffect.Color = (System.Windows.Media.Color)SkinManager.UserSkin["ShadowEffectColor"];
            txtTitle.Foreground = SkinManager.UserSkin["ItemTextBrush"] as System.Windows.Media.SolidColorBrush;
            brdBorder.Background = SkinManager.UserSkin["ContextMenuBackgroundBrush"] as System.Windows.Media.SolidColorBrush;
            brdBorder.BorderBrush = SkinManager.UserSkin["SeparatorMasterBorderBrush"] as System.Windows.Media.SolidColorBrush;
            brdBorderShadowEffect.Color = (System.Windows.Media.Color)SkinManager.UserSkin["ShadowEffectColor"];
            secondColorBorder.Background = SkinManager.UserSkin["ContextMenuBackgroundBrush"] as System.Windows.Media.SolidColorBrush;
            secondColorBorder.BorderBrush = SkinManager.UserSkin["SeparatorSecondBorderBrush"] as System.Windows.Media.SolidColorBrush;
        }

        #endregion
    }
}
