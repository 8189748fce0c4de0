/*
 * Shows the document's color swatches in a list and sends the clicked swatch to the core so the
 * current item takes that color. The core-taking constructor copies three skin styles into
 * Resources under the keys the markup uses, loads the markup, and then binds the list to
 * core.DocumentColors.Values through Reconstruct. Mouse-wheel scrolling goes through an automation
 * scroll provider that is looked up on first use and then kept.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;
using Sitecore.PriveVo.Silverlight.Controls.Converters;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Editor.ToolBoxes
{
    public partial class WebEditorColorsToolBox : IToolBox
    {
        /// <summary>
        /// Scroll pattern of the scroll viewer, found on the first mouse-wheel event and reused for
        /// every later one; it stays null if no peer could be made.
        /// </summary>
        private IScrollProvider scrollProvider;

        #region Constructors

        /// <summary>
        /// Loads only the markup: no skin resources are added and Core stays null, so Reconstruct
        /// must supply a core before ColorClick can act.
        /// </summary>
        public WebEditorColorsToolBox()
        {
            InitializeComponent();
        }

        public WebEditorColorsToolBox(ICore core)
        {
            // Skin styles go into Resources before InitializeComponent so that the markup can
            // refer to them by these local keys when it loads.
            Resources.Add("CButtonStyle", SkinManager.UserSkin["ColorsButton"]);
            Resources.Add("TextBlockS", SkinManager.UserSkin["TextBlockStyle"]);
            Resources.Add("ScrollViewerStyle", SkinManager.UserSkin["ScrollViewerStyle"]);

            Core = core;
            InitializeComponent();

            Reconstruct(Core);
        }

        #endregion

        #region IToolBox Properties

        public PrintApplicationType AppType { get; set; }
        public ToolBoxContainer ToolBoxContainer { get; set; }
        public System.Windows.Controls.Primitives.ToggleButton ToolbarButton { get; set; }
        public ICore Core { get; set; }

        /// <summary>
        /// The display sizes map straight onto the control's own Height and Width, and the minimum
        /// sizes are read-only views of MinWidth and MinHeight.
        /// </summary>
        public double DisplayHeight
        {
            get { return Height; }
            set { Height = value; }
        }

        public double DisplayWidth
        {
            get { return Width; }
            set { Width = value; }
        }

        public double DisplayMinWidth
        {
            get { return MinWidth; }
        }

        public double DisplayMinHeight
        {
            get { return MinHeight; }
        }

        public bool Minimized { get; set; }
        #endregion

        #region IToolBox Methods

        /// <summary>
        /// Replaces Core and rebinds the list to the current values of the core's color dictionary,
        /// so each call shows the swatches of the core it was given.
        /// </summary>
        public void Reconstruct(ICore core)
        {
            Core = core;
            itcMainContainer.ItemsSource = core.DocumentColors.Values;
        }

        /// <summary>
        /// This toolbox has no toolbar, so the call is accepted and ignored.
        /// </summary>
        public void BuildToolbar(PrintToolBarItem toolbar)
        {
        }

        #endregion

        /// <summary>
        /// Each swatch button carries its WebEditorSwatch in Tag, and that swatch is passed
        /// unchanged to Core.ChangeItemColor; a Tag of any other type makes the cast throw.
        /// </summary>
        private void ColorClick(object sender, RoutedEventArgs e)
        {
            Core.ChangeItemColor((WebEditorSwatch)((Button)sender).Tag);
        }

        /// <summary>
        /// On the first event an automation peer is created for the sender and asked for its Scroll
        /// pattern. Later events reuse that cached provider without looking at the sender again.
        /// </summary>
        private void ScrollViewerMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (scrollProvider == null)
            {
                var scrollViewer = sender as UIElement;
                if (scrollViewer != null)
                {
                    var peer = (ScrollViewerAutomationPeer)FrameworkElementAutomationPeer.CreatePeerForElement(scrollViewer);
                    if (peer != null)
                    {
                        scrollProvider = (IScrollProvider)peer.GetPattern(PatternInterface.Scroll);
                    }
                }
            }

            // ScrollHelper receives the provider, which is still null when the sender was not a
            // UIElement or no peer was created.
            ScrollHelper.ScrollElement(scrollProvider, e);
        }
    }
}
