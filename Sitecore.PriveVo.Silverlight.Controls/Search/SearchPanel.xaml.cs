/*
 * Builds a SearchCriteria from a text box, two optional date ranges and a search-in-all check box,
 * and raises Search only once the criteria pass validation. Labels, tooltips and warning texts
 * come from the root visual's localization dictionary chosen by AppType, so AppType must be set
 * before InitLanguage or a search runs; skin styles are applied in the constructor. When
 * validation fails and ParentControl is set, a localized warning box is shown on it; without
 * ParentControl the search is silently dropped. HideSearchDates collapses the date grid, after
 * which dates are neither read nor checked.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Search;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls
{
    public partial class SearchPanel : UserControl, ILocalizable
    {

        public SearchPanel()
        {
            InitializeComponent();
            InitStyles();
        }

        /// <summary>
        /// Requires the application's root visual to implement ILocalizableRoot; returns null when
        /// that root has no dictionary for the current AppType.
        /// </summary>
        public Dictionary<string, string> Localization 
        {
            get
            {
                var root = Application.Current.RootVisual as ILocalizableRoot;
                if(root.Localizations.ContainsKey(AppType))
                {
                    return root.Localizations[AppType];
                }

                return null;
            }
        }

        public PrintApplicationType AppType { get; set; }
        public UserControl ParentControl { get; set; }
        
        /// <summary>
        /// Write-only: restores a previous search into the inputs; null is ignored and leaves the
        /// current inputs as they are, and dates are restored even while the date grid is hidden.
        /// </summary>
        public SearchCriteria LastSearchCriteria
        {
            set
            {
                if(value == null)
                {
                    return;
                }

                txtSearch.Text = value.Text;
                dpCreatedFrom.SelectedDate = value.CreatedStart;
                dpCreatedTo.SelectedDate = value.CreatedEnd;
                dpUpdatedFrom.SelectedDate = value.UpdatedStart;
                dpUpdatedTo.SelectedDate = value.UpdatedEnd;
                chkSearchInAll.IsChecked = value.SearchInRoot;
            }
        }

        public List<TreeNodeType> SearchNodeType { get; set; }
        public PrintTreeNode InputNode { get; set; }

        public event EventHandler<SearchEventArgs> Search;

        /// <summary>
        /// Any exception, such as a missing key or a null Localization, is swallowed; labels set
        /// before the failing lookup keep their new text and the rest keep their old text. The four
        /// clear-date tooltips are only set when that key has non-empty text.
        /// </summary>
        public void InitLanguage()
        {
            try
            {
                searchText.Text = Localization["/Dialogs/Search/Search"];
                btnSearchContent.Text = Localization["/Buttons/Search"];

                createdBetween.Text = Localization["/Dialogs/Search/Created Between"];
                updatedBetween.Text = Localization["/Dialogs/Search/Updated Between"];

                and1.Text = Localization["/Dialogs/Search/and"];
                and2.Text = Localization["/Dialogs/Search/and"];
                // Get the localized tooltips from language dictionary.
                if (!string.IsNullOrEmpty(Localization["/Dialogs/Search/Clear Dates"]))
                {
                    btnCloseCrFrom.SetValue(ToolTipService.ToolTipProperty, Localization["/Dialogs/Search/Clear Dates"]);
                    btnCloseCrTo.SetValue(ToolTipService.ToolTipProperty, Localization["/Dialogs/Search/Clear Dates"]);
                    btnCloseUpFrom.SetValue(ToolTipService.ToolTipProperty, Localization["/Dialogs/Search/Clear Dates"]);
                    btnCloseUpTo.SetValue(ToolTipService.ToolTipProperty, Localization["/Dialogs/Search/Clear Dates"]);
                }

                chkSearchInAll.Content = Localization["/Dialogs/Search/Search In All"];
            }
            catch{}
        }

        /// <summary>
        /// Validation order matters: emptiness first, then text length, then created dates, then
        /// updated dates, and the first failure shows its own warning and stops. SearchNodeType is
        /// passed to the criteria as given, null included.
        /// </summary>
        public void ExecuteSearch()
        {
            SearchCriteria criteria = new SearchCriteria(SearchNodeType)
            {
                CaseSensitive = false,
                Text = txtSearch.Text
            };

            // With the date grid collapsed the pickers are not read, so the criteria keep whatever
            // dates SearchCriteria starts with and the date checks below are skipped.
            if(grdDates.Visibility == Visibility.Visible)
            {
                criteria.CreatedStart = dpCreatedFrom.SelectedDate;
                criteria.CreatedEnd = dpCreatedTo.SelectedDate;

                criteria.UpdatedStart = dpUpdatedFrom.SelectedDate;
                criteria.UpdatedEnd = dpUpdatedTo.SelectedDate;
            }

            // A null IsChecked, the check box's indeterminate state, counts as false.
            criteria.SearchInRoot = chkSearchInAll.IsChecked.HasValue && chkSearchInAll.IsChecked.Value;

            if (criteria.IsEmpty())
            {
                if(ParentControl != null)
                {
                    MessageBoxControl.Show(Localization["/Captions/Warning"],
                                            Localization["/Dialogs/Search/Specify Criteria"], ParentControl,
                                            MessageBoxType.Info, AppType);
                }

                return;
            }

            if(criteria.TextTooShort())
            {
                if (ParentControl != null)
                {
                    MessageBoxControl.Show(Localization["/Captions/Warning"],
                                            Localization["/Dialogs/Search/Enter Longer Text Or Specify Criteria"], ParentControl,
                                            MessageBoxType.Info, AppType);
                }

                return;
            }

            if(grdDates.Visibility == Visibility.Visible)
            {
                if (criteria.CreatedDatesOverlap())
                {
                    if (ParentControl != null)
                    {
                        MessageBoxControl.Show(Localization["/Captions/Warning"],
                                               Localization["/Dialogs/Search/Invalid Created Dates"], ParentControl,
                                               MessageBoxType.Info, AppType);
                    }

                    return;
                }

                if(criteria.UpdatedDatesOverlap())
                {
                    if (ParentControl != null)
                    {
                        MessageBoxControl.Show(Localization["/Captions/Warning"],
                                                Localization["/Dialogs/Search/Invalid Updated Dates"], ParentControl,
                                                MessageBoxType.Info, AppType);
                    }

                    return;
                }
            }

            OnSearch(new SearchEventArgs(criteria));
        }

        public void HideSearchDates()
        {
            grdDates.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Overridable hook; the event is raised only when there are subscribers, so a search with
        /// none attached has no effect.
        /// </summary>
        protected virtual void OnSearch(SearchEventArgs args)
        {
            if(Search != null)
            {
                Search(this, args);
            }
        }

        private void SearchButtonClick(object sender, RoutedEventArgs e)
        {
            ExecuteSearch();
        }

        /// <summary>
        /// One handler is shared by all four clear buttons; the clicked button is found by
        /// comparing OriginalSource, and a source matching none of them changes nothing.
        /// </summary>
        private void CloseButtonClick(object sender, RoutedEventArgs e)
        {
            if(e.OriginalSource == btnCloseCrFrom)
            {
                dpCreatedFrom.Text = string.Empty;
                return;
            }

            if(e.OriginalSource == btnCloseCrTo)
            {
                dpCreatedTo.Text = string.Empty;
                return;
            }

            if (e.OriginalSource == btnCloseUpFrom)
            {
                dpUpdatedFrom.Text = string.Empty;
                return;
            }

            if (e.OriginalSource == btnCloseUpTo)
            {
                dpUpdatedTo.Text = string.Empty;
                return;
            }
        }

        /// <summary>
        /// Must run after InitializeComponent, which creates the named elements; each key is looked
        /// up in the current user skin, and a value that is not a Style becomes null.
        /// </summary>
        private void InitStyles()
        {
            searchText.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
            createdBetween.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
            and1.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
            updatedBetween.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
            and2.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
            txtSearch.Style = SkinManager.UserSkin["TextBoxStyle"] as Style;
            btnSearch.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
            dpCreatedFrom.Style = SkinManager.UserSkin["DatePickerStyle"] as Style;
            dpCreatedTo.Style = SkinManager.UserSkin["DatePickerStyle"] as Style;
            dpUpdatedFrom.Style = SkinManager.UserSkin["DatePickerStyle"] as Style;
            dpUpdatedTo.Style = SkinManager.UserSkin["DatePickerStyle"] as Style;
            btnCloseCrFrom.Style = SkinManager.UserSkin["CloseButtonStyle"] as Style;
            btnCloseCrTo.Style = SkinManager.UserSkin["CloseButtonStyle"] as Style;
            btnCloseUpFrom.Style = SkinManager.UserSkin["CloseButtonStyle"] as Style;
            btnCloseUpTo.Style = SkinManager.UserSkin["CloseButtonStyle"] as Style;
            chkSearchInAll.Style = SkinManager.UserSkin["CheckBoxStyle"] as Style;
        }
    }
}
