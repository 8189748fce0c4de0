/*
 * Wraps a toolbox control in a skinned frame with a header, expand and close buttons, a drag thumb
 * and a resize thumb. Each user action is passed on as a base-class popup call, such as move,
 * resize, select, minimize or close, together with this container or its toolbar button. The
 * control receives a back-reference to the container, and the container shows it as its content.
 * Every style is looked up by key in the current user skin. A missing key or a value that is not a
 * Style gives null through the as cast.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Center.Controls
{
    public partial class DesktopContainer : ToolBoxContainer
    {
        #region Constructors

        ///<summary>
        /// Constructor
        ///</summary>
        public DesktopContainer()
        {
            InitializeComponent();
            // Only the parameterless constructor binds the heading to this container. The other
            // constructors set the heading text directly.
            txtHeading.DataContext = this;
            SetStyles();
        }

        public DesktopContainer(IToolBox contentControl, string title, ToggleButton toolBarSender, bool fixedToolbox)
        {
            InitializeComponent();

            // A fixed toolbox hides the header and the bottom-right thumb, so those controls
            // cannot move or resize it.
            if (fixedToolbox)
            {
                brdHeader.Visibility = Visibility.Collapsed;
                tmbBottomRight.Visibility = Visibility.Collapsed;
            }

            Fixed = fixedToolbox;
            SetStyles();
            ToolbarButton = toolBarSender;
            // The back-reference is set before the control is shown, so the toolbox can reach its
            // container. The cast throws if the toolbox is not a UserControl.
            contentControl.ToolBoxContainer = this;

            txtHeading.Text = title;

            contentContainer.Content = (UserControl)contentControl;
            Toolbox = contentControl;
        }

        /// <summary>
        /// Unlike the four-argument overload, this one leaves Fixed false and keeps the header and
        /// resize thumb visible.
        /// </summary>
        public DesktopContainer(IToolBox contentControl, string title, ToggleButton toolBarSender)
        {
            InitializeComponent();
            SetStyles();
            ToolbarButton = toolBarSender;
            contentControl.ToolBoxContainer = this;

            txtHeading.Text = title;

            contentContainer.Content = (UserControl)contentControl;
            Toolbox = contentControl;
        }

        #endregion //Constructors

        #region Public Properties

        public bool Fixed { get; set; }

        /// <summary>
        /// The value is zero when the header is collapsed, as in a fixed toolbox, and also before
        /// the first layout pass.
        /// </summary>
        public override double HeaderHeight
        {
            get { return brdHeader.ActualHeight; }
        }


        #endregion //Public Properties

        private void SetStyles()
        {
            brdHeader.Style = SkinManager.UserSkin["RoundedHeaderBorderStyle"] as Style;
            brdHeaderSecondColor.Style = SkinManager.UserSkin["RoundedHeaderSecondBorderStyle"] as Style;
            txtHeading.Style = SkinManager.UserSkin["HeaderTextBlockStyle"] as Style;
            btnExpand.Style = SkinManager.UserSkin["ToggleButtonStyle"] as Style;
            btnClose.Style = SkinManager.UserSkin["CloseButtonStyle"] as Style;
            brdContainer.Style = SkinManager.UserSkin["RoundedContainerBorderStyle"] as Style;
        }

        #region Event Handler

        private void ToggleButtonChecked(object sender, RoutedEventArgs e)
        {
            // Both Checked and Unchecked make the same minimize call, so the base class decides
            // the new state.
            OnMinimizePopup(this);
        }

        private void ToggleButtonUnchecked(object sender, RoutedEventArgs e)
        {
            OnMinimizePopup(this);
        }

        private void ThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            OnMovePopup(this, e.HorizontalChange, e.VerticalChange);
        }

        private void BtnCloseClick(object sender, RoutedEventArgs e)
        {
            // Close passes the toolbar button that opened the toolbox rather than this container.
            OnClosePopup(ToolbarButton);
        }

        private void ResizeDragDelta(object sender, DragDeltaEventArgs e)
        {
            OnResizePopup(this, e.HorizontalChange, e.VerticalChange);
        }

        private void UserControlMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Both a click on the control and the start of a header drag select this popup before
            // any move happens.
            OnSelectPopup(this);
        }

        private void ThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            OnSelectPopup(this);
        }

        #endregion //Event Handler
    }
}
