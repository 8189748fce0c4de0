#pragma warning disable 1591

namespace Sitecore.PriveVo.Editor.ToolBoxes {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Net.NetworkInformation;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Browser;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Windows.Resources;
    
    
    /// <summary>
    /// WebEditorLibraryToolBox
    /// </summary>
    public partial class WebEditorLibraryToolBox : System.Windows.Controls.UserControl, Sitecore.PriveVo.Silverlight.Controls.Common.IToolBox {
        
        internal System.Windows.Controls.Grid layoutRoot;
        
        internal System.Windows.Controls.Grid grdWrapper;
        
        internal System.Windows.Controls.Border toolbarBorder;
        
        internal System.Windows.Controls.Border toolbarBorderSecondColor;
        
        internal System.Windows.Controls.Button btnRefresh;
        
        internal System.Windows.Controls.Image imgRefresh;
        
        internal Sitecore.PriveVo.Silverlight.Controls.TreeViewControl libraryTreeView;
        
        internal System.Windows.Controls.TextBlock txtLoading;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Sitecore.PriveVo.Editor;component/ToolBoxes/WebEditorLibraryToolBox.xaml", System.UriKind.Relative));
            this.layoutRoot = ((System.Windows.Controls.Grid)(this.FindName("layoutRoot")));
            this.grdWrapper = ((System.Windows.Controls.Grid)(this.FindName("grdWrapper")));
            this.toolbarBorder = ((System.Windows.Controls.Border)(this.FindName("toolbarBorder")));
            this.toolbarBorderSecondColor = ((System.Windows.Controls.Border)(this.FindName("toolbarBorderSecondColor")));
            this.btnRefresh = ((System.Windows.Controls.Button)(this.FindName("btnRefresh")));
            this.imgRefresh = ((System.Windows.Controls.Image)(this.FindName("imgRefresh")));
            this.libraryTreeView = ((Sitecore.PriveVo.Silverlight.Controls.TreeViewControl)(this.FindName("libraryTreeView")));
            this.txtLoading = ((System.Windows.Controls.TextBlock)(this.FindName("txtLoading")));
        }
    }
}

#pragma warning restore 1591
