/*
 * A dialog that edits rich text and hands the result back to its caller through the Save event.
 * The constructor localizes and skins the buttons, loads the given XAML into the text box, and
 * hosts a toolbar bound to that box. OK, or Enter through OnEnter, raises OnClosing and then Save
 * with the control name and the box content saved as XAML. Cancel only raises OnClosing. When the
 * toolbar's size changes, the text box may be shortened so that the box and toolbar still fit
 * inside the content border.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Liquid;
using Sitecore.PriveVo.Models;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls.RichTextEditor
{
    public partial class RichTextEditor : UserControl, ILocalizable, IDialogControl
    {
        public delegate void OnSave(string controlName, string html);

        public event OnSave Save;
        public event CloseHandler OnClosing;

        #region Properties

        /// <summary>
        /// Reads this editor's string table, keyed by appType, from the application's root visual;
        /// returns null when the root has no table for that type.
        /// </summary>
        public Dictionary<string, string> Localization
        {
            get
            {
                if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(appType))
                {
                    return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[appType];
                }
                return null;
            }
        }

        public UserControl ParentControl { get; set; }
        #endregion
        public void Close()
        {
            if (OnClosing != null)
            {
                OnClosing();
            }
        }

        /// <summary>
        /// Selects the localization table, and is set in the constructor before InitLanguage reads
        /// it.
        /// </summary>
        readonly PrintApplicationType appType;
        /// <summary>
        /// Passed back unchanged as the first argument of Save so the handler knows which control
        /// was edited.
        /// </summary>
        readonly string controlName;

        public RichTextEditor(string controlName, string xml, PrintApplicationType appType) 
        {
            this.controlName = controlName;
            this.appType = appType;
            // Named elements such as the buttons and richTextBox exist only after this call, so it
            // must come before InitLanguage, SetStyles and Load.
            InitializeComponent();
            InitLanguage();
            SetStyles();

            richTextBox.Load(Format.Xaml, xml);
            richTextToolBar = new RichTextEditorToolBar
                              {
                                  AssociatedRichTextBox = richTextBox
                              };
            stkToolbar.Child = richTextToolBar;
            richTextToolBar.SizeChanged += RichTextToolBarSizeChanged;
        }

        private readonly RichTextEditorToolBar richTextToolBar;

        public void BuildToolBar(PrintToolBarItem toolBar)
        {
            richTextToolBar.BuildToolBar(toolBar);
        }

        private void InitLanguage()
        {
            btnCancel.Content = Localization["/Buttons/Cancel"];
            btnSave.Content = Localization["/Buttons/OK"];
        }

        public void OnEnter()
        {
            // Enter takes the same path as the OK button; the null sender and arguments are never
            // read.
            BtnSaveClick(null, null);
        }

        private void BtnSaveClick(object sender, RoutedEventArgs e)
        {
            // OnClosing handlers run before Save handlers receive the edited content.
            Close();
            if (Save != null)
            {
                Save(controlName, richTextBox.Save(Format.Xaml));
            }
        }

        private void BtnCancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void RichTextToolBarSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Space left for the text box is the border height minus the new toolbar height minus
            // a 20-pixel margin, e.g. 400 - 60 - 20 = 320.
            var diffHeight = contentBorder.ActualHeight - e.NewSize.Height - 20;
            // The box is only ever shortened here and never grown back when the toolbar shrinks.
            if (richTextBox.Height > diffHeight)
            {
                richTextBox.Height = diffHeight;
            }
        }

        private void SetStyles()
        {
            border.Style = SkinManager.UserSkin["RoundedBorderStyle"] as Style;
            btnSave.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
            btnCancel.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
        }
    }
}
