/*
 * Undo and redo buttons styled from the user skin. They take their data and tooltips from matching
 * toolbar items and forward clicks to the ExecuteUndo and ExecuteRedo events. Owners call
 * BuildToolBar, then use the Fade and UnFade methods to show whether each action is available. The
 * SetToolTip methods replace a tooltip at any time.
 */
using System.Windows;
using System.Windows.Controls;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
    public partial class UndoRedoControl : UserControl
    {
        #region RaiseEvents
            public delegate void UndoClick();
            public event UndoClick ExecuteUndo;

            public delegate void RedoClick();
            public event RedoClick ExecuteRedo;
        #endregion

        public UndoRedoControl()
        {
            InitializeComponent();

            btnUndo.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
            btnRedo.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
        }

        /// <summary>
        /// A child with Command "Undo" or "Redo" becomes that button's DataContext, and a later
        /// duplicate replaces an earlier one. A null argument leaves both buttons unchanged.
        /// </summary>
        public void BuildToolBar(PrintToolBarItem toolBars)
        {
            if (toolBars == null)
            {
                return;
            }

            foreach (PrintToolBarItem item in toolBars.ChildItems)
            {
                switch (item.Command)
                {
                    case "Undo":
                        btnUndo.DataContext = item;

                        // An empty ToolTip on the item removes any tooltip the button already had.
                        if (string.IsNullOrEmpty(item.ToolTip))
                        {
                            ToolTipService.SetToolTip(btnUndo, null);
                        }
                        break;
                    case "Redo":
                        btnRedo.DataContext = item;

                        if (string.IsNullOrEmpty(item.ToolTip))
                        {
                            ToolTipService.SetToolTip(btnRedo, null);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Fading both dims the button to half opacity and disables it. UnFadeRedo restores full
        /// opacity and enables it again.
        /// </summary>
        public void FadeRedo()
        {
            btnRedo.Opacity = .50;
            btnRedo.IsEnabled = false;
        }

        public void UnFadeRedo()
        {
            btnRedo.Opacity = 1.0;
            btnRedo.IsEnabled = true;
        }

        public void FadeUndo()
        {
            btnUndo.Opacity = .50;
            btnUndo.IsEnabled = false; 
        }

        public void UnFadeUndo()
        {
           btnUndo.Opacity = 1.0;
           btnUndo.IsEnabled = true;
        }
        
        public void SetUndoToolTip(string toolTip)
        {
            ToolTipService.SetToolTip(btnUndo, toolTip);
        }

        public void SetRedoToolTip(string toolTip)
        {
            ToolTipService.SetToolTip(btnRedo, toolTip);
        }

        private void BtnUndoClick(object sender, RoutedEventArgs e)
        {
            // The event is raised directly, so ExecuteUndo needs at least one subscriber by the
            // time the button is clicked. The same holds for ExecuteRedo.
            ExecuteUndo();
        }

        private void BtnRedoClick(object sender, RoutedEventArgs e)
        {
            ExecuteRedo();
        }
    }
}
