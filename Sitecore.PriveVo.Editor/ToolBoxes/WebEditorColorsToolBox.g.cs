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
    /// WebEditorColorsToolBox
    /// </summary>
    public partial class WebEditorColorsToolBox : System.Windows.Controls.UserControl, Sitecore.PriveVo.Silverlight.Controls.Common.IToolBox {
        
        internal Sitecore.PriveVo.Silverlight.Controls.Converters.ColorToBrushConverter colorToBrushConverter;
        
        internal System.Windows.Controls.ListBox itcMainContainer;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/Sitecore.PriveVo.Editor;component/ToolBoxes/WebEditorColorsToolBox.xaml", System.UriKind.Relative));
            this.colorToBrushConverter = ((Sitecore.PriveVo.Silverlight.Controls.Converters.ColorToBrushConverter)(this.FindName("colorToBrushConverter")));
            this.itcMainContainer = ((System.Windows.Controls.ListBox)(this.FindName("itcMainContainer")));
        }
    }
}

#pragma warning restore 1591
