/*
 * Builds a bold, italic, underline and font-size toolbar from a PrintToolBarItem's children and
 * keeps it in step with an attached Liquid RichTextBox. Attaching a box subscribes to its
 * selection and enabled-change events. A selection change copies the selection's style into the
 * controls, and an enabled change turns the controls on or off. Button clicks and size changes go
 * through ExecuteFormatting, which formats the box and hands focus back to it. The
 * ignoreFormattingChanges flag stops the spinner's own ValueChanged from reapplying a size that
 * the code has just copied out of the selection.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Liquid;
using RichTextBox = Liquid.RichTextBox;
using Sitecore.PriveVo.Models.UI;

using Sitecore.PriveVo.SkinManagement;
using Sitecore.PriveVo.Silverlight.Controls.Converters;

namespace Sitecore.PriveVo.Silverlight.Controls.RichTextEditor
{
    public partial class RichTextEditorToolBar : UserControl
    {
        #region Constants
        /// <summary>
        /// Range of the font-size spinner, in the same units as SelectionStyle.Size.
        /// </summary>
        private const double MinFontSize = 1;
        private const double MaxFontSize = 200;
        #endregion

        #region Controls

        /// <summary>
        /// The four controls live for the toolbar's whole lifetime and are added to stkToolbar only
        /// when BuildToolBar meets their command. The update methods still set them when they are
        /// not shown.
        /// </summary>
        private readonly ToggleButton btnBold;
        private readonly ToggleButton btnItalic;
        private readonly ToggleButton btnUnderline;
        private readonly NumericUpDownControl numericUpDownSize;

        #endregion

        #region members

        private RichTextBox associatedRichTextBox;
        /// <summary>
        /// True only inside UpdateFormattingControls, while it writes the selection's size into the
        /// spinner. During that time ExecuteFormatting skips applying formatting.
        /// </summary>
        private bool ignoreFormattingChanges;
        #endregion

        #region Constructors
        public RichTextEditorToolBar()
        {
            InitializeComponent();
            // Created once here so UpdateEnabledControls and UpdateFormattingControls can always
            // touch them, even before or without BuildToolBar.
            btnBold = new ToggleButton();
            btnItalic = new ToggleButton();
            btnUnderline = new ToggleButton();
            numericUpDownSize = new NumericUpDownControl();
        }
        #endregion


        /// <summary>
        /// Assigning the same box does nothing. Otherwise the handlers are removed from the old box
        /// before being added to the new one, so the toolbar never reacts to a box it no longer
        /// drives. Assigning null disables every control and unchecks the toggles.
        /// </summary>
        public RichTextBox AssociatedRichTextBox
        {
            get { return associatedRichTextBox; }
            set
            {
                if (associatedRichTextBox == value) return;
                if (associatedRichTextBox != null)
                {
                    associatedRichTextBox.SelectionChanged -= AssociatedRichTextBoxSelectionChanged;
                    associatedRichTextBox.IsEnabledChanged -= AssociatedRichTextBoxIsEnabledChanged;
                }
                associatedRichTextBox = value;
                if (associatedRichTextBox != null)
                {
                    associatedRichTextBox.SelectionChanged += AssociatedRichTextBoxSelectionChanged;
                    associatedRichTextBox.IsEnabledChanged += AssociatedRichTextBoxIsEnabledChanged;
                }
                // Refresh now, because no event will fire to reflect the new box's current state.
                UpdateEnabledControls();
                UpdateFormattingControls();
            }
        }

        /// <summary>
        /// Clears the panel, then adds a control for each child whose Command is "Bold", "Italic",
        /// "Underlined" or "Size", in the children's order. Other commands are ignored, and a null
        /// toolBar leaves the panel empty without refreshing.
        /// </summary>
        public void BuildToolBar(PrintToolBarItem toolBar)
        {
            stkToolbar.Children.Clear();
            var margin = new Thickness(3, 5, 3, 0);

            if (toolBar == null)
            {
                return;
            }

            foreach (PrintToolBarItem item in toolBar.ChildItems)
            {
                switch (item.Command)
                {
                    case "Bold":
                        // The panel was just cleared, so this is true only when an earlier child
                        // in the same list had this command. The method then returns at once:
                        // later children are not added and the refresh at the end is skipped.
                        if (stkToolbar.Children.Contains(btnBold))
                        {
                            return;
                        }
                        // A 25 by 25 two-state toggle that shares the margin with the other
                        // controls.
                        InitToolbarButton(btnBold, margin, 25, 25, item);
                        btnBold.Click += BtnBoldClick;
                        stkToolbar.Children.Add(btnBold);
                        break;
                    case "Italic":
                        if (stkToolbar.Children.Contains(btnItalic))
                        {
                            return;
                        }
                        InitToolbarButton(btnItalic, margin, 25, 25, item);
                        btnItalic.Click += BtnItalicClick;
                        stkToolbar.Children.Add(btnItalic);
                        break;
                    case "Underlined":
                        if (stkToolbar.Children.Contains(btnUnderline))
                        {
                            return;
                        }
                        InitToolbarButton(btnUnderline, margin, 25, 25, item);
                        btnUnderline.Click += BtnUnderlineClick;
                        stkToolbar.Children.Add(btnUnderline);
                        break;
                    case "Size":
                        if (stkToolbar.Children.Contains(numericUpDownSize))
                        {
                            return;
                        }
                        InitToolbarNumericUpDown(numericUpDownSize, margin, 60);
                        numericUpDownSize.Minimum = MinFontSize;
                        numericUpDownSize.Maximum = MaxFontSize;
                        // Two decimal places let fractional sizes from a selection, such as 10.5,
                        // show exactly.
                        numericUpDownSize.DecimalPlaces = 2;
                        numericUpDownSize.ValueChanged += NdSizeValueChanged;
                        stkToolbar.Children.Add(numericUpDownSize);
                        break;
                }
            }

            // Sync the newly added controls with the current box and selection.
            UpdateEnabledControls();
            UpdateFormattingControls();
        }

        #region UI methods

        /// <summary>
        /// Gates every refresh and handler: a box must be attached, enabled and not read-only.
        /// </summary>
        private bool CanEditText()
        {
            return AssociatedRichTextBox != null && AssociatedRichTextBox.IsEnabled && !AssociatedRichTextBox.IsReadOnly;
        }

        /// <summary>
        /// Each toggle is cleared first, so all of them show unchecked when nothing can be edited
        /// or there is no SelectionStyle. A toggle is checked only when the selection's value
        /// equals exactly that weight, style or decoration.
        /// </summary>
        private void UpdateFormattingControls()
        {
            btnBold.IsChecked = false;
            btnItalic.IsChecked = false;
            btnUnderline.IsChecked = false;

            if (!CanEditText()) return;
            if (AssociatedRichTextBox.SelectionStyle == null) return;
            if (AssociatedRichTextBox.SelectionStyle.Weight == FontWeights.Bold)
            {
                btnBold.IsChecked = true;
            }

            if (AssociatedRichTextBox.SelectionStyle.Style == FontStyles.Italic)
            {
                btnItalic.IsChecked = true;
            }

            if (AssociatedRichTextBox.SelectionStyle.Decorations == TextDecorations.Underline)
            {
                btnUnderline.IsChecked = true;
            }

            ignoreFormattingChanges = true;

            // Without a size on the selection, the spinner keeps its previous value, and the
            // increment below is computed from that value.
            if (AssociatedRichTextBox.SelectionStyle.Size.HasValue)
            {
                numericUpDownSize.Value = AssociatedRichTextBox.SelectionStyle.Size.Value;
            }

            // Step size follows the common size list. Below 14, the step is 2 for values above 9
            // whose ceiling is even, for example 10 or 12 (and 9.5, whose ceiling is 10); it is 1
            // for 8, 9 or 11. From 14 up to but not including 36 the step is 2, and from 36 up it
            // is 4.
            if (numericUpDownSize.Value < 14)
            {
                numericUpDownSize.Increment =  (numericUpDownSize.Value > 9 &&
                                       (int)Math.Ceiling(numericUpDownSize.Value) % 2 == 0) ? 2 : 1;
            }
            else if (numericUpDownSize.Value < 36)
            {
                numericUpDownSize.Increment = 2;
            }
            else
            {
                numericUpDownSize.Increment = 4;
            }

            ignoreFormattingChanges = false;
        }

        private void UpdateEnabledControls()
        {
            var enabled = CanEditText();
            btnBold.IsEnabled = enabled;
            btnItalic.IsEnabled = enabled;
            btnUnderline.IsEnabled = enabled;
            numericUpDownSize.IsEnabled = enabled;
        }

        /// <summary>
        /// Applies size and margin. When SkinIcon is set, the content becomes a centred 16 by 16
        /// image. The tooltip is set from the item in every case.
        /// </summary>
        private void InitToolbarButtonProperties(ButtonBase toolbarButton, Thickness margin, double width, double height, PrintToolBarItem toolbarItem)
        {
            toolbarButton.Width = width;
            toolbarButton.Height = height;
            toolbarButton.Margin = margin;

            if (!string.IsNullOrEmpty(toolbarItem.SkinIcon))
            {
                var img = new Image();
                // A binding with no Path passes the toolbar item itself to IconConverter, which
                // produces the image source.
                img.SetBinding(Image.SourceProperty, new System.Windows.Data.Binding()
                {
                    Converter = new IconConverter(),
                    Source = toolbarItem
                });
                img.Width = 16;
                img.Height = 16;
                img.VerticalAlignment = VerticalAlignment.Center;
                img.HorizontalAlignment = HorizontalAlignment.Center;
                toolbarButton.Content = img;
            }

            ToolTipService.SetToolTip(toolbarButton, toolbarItem.ToolTip);
        }

        /// <summary>
        /// Applies the skin's toggle style, or null if the resource is not a Style, and starts the
        /// toggle as a two-state, unchecked button.
        /// </summary>
        private void InitToolbarButton(ToggleButton toolbarButton, Thickness margin, double width, double height, PrintToolBarItem toolbarItem)
        {
            toolbarButton.Style = SkinManager.UserSkin["ToggleButtonStyle"] as Style;
            toolbarButton.IsThreeState = false;
            toolbarButton.IsChecked = false;

            InitToolbarButtonProperties(toolbarButton, margin, width, height, toolbarItem);
        }

        /// <summary>
        /// The spinner gets a fixed height of 21 and no tooltip or icon.
        /// </summary>
        private void InitToolbarNumericUpDown(NumericUpDownControl toolbarNumericUpDown, Thickness margin, double width)
        {
            toolbarNumericUpDown.Style = SkinManager.UserSkin["NumericUpDownStyle"] as Style;
            toolbarNumericUpDown.Width = width;
            toolbarNumericUpDown.Height = 21;
            toolbarNumericUpDown.Margin = margin;
        }

        #endregion

        #region Event handlers

        void AssociatedRichTextBoxSelectionChanged(object sender, RichTextBoxEventArgs e)
        {
            UpdateFormattingControls();
        }

        void AssociatedRichTextBoxIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateEnabledControls();
        }

        /// <summary>
        /// A ToggleButton flips IsChecked before raising Click, so the new state picks BoldOn or
        /// BoldOff.
        /// </summary>
        private void BtnBoldClick(object sender, RoutedEventArgs e)
        {
            if (!CanEditText())
            {
                return;
            }

            var toggleButton = sender as ToggleButton;

            if (toggleButton != null)
            {
                var formatting = (toggleButton.IsChecked == true) ? Formatting.BoldOn : Formatting.BoldOff;
                ExecuteFormatting(formatting, null);
            }

        }

        private void BtnItalicClick(object sender, RoutedEventArgs e)
        {
            if (!CanEditText())
            {
                return;
            }

            var toggleButton = sender as ToggleButton;
            if (toggleButton != null)
            {
                var formatting = (toggleButton.IsChecked == true) ? Formatting.ItalicOn : Formatting.ItalicOff;
                ExecuteFormatting(formatting, null);
            }
        }

        private void BtnUnderlineClick(object sender, RoutedEventArgs e)
        {
            if (!CanEditText())
            {
                return;
            }

            var toggleButton = sender as ToggleButton;

            if (toggleButton != null)
            {
                var formatting = (toggleButton.IsChecked == true) ? Formatting.UnderlineOn : Formatting.UnderlineOff;
                ExecuteFormatting(formatting, null);
            }

        }

        /// <summary>
        /// Applies the spinner's value as FontSize. While UpdateFormattingControls is writing that
        /// value, ExecuteFormatting does not apply it.
        /// </summary>
        void NdSizeValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!CanEditText()) return;

            ExecuteFormatting(Formatting.FontSize, numericUpDownSize.Value);
        }
        #endregion

        /// <summary>
        /// In Management select mode the whole text is selected first, so the formatting covers all
        /// of it. Exceptions from selecting or formatting are swallowed. ReturnFocus runs even when
        /// the flag skipped the formatting.
        /// </summary>
        private void ExecuteFormatting(Formatting formatting, object param)
        {
            if (!ignoreFormattingChanges)
            {
                try
                {
                    if (AssociatedRichTextBox.SelectMode == SelectMode.Management)
                    {
                        AssociatedRichTextBox.SelectAll();
                    }

                    AssociatedRichTextBox.ApplyFormatting(formatting, param);
                }
                catch
                {
                }
            }
            AssociatedRichTextBox.ReturnFocus();
        }
    }
}
