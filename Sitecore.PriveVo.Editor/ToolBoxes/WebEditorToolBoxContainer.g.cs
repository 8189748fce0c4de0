#pragma checksum "..\..\..\..\ToolBoxes\WebEditorToolBoxContainer.xaml" "{406ea660-64cf-4c82-b6f0-42d48172a799}" "AC5943BEFBAAB450B6D114C08CC6C8FD"

using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;


namespace Sitecore.PriveVo.Editor.ToolBoxes {
    /// <summary>
    /// WebEditorToolBoxContainer
    /// </summary>
    public partial class WebEditorToolBoxContainer : Sitecore.PriveVo.Silverlight.Controls.Common.ToolBoxContainer {

        public WebEditorToolBoxContainer(Sitecore.PriveVo.Silverlight.Controls.Common.IToolBox toolbox, string title)
            : this(toolbox, title, null)
        {
        }

        public WebEditorToolBoxContainer(Sitecore.PriveVo.Silverlight.Controls.Common.IToolBox toolbox, string title, ToggleButton toolbarButton)
        {
            this.InitializeComponent();
            this.SetStyles();
            this.ToolbarButton = toolbarButton;
            toolbox.ToolBoxContainer = this;
            this.Toolbox = toolbox;
            this.txtHeader.Text = title;
            this.stkContainer.Children.Add((UIElement)toolbox);
        }

        public override double HeaderHeight
        {
            get
            {
                return this.brdHeader.ActualHeight;
            }
        }


        private void ThumbDragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            base.OnSelectPopup(this);
        }

        private void ThumbDragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            base.OnMovePopup(this, e.HorizontalChange, e.VerticalChange);
        }

        private void BtnMinimizeClick(object sender, System.Windows.RoutedEventArgs e)
        {
            base.OnMinimizePopup(this);
        }

        private void ResizeDragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            base.OnResizePopup(this, e.HorizontalChange, e.VerticalChange);
        }

        private void BtnCloseClick(object sender, System.Windows.RoutedEventArgs e)
        {
            base.OnClosePopup(base.ToolbarButton);
        }

        private void UserControlMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnSelectPopup(this);
        }

        private void SetStyles()
        {
            this.brdMain.Style = SkinManagement.SkinManager.UserSkin["RoundedContainerBorderStyle"] as Style;
            this.brdHeader.Style = SkinManagement.SkinManager.UserSkin["RoundedHeaderBorderStyle"] as Style;
            this.brdHeaderSecondColor.Style = SkinManagement.SkinManager.UserSkin["RoundedHeaderSecondBorderStyle"] as Style;
            this.txtHeader.Style = SkinManagement.SkinManager.UserSkin["HeaderTextBlockStyle"] as Style;
            this.btnMinimize.Style = SkinManagement.SkinManager.UserSkin["ToolBarButtonStyle"] as Style;
            this.btnClose.Style = SkinManagement.SkinManager.UserSkin["CloseButtonStyle"] as Style;
            this.brdFooter.Style = SkinManagement.SkinManager.UserSkin["RoundedFooterBorderStyle"] as Style;
            this.brdFooterSecondColor.Style = SkinManagement.SkinManager.UserSkin["RoundedFooterSecondBorderStyle"] as Style;
            this.tmbBottomRight.Style = SkinManagement.SkinManager.UserSkin["GridSizeThumb"] as Style;
        }
    }
}
