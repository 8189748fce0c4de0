/*
 * Builds Silverlight input controls for metadata fields (MetaItem) and later reads the user's
 * input back out of them. Each Create method seeds its control from the item's Value,
 * SelectedValues, SourceList or SourceTree. It names the control with name.ToString() and allows
 * editing only when allowWrite is true and the item is not read-only. Styles come from
 * SkinManager.UserSkin. Once the controls sit in a Grid, GetValue and HasValue take the same name
 * as valueContaineID and, based on the item's MetaType, find the control with
 * VisualHelper.FindName. GetValue turns the input into strings, and HasValue decides whether a
 * field counts as filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Liquid;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Meta;
using Sitecore.PriveVo.SkinManagement;
using Sitecore.PriveVo.Silverlight.Controls.MultilistSelector;
using Sitecore.PriveVo.Silverlight.Controls.ProjectManager;
using DataItemsSelector = Sitecore.PriveVo.Silverlight.Controls.ProjectManager.DataItemsSelector;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// Stateless helper: every member is static. The string formats written by the Create methods
    /// and read by GetValue have to stay in step, for example "1"/"0" for check boxes and tick
    /// counts for dates.
    /// </summary>
    public class FieldsHelper
    {
        /// <summary>
        /// A Value of exactly "1" checks the box; anything else, including null or "true", leaves
        /// it unchecked. GetValue writes the state back as "1" or "0", so a saved value
        /// round-trips.
        /// </summary>
        public static CheckBox CreateCheckBox<T>(T fieldToAdd, int name, bool allowWrite, double controlWidth)
            where T : MetaItem
        {
            CheckBox field = new CheckBox
                {
                    Style = SkinManager.UserSkin["CheckBoxStyle"] as Style,
                    IsChecked = new bool?(fieldToAdd.Value == "1"),
                    Name = name.ToString(),
                    Content = fieldToAdd.DisplayName,
                    Width = controlWidth,
                    IsEnabled = allowWrite && !fieldToAdd.IsReadOnly
                };

            return field;
        }

        /// <summary>
        /// Only the first entry of SelectedValues is shown, because the drop tree holds a single
        /// selection. A null or empty list leaves the control's default selection untouched.
        /// </summary>
        public static DropTreeControl CreateDropTree<T>(T metaToAdd, int name, bool allowWrite, double controlWidth, PrintUser currentUser)
            where T : MetaItem
        {
            DropTreeControl tr = new DropTreeControl(currentUser) { CurrentUser = currentUser };
            if (metaToAdd.SourceTree != null)
            {
                tr.ComboBoxItemsSource = metaToAdd.SourceTree;
            }

            if (metaToAdd.SelectedValues != null && (metaToAdd.SelectedValues.Count > 0))
            {
                // An empty ID means no selection, shown as Guid.Empty. GetValue and HasValue both
                // treat Guid.Empty as empty.
                if (string.IsNullOrEmpty(metaToAdd.SelectedValues[0].ID))
                {
                    tr.SelectedItemID = Guid.Empty;
                    tr.SelectedItemText = string.Empty;
                }
                else
                {
                    // A non-empty ID must be in GUID format, or the Guid constructor throws out of
                    // this method.
                    tr.SelectedItemID = new Guid(metaToAdd.SelectedValues[0].ID);
                    tr.SelectedItemText = metaToAdd.SelectedValues[0].Name;
                }
            }

            tr.Name = name.ToString();
            tr.Height = 25;
            // Items whose ColumnIdx is 1 get 150 extra pixels. With controlWidth 200 such a
            // control is 350 wide, while items in any other column stay at 200.
            tr.Width = controlWidth + ((metaToAdd.ColumnIdx == 1) ? 150 : 0);
            tr.IsEnabled = allowWrite && !metaToAdd.IsReadOnly;
            return tr;
        }

        /// <summary>
        /// The tree list takes its selection as a Guid-to-name map. Unlike the other controls, no
        /// width or height is set here.
        /// </summary>
        public static DataItemsSelector CreateTreeList<T>(T metaItem, int name, bool allowWrite, PrintUser currentUser)
            where T : MetaItem
        {
            Dictionary<Guid, string> selectedItems = null;
            if (metaItem.SelectedValues != null)
            {
                // Each selected ID becomes a Guid key. A non-GUID ID throws a FormatException, and
                // two entries with the same ID make ToDictionary throw an ArgumentException. A
                // null SelectedValues passes a null map to the selector.
                selectedItems = metaItem.SelectedValues.ToDictionary(item => new Guid(item.ID), item => item.Name);
            }

            var ti = new DataItemsSelector(currentUser, metaItem.SourceTree, selectedItems) { Name = name.ToString(), IsEnabled = allowWrite && !metaItem.IsReadOnly };
            return ti;
        }

        /// <summary>
        /// Single-line text input. When editing is not allowed it is made read-only rather than
        /// disabled, so its text can still be selected and scrolled.
        /// </summary>
        public static StyledTextBox CreateTextBlock<T>(T metaToAdd, int name, bool allowWrite, double controlWidth)
            where T : MetaItem
        {
            StyledTextBox tb = new StyledTextBox
                {
                    Text = metaToAdd.Value, Name = name.ToString(), Height = 25, Width = controlWidth, Style = SkinManager.UserSkin["TextBoxStyle"] as Style, IsReadOnly = !allowWrite || metaToAdd.IsReadOnly
                };
            return tb;
        }

        /// <summary>
        /// Value is read as a DateTime tick count, the same form GetValue writes for Datetime
        /// fields. The out parameter reports the parsed date to the caller.
        /// </summary>
        public static DatePicker CreateDateTextBlock<T>(T metaToAdd, int name, bool allowWrite, out DateTime selectedDate)
            where T : MetaItem
        {
            DatePicker dp = new DatePicker();
            // Preset so that the out parameter holds DateTime.MinValue if parsing fails below.
            selectedDate = DateTime.MinValue;
            try
            {
                // long.Parse throws on a null or non-numeric Value, and the DateTime constructor
                // throws when the ticks are outside its range. Either way the assignment is
                // skipped, so selectedDate stays at MinValue. For example, "630822816000000000"
                // parses to a date in 2000, while "abc" falls through to the catch.
                selectedDate = new DateTime(long.Parse(metaToAdd.Value));
                dp.SelectedDate = selectedDate;
            }
            catch
            {
                // Any failure leaves the picker blank instead of showing a date, which HasValue
                // later reports as no value.
                dp.Text = string.Empty;
            }

            // The width is fixed at 120 and no controlWidth parameter is taken.
            dp.Width = 120;
            dp.Name = name.ToString();
            dp.Height = 25;
            dp.Style = SkinManager.UserSkin["DatePickerStyle"] as Style;
            dp.IsEnabled = allowWrite && !metaToAdd.IsReadOnly;
            // The item's Name is kept in Tag so handlers that receive the picker can tell which
            // field it belongs to.
            dp.Tag = metaToAdd.Name;

            return dp;
        }

        /// <summary>
        /// Same as CreateTextBlock but 100 pixels tall, accepting Enter and wrapping lines. A
        /// vertical scroll bar appears only when the text overflows.
        /// </summary>
        public static StyledTextBox CreateMultilineTextBlock<T>(T metaToAdd, int name, bool allowWrite, double controlWidth)
            where T : MetaItem
        {
            StyledTextBox tb = new StyledTextBox
                {
                    AcceptsReturn = true,
                    Text = metaToAdd.Value,
                    Name = name.ToString(),
                    Height = 100,
                    Width = controlWidth,
                    VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                    TextWrapping = TextWrapping.Wrap,
                    Style = SkinManager.UserSkin["TextBoxStyle"] as Style,
                    IsReadOnly = !allowWrite || metaToAdd.IsReadOnly
                };
            return tb;
        }

        /// <summary>
        /// Lookup field. GetValue reads back both the selected index and the selected item's ID.
        /// </summary>
        public static ComboBox CreateComboBox<T>(T metaToAdd, int name, bool allowWrite, double controlWidth)
            where T : MetaItem
        {
           var cb = new ComboBox
                {
                    Style = SkinManager.UserSkin["ComboBoxStyle"] as Style,
                    ItemTemplate = SkinManager.UserSkin["MetaComboBoxItemTemplate"] as DataTemplate,
                    ItemsSource = metaToAdd.SourceList != null ? metaToAdd.SourceList.Where(o => !string.IsNullOrEmpty(o.Name)) : null,
                    SelectedIndex = metaToAdd.SourceList != null ? metaToAdd.SelectedIndex : -1,
                    Name = name.ToString(),
                    Height = 25,
                    Width = controlWidth,
                    IsEnabled = allowWrite && !metaToAdd.IsReadOnly
                };

            return cb;
        }

        /// <summary>
        /// Multilist field. The view model gets two lists: the source entries not yet selected,
        /// which are the available choices, and the item's SelectedValues, which are the current
        /// choices. The localizations dictionary goes to the view model.
        /// </summary>
        public static MultilistSelectorView CreateMultiSelect<T>(T metaToAdd, int name, bool allowWrite, double controlWidth, UserControl parent, bool isStretched, bool search, Dictionary<string, string> localizations)
            where T : MetaItem
        {
            MultilistSelectorView mlSelector = new MultilistSelectorView(parent, isStretched, search);
            // Items flagged IsSelected are filtered out so they do not also appear among the
            // available choices.
            var viewModel = new MultilistSelectorViewModel(metaToAdd.SourceList.Where(o => !o.IsSelected).ToList(), metaToAdd.SelectedValues, localizations);
            mlSelector.ViewModel = viewModel;
            mlSelector.Name = name.ToString();

            // A stretched selector keeps its layout-driven size. Otherwise it gets a fixed
            // 150-pixel height and the given width.
            if (!isStretched)
            {
                mlSelector.Height = 150;
                mlSelector.Width = controlWidth;
            }

            mlSelector.IsEnabled = allowWrite && !metaToAdd.IsReadOnly;

            return mlSelector;
        }

        /// <summary>
        /// Check list built as a multi-select ListBox over SourceList, 80 pixels tall.
        /// </summary>
        public static ListBox CreateCheckList<T>(T metaToAdd, int name, bool allowWrite, double controlWidth) where T : MetaItem
        {
            ListBox lb = new ListBox
                {
                    Style = SkinManager.UserSkin["ListBoxStyle"] as Style,
                    ItemsSource = metaToAdd.SourceList,
                    Name = name.ToString(),
                    Height = 80,
                    Width = controlWidth,
                    IsEnabled = allowWrite && !metaToAdd.IsReadOnly,
                    SelectionMode = SelectionMode.Multiple
                };

            // Items flagged IsSelected at creation are put into the ListBox selection so the
            // initial state shows. GetValue and HasValue read the items' own IsSelected flags, not
            // lb.SelectedItems.
            foreach (var item in metaToAdd.SourceList)
            {
                if (item.IsSelected)
                {
                    lb.SelectedItems.Add(item);
                }
            }

            return lb;
        }

        /// <summary>
        /// Returns the field's value as a list of strings, in a form chosen by MetaType. It returns
        /// null when the control cannot be found, when the type has no case below, or when a Number
        /// field holds invalid text. isValid turns false only in that last case, so callers can
        /// tell a rejected number from a missing control.
        /// </summary>
        public static List<string> GetValue<T>(T metaItem, string valueContaineID, Grid containerGrid, out bool isValid, Dictionary<string, string> localization, PrintApplicationType appType, DataItemsSelector.OnLogout dataItemsSelectorLogout)
            where T : MetaItem
        {
            isValid = true;
            var metaItemType = metaItem.MetaType;
            var result = new List<string>();

            switch (metaItemType)
            {
                case MetaItemType.Checkbox:
                    {
                        var cb = VisualHelper.FindName<CheckBox>(valueContaineID, containerGrid);
                        if (cb != null)
                        {
                            // A null (indeterminate) state counts as unchecked.
                            result.Add(cb.IsChecked == true ? "1" : "0");
                            return result;
                        }

                        break;
                    }

                case MetaItemType.Lookup:
                    {
                        var cb = VisualHelper.FindName<ComboBox>(valueContaineID, containerGrid);

                        if (cb != null)
                        {
                            // Lookup results have two entries: the selected index as text, then
                            // the selected item's ID. With no selection these are "-1" and an
                            // empty string.
                            result.Add(cb.SelectedIndex.ToString());
                            result.Add(cb.SelectedItem != null ? ((MetaSourceItem)cb.SelectedItem).ID : string.Empty);
                            return result;
                        }

                        break;
                    }

                case MetaItemType.Text:
                case MetaItemType.Memo:
                    {
                        // Text and Memo are both read as a TextBox. The StyledTextBox from both
                        // Create methods is looked up the same way.
                        var tb = VisualHelper.FindName<TextBox>(valueContaineID, containerGrid);

                        if (tb != null)
                        {
                            result.Add(tb.Text);
                            return result;
                        }

                        break;
                    }

                case MetaItemType.Richtext:
                    {
                        var rt = VisualHelper.FindName<RichTextBlock>(valueContaineID, containerGrid);
                        if (rt != null)
                        {
                            // The editor content is saved as HTML and passed through
                            // RichTextHelper.RecognizeText, and the result is stored as a single
                            // string.
                            result.Add(RichTextHelper.RecognizeText(rt.Save(Format.Html, RichTextSaveOptions.None)));
                            return result;
                        }

                        break;
                    }

                case MetaItemType.Number:
                    {
                        var tb = VisualHelper.FindName<StyledTextBox>(valueContaineID, containerGrid);

                        if (tb != null)
                        {
                            // The pattern accepts an optional minus sign followed by digits with
                            // an optional dot and fraction ("12", "-3.", "4.25"), or by a dot and
                            // digits (".5", "-.5"). Text such as "1,5", "." or "-" fails, so the
                            // user is warned and the method returns null. Empty text passes
                            // through unchanged.
                            if (!string.IsNullOrEmpty(tb.Text) && !Regex.IsMatch(tb.Text, @"(^-?\d\d*\.\d*$)|(^-?\d\d*$)|(^-?\.\d\d*$)"))
                            {
                                MessageBoxControl.Show(localization["/Captions/Warning"], string.Format(localization["/Messages/Invalid Numeric Value"], metaItem.DisplayName), Application.Current.RootVisual as UserControl, MessageBoxType.Info, appType);
                                isValid = false;
                                return null;
                            }

                            char[] charsToTrim = { '.' };

                            // A trailing dot is dropped and a leading dot gets a zero, so "12." is
                            // saved as "12" and ".5" as "0.5". "-.5" does not start with a dot and
                            // stays as it is.
                            string str = tb.Text.EndsWith(".") ? tb.Text.TrimEnd(charsToTrim) : tb.Text;
                            str = str.StartsWith(".") ? "0" + str : str;

                            result.Add(str);
                            return result;
                        }

                        break;
                    }

                case MetaItemType.Datetime:
                    {
                        var dp = VisualHelper.FindName<DatePicker>(valueContaineID, containerGrid);
                        if (dp != null)
                        {
                            if (dp.SelectedDate != null)
                            {
                                var selectedDate = (DateTime)dp.SelectedDate;
                                // The date is stored as its tick count, the format
                                // CreateDateTextBlock parses when the control is built again.
                                result.Add(selectedDate.Ticks.ToString());
                                return result;
                            }

                            // A picker with no date yields one empty string rather than null, so
                            // the field still counts as read successfully.
                            result.Add(string.Empty);
                            return result;
                        }

                        break;
                    }

                case MetaItemType.Multilist:
                    {
                        var mlSelector = VisualHelper.FindName<MultilistSelectorView>(valueContaineID, containerGrid);
                        if (mlSelector != null)
                        {
                            var list = mlSelector.ViewModel.SelectedItems;
                            // Returns only the IDs of the view model's selected items, which may
                            // be an empty list.
                            return list.Select(o => o.ID).ToList();
                        }

                        break;
                    }

                case MetaItemType.Checklist:
                    {
                        var lb = VisualHelper.FindName<ListBox>(valueContaineID, containerGrid);
                        if ((lb != null) && (lb.Items != null))
                        {
                            // Collects the IDs of items whose own IsSelected flag is set, in list
                            // order. No selection gives an empty list, not null.
                            for (int i = 0; i < lb.Items.Count; i++)
                            {
                                if (((MetaSourceItem)lb.Items[i]).IsSelected)
                                {
                                    result.Add(((MetaSourceItem)lb.Items[i]).ID);
                                }
                            }

                            return result;
                        }

                        break;
                    }

                case MetaItemType.DropTree:
                    {
                        var tr = VisualHelper.FindName<DropTreeControl>(valueContaineID, containerGrid);
                        if (tr != null)
                        {
                            // Guid.Empty, the value used for "no selection", is turned into an
                            // empty string.
                            result.Add(tr.SelectedItemID == Guid.Empty ? string.Empty : tr.SelectedItemID.ToString());
                            return result;
                        }

                        break;
                    }

                case MetaItemType.TreeList:
                    {
                        var ti = VisualHelper.FindName<DataItemsSelector>(valueContaineID, containerGrid);
                        if (ti != null)
                        {
                            // The caller's logout handler is attached to the selector before its
                            // selected keys are read.
                            ti.Logout += dataItemsSelectorLogout;
                            // Only the Guid keys of the selection are returned, as strings; the
                            // names are dropped.
                            foreach (var item in ti.SelectedItems)
                            {
                                result.Add(item.Key.ToString());
                            }

                            return result;
                        }

                        break;
                    }
            }

            return null;
        }

        /// <summary>
        /// Reports whether a field counts as filled, for example when checking required fields. It
        /// uses the same lookups as GetValue. A missing control always gives false. Types with no
        /// case here, and a found check box whether ticked or not, fall through to true.
        /// </summary>
        public static bool HasValue<T>(T metaItem, string valueContaineID, Grid containerGrid, Dictionary<string, string> localization, PrintApplicationType appType, DataItemsSelector.OnLogout dataItemsSelectorLogout)
            where T : MetaItem
        {
            var metaItemType = metaItem.MetaType;

            switch (metaItemType)
            {
                case MetaItemType.Checkbox:
                    {
                        var cb = VisualHelper.FindName<CheckBox>(valueContaineID, containerGrid);
                        if (cb == null)
                        {
                            return false;
                        }

                        break;
                    }

                case MetaItemType.Lookup:
                    {
                        var cb = VisualHelper.FindName<ComboBox>(valueContaineID, containerGrid);

                        if (cb != null)
                        {
                            // Index 0 counts as no value, so the first item in the filtered list
                            // is treated as an empty choice.
                            if (cb.SelectedIndex == 0)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }

                        break;
                    }

                case MetaItemType.Text:
                case MetaItemType.Memo:
                    {
                        var tb = VisualHelper.FindName<TextBox>(valueContaineID, containerGrid);

                        if (tb != null)
                        {
                            if (string.IsNullOrEmpty(tb.Text))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }

                        break;
                    }

                case MetaItemType.Richtext:
                    {
                        var rt = VisualHelper.FindName<RichTextBlock>(valueContaineID, containerGrid);
                        if (rt != null)
                        {
                            // Emptiness is judged on RecognizeText's result, not on the raw HTML,
                            // which always contains markup.
                            var richTextContent = RichTextHelper.RecognizeText(rt.Save(Format.Html, RichTextSaveOptions.None));
                            if (string.IsNullOrEmpty(richTextContent))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }

                        break;
                    }

                case MetaItemType.Number:
                    {
                        var tb = VisualHelper.FindName<StyledTextBox>(valueContaineID, containerGrid);

                        if (tb != null)
                        {
                            // Non-empty text that fails the numeric pattern shows the same warning
                            // as GetValue and counts as no value.
                            if (!string.IsNullOrEmpty(tb.Text) && !Regex.IsMatch(tb.Text, @"(^-?\d\d*\.\d*$)|(^-?\d\d*$)|(^-?\.\d\d*$)"))
                            {
                                MessageBoxControl.Show(localization["/Captions/Warning"], string.Format(localization["/Messages/Invalid Numeric Value"], metaItem.DisplayName), Application.Current.RootVisual as UserControl, MessageBoxType.Info, appType);
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }

                        break;
                    }

                case MetaItemType.Datetime:
                    {
                        var dp = VisualHelper.FindName<DatePicker>(valueContaineID, containerGrid);

                        // Returns directly because a missing picker and a picker with no date both
                        // mean no value.
                        return dp != null && dp.SelectedDate != null;
                    }

                case MetaItemType.Multilist:
                    {
                        var mlSelector = VisualHelper.FindName<MultilistSelectorView>(valueContaineID, containerGrid);
                        if (mlSelector != null)
                        {
                            var list = mlSelector.ViewModel.SelectedItems;
                            // The IDs are projected only to count them. An empty selection means
                            // no value.
                            var result = list.Select(o => o.ID).ToList();
                            if (result.Count == 0)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }

                        break;
                    }

                case MetaItemType.Checklist:
                    {
                        var lb = VisualHelper.FindName<ListBox>(valueContaineID, containerGrid);
                        if (lb != null)
                        {
                            if (lb.Items != null)
                            {
                                var result = new List<string>();
                                // Counts items flagged IsSelected, the same check GetValue uses.
                                // No flagged item means no value.
                                for (int i = 0; i < lb.Items.Count; i++)
                                {
                                    if (((MetaSourceItem)lb.Items[i]).IsSelected)
                                    {
                                        result.Add(((MetaSourceItem)lb.Items[i]).ID);
                                    }
                                }

                                if (result.Count == 0)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }

                        break;
                    }

                case MetaItemType.DropTree:
                    {
                        var tr = VisualHelper.FindName<DropTreeControl>(valueContaineID, containerGrid);
                        if (tr != null)
                        {
                            // Guid.Empty is the drop tree's empty selection, the same value
                            // CreateDropTree sets for an empty ID.
                            if (tr.SelectedItemID == Guid.Empty)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }

                        break;
                    }

                case MetaItemType.TreeList:
                    {
                        var ti = VisualHelper.FindName<DataItemsSelector>(valueContaineID, containerGrid);
                        if (ti != null)
                        {
                            // As in GetValue, the logout handler is attached before the selection
                            // is checked. An empty SelectedItems collection means no value.
                            ti.Logout += dataItemsSelectorLogout;
                            var result = new List<string>();
                            foreach (var item in ti.SelectedItems)
                            {
                                result.Add(item.Key.ToString());
                            }

                            if (result.Count == 0)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }

                        break;
                    }
            }

            return true;
        }
    }
}
