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
    public class WebEditorToolBoxContainer : Sitecore.PriveVo.Silverlight.Controls.Common.ToolBoxContainer {
        
        
        #line 8 "..\..\..\..\ToolBoxes\WebEditorToolBoxContainer.xaml"
        internal System.Windows.Controls.Border brdMain;
        
        #line default
        #line hidden
        
        
        #line 9 "..\..\..\..\ToolBoxes\WebEditorToolBoxContainer.xaml"
        internal System.Windows.Controls.Border brdSecondColor;
        
        #line default
        #line hidden
        
        
        #line 11 "..\..\..\..\ToolBoxes\WebEditorToolBoxContainer.xaml"
        internal System.Windows.Controls.Grid grdMainGrid;
        
        #line default
        #line hidden
        
        
        #line 15 "..\..\..\..\ToolBoxes\WebEditorToolBoxContainer.xaml"
        internal System.Windows.Controls.Border brdHeader;
        
        #line default
        #line hidden
        
        
        #line 16 "..\..\..\..\ToolBoxes\WebEditorToolBoxContainer.xaml"
        internal System.Windows.Controls.Border brdHeaderSecondColor;
        
        #line default
        #line hidden
        
        
        #line 18 "..\..\..\..\ToolBoxes\WebEditorToolBoxContainer.xaml"
        internal System.Windows.Controls.TextBlock txtHeader;
        
        #line default
        #line hidden
        
        
        #line 19 "..\..\..\..\ToolBoxes\WebEditorToolBoxContainer.xaml"
        internal System.Windows.Controls.Primitives.Thumb tmbHeader;
        
        #line default
        #line hidden
        
        
        #line 24 "..\..\..\..\ToolBoxes\WebEditorToolBoxContainer.xaml"
        internal System.Windows.Controls.Button btnClose;
        
        #line default
        #line hidden
        
        
        #line 28 "..\..\..\..\ToolBoxes\WebEditorToolBoxContainer.xaml"
        internal System.Windows.Controls.Button btnMinimize;
        
        #line default
        #line hidden
        
        
        #line 36 "..\..\..\..\ToolBoxes\WebEditorToolBoxContainer.xaml"
        internal System.Windows.Controls.Border brdContainer;
        
        #line default
        #line hidden
        
        
        #line 38 "..\..\..\..\ToolBoxes\WebEditorToolBoxContainer.xaml"
        internal System.Windows.Controls.StackPanel stkContainer;
        
        #line default
        #line hidden
        
        
        #line 42 "..\..\..\..\ToolBoxes\WebEditorToolBoxContainer.xaml"
        internal System.Windows.Controls.Border brdFooter;
        
        #line default
        #line hidden
        
        
        #line 43 "..\..\..\..\ToolBoxes\WebEditorToolBoxContainer.xaml"
        internal System.Windows.Controls.Border brdFooterSecondColor;
        
        #line default
        #line hidden
        
        
        #line 45 "..\..\..\..\ToolBoxes\WebEditorToolBoxContainer.xaml"
        internal System.Windows.Controls.Primitives.Thumb tmbBottomRight;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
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
    }
}
