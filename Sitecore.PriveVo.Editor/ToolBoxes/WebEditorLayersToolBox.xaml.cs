/*
 * Lists the document's layers with the highest ZIndex first, each row holding a lock toggle and a
 * visibility toggle that pass the row's layer to the core. The constructor adds skin styles under
 * local keys, loads the markup, styles the scroll viewer and then calls Reconstruct, which
 * registers this toolbox with the core and binds the list. Every toggle handler reads its layer
 * from the Tag of the StackPanel that directly contains the toggle.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using Sitecore.PriveVo.Models;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Editor.ToolBoxes
{
    public partial class WebEditorLayersToolBox : IToolBox
    {
        #region Constructor

        /// <summary>
        /// This is the only constructor, so a core is always required; Reconstruct dereferences it
        /// straight away.
        /// </summary>
        public WebEditorLayersToolBox(ICore core)
        {
            Resources.Add("TextBlockS", SkinManager.UserSkin["TextBlockStyle"]);
            Resources.Add("btnLockStyle", SkinManager.UserSkin["LockButtonLayers"]);
            Resources.Add("btnVisStyle", SkinManager.UserSkin["VisButtonLayers"]);

            Core = core;
            InitializeComponent();
            // The scroll viewer style is applied in code after InitializeComponent, because
            // scrMainScroll is only assigned once the markup has been loaded and searched.
            scrMainScroll.Style = SkinManager.UserSkin["ScrollViewerStyle"] as Style;

            Reconstruct(Core);
        }

        #endregion

        #region IToolBox Properties

        public PrintApplicationType AppType { get; set; }
        public ToolBoxContainer ToolBoxContainer { get; set; }
        public System.Windows.Controls.Primitives.ToggleButton ToolbarButton { get; set; }
        public ICore Core { get; set; }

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

        #endregion

        #region IToolBox Methods

        /// <summary>
        /// Registers this toolbox with the core before binding the list. ItemsSource receives a
        /// sorted LINQ sequence rather than the collection itself, so rows follow descending ZIndex
        /// at the time the list enumerates it: layers with ZIndex 1, 3 and 2 appear as 3, 2, 1 from
        /// the top.
        /// </summary>
        public void Reconstruct(ICore core)
        {
            Core = core;

            core.SetDocumentLayersToolBox(this);
            itcMainContainer.ItemsSource = core.DocumentLayersObservable.OrderByDescending(t => t.ZIndex);
        }

        /// <summary>
        /// No toolbar for this toolbox; the call does nothing.
        /// </summary>
        public void BuildToolbar(PrintToolBarItem toolbar)
        {
        }

        #endregion

        #region Diagnostics

        /// <summary>
        /// This methods unlocks a layer so it can be editable
        /// </summary>
        /// <param name="sender">The toggle button sender.</param>
        /// <param name="e">The event arguments.</param>
        private void BtnLockUnchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            // The cast chain expects the sender to be a ToggleButton whose direct parent is a
            // StackPanel with the WebEditorLayer in its Tag; any other layout makes a cast throw.
            Core.UnLockLayer((WebEditorLayer)(((System.Windows.Controls.StackPanel)((System.Windows.Controls.Primitives.ToggleButton)sender).Parent)).Tag);
        }

        /// <summary>
        /// This methods locks a layer so it can't be editable
        /// </summary>
        /// <param name="sender">The toggle button sender.</param>
        /// <param name="e">The event arguments.</param>
        private void BtnLockChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            // A checked lock toggle means locked. IsChecked itself is never read here; only the
            // event that fired decides whether LockLayer or UnLockLayer is called.
            Core.LockLayer((WebEditorLayer)(((System.Windows.Controls.StackPanel)((System.Windows.Controls.Primitives.ToggleButton)sender).Parent)).Tag);
        }

        /// <summary>
        /// This methods hides a layer
        /// </summary>
        /// <param name="sender">The toggle button sender.</param>
        /// <param name="e">The event arguments.</param>
        private void BtnVisUnchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            // The visibility toggle works the other way from the lock: checked means shown and
            // unchecked means hidden.
            Core.HideLayer((WebEditorLayer)(((System.Windows.Controls.StackPanel)((System.Windows.Controls.Primitives.ToggleButton)sender).Parent)).Tag);
        }

        /// <summary>
        /// This methods shows a layer
        /// </summary>
        /// <param name="sender">The toggle button sender.</param>
        /// <param name="e">The event arguments.</param>
        private void BtnVisChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Uses the same StackPanel Tag lookup as the other three handlers, so all four must
            // stay inside the same row panel.
            Core.ShowLayer((WebEditorLayer)(((System.Windows.Controls.StackPanel)((System.Windows.Controls.Primitives.ToggleButton)sender).Parent)).Tag);
        }

        #endregion
    }
}
