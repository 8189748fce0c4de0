/*
 * Hosts a rich text editor toolbar inside a tool box and keeps it pointed at whichever web editor
 * text box the core reports as selected. The constructor adds the toolbar to the main stack panel,
 * subscribes to the core's selection-changed event and asks the core for the toolbar definition.
 * BuildToolbar then builds the buttons and calls Reconstruct, which re-subscribes and binds the
 * current selection.
 */
namespace Sitecore.PriveVo.Editor.ToolBoxes
{
    using Silverlight.Controls;
    using Silverlight.Controls.Common;
    using Silverlight.Controls.Common.WebEditor;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using Silverlight.Controls.RichTextEditor;
    using DrawingItems;
    using Models.Enums;
    using Models.Interfaces;
    using Models.UI;
    using Liquid;

    public partial class WebEditorRichTextEditToolBox : UserControl, IToolBox, ILocalizable
    {
        RichTextEditorToolBar richTextToolBar;

        public WebEditorRichTextEditToolBox(ICore core)
        {
            InitializeComponent();
            this.richTextToolBar = new RichTextEditorToolBar();
            this.stkMainContainer.Children.Add(this.richTextToolBar);
            Core = core;
            Core.SelectedWebEditorTextBoxChanged += CoreSelectedWebEditorTextBoxChanged;
            Core.RequestToolbar(this, PrintToolbar.RichTextEditor);
        }

        #region ILocalizable Members

        public Dictionary<string, string> Localization
        {
            // Returns the root visual's localization table for the core's AppType, or null when
            // the root has no entry for that type.
            get { return ((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(Core.AppType) ? ((ILocalizableRoot)Application.Current.RootVisual).Localizations[Core.AppType] : null; }
        }

        #endregion
        #region IToolBox Members

        /// <summary>
        /// The window container
        /// </summary>		
        public ToolBoxContainer ToolBoxContainer { get; set; }

        /// <summary>
        /// The window's toggle button
        /// </summary>
        public System.Windows.Controls.Primitives.ToggleButton ToolbarButton { get; set; }

        public ICore Core { get; set; }

        public double DisplayHeight
        {
            get { return this.Height; }
            set { this.Height = value; }
        }

        public double DisplayWidth
        {
            get { return this.Width; }
            set { this.Width = value; }
        }

        public double DisplayMinWidth
        {
            get { return this.MinWidth; }
        }

        public double DisplayMinHeight
        {
            get { return this.MinHeight; }
        }

        public void Reconstruct(ICore core)
        {
            Core = core;

            // Removing before adding leaves exactly one subscription even when Reconstruct runs
            // more than once against the same core.
            Core.SelectedWebEditorTextBoxChanged -= CoreSelectedWebEditorTextBoxChanged;
            Core.SelectedWebEditorTextBoxChanged += CoreSelectedWebEditorTextBoxChanged;

            this.SetAssociatedRichTextBox(Core.SelectedTextBox);
        }

        public void BuildToolbar(PrintToolBarItem toolbar)
        {
            this.richTextToolBar.BuildToolBar(toolbar);
            // Reconstruct runs after the buttons exist, so the newly built toolbar is bound to the
            // current selection straight away.
            this.Reconstruct(this.Core);
        }
        #endregion

        void CoreSelectedWebEditorTextBoxChanged(WebEditorItem textBox)
        {
            this.SetAssociatedRichTextBox(textBox);
        }

        private void SetAssociatedRichTextBox(WebEditorItem textBox)
        {
            // Binds to the core's current SelectedTextBox: only a WebEditorTextBox has a
            // RichTextBoxControl to edit, so any other item type, or no selection at all, detaches
            // the toolbar by setting its target to null.
            if (Core.SelectedTextBox != null && Core.SelectedTextBox is WebEditorTextBox)
            {
                this.richTextToolBar.AssociatedRichTextBox = (Core.SelectedTextBox as WebEditorTextBox).RichTextBoxControl;
            }
            else
            {
                this.richTextToolBar.AssociatedRichTextBox = null;
            }
        }

    }
}
