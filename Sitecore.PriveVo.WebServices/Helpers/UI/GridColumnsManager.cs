/*
 * Builds the column definitions for a client data grid from configuration items in the core
 * database. GetColumns maps the requested grid type to a configured item path and reads that item
 * in the client's language with security checks switched off. It then turns each child item that
 * has a usable language version into a PrintGridColumn through InitColumn. Child order in the
 * content tree becomes column order. An unmapped grid type, an empty configured path or a missing
 * item all yield an empty list rather than an error.
 */
using System;
using System.Collections.Generic;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Globalization;
using Sitecore.PriveVo.PublishingEngine;
using Sitecore.PriveVo.WebServices.Configuration;
using Sitecore.SecurityModel;

using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;

namespace Sitecore.PriveVo.WebServices.Helpers.UI
{
    /// <summary>
    /// The grid columns manager.
    /// </summary>
    public class GridColumnsManager
    {
        #region Public methods

        /// <summary>
        /// Gets the columns.
        /// </summary>
        /// <param name="gridType">Type of the grid.</param>
        /// <param name="clientLanguage">The client language.</param>
        /// <returns>
        /// The get columns.
        /// </returns>
        public static List<PrintGridColumn> GetColumns(GridType gridType, string clientLanguage)
        {
            // Returned as is when nothing is found, so the caller gets an empty list rather than
            // null.
            var list = new List<PrintGridColumn>();
            string path = string.Empty;

            // Grid types not listed here leave path empty, which skips the whole lookup below.
            switch (gridType)
            {
                case GridType.Images:
                    path = SilverlightConfigHandler.MediaSettings.ImageGridColumns;
                    break;
                case GridType.SearchImages:
                    path = SilverlightConfigHandler.MediaSettings.ImageSearchGridColumns;
                    break;
                case GridType.MediaWorkbox:
                    path = SilverlightConfigHandler.MediaSettings.WorkboxGridColumns;
                    break;
                case GridType.Projects:
                    path = SilverlightConfigHandler.PrintSettings.ProjectsGridColumns;
                    break;
                case GridType.SearchProjects:
                    path = SilverlightConfigHandler.PrintSettings.SearchProjectsGridColumns;
                    break;
                case GridType.ProjectsWorkbox:
                    path = SilverlightConfigHandler.PrintSettings.ProjectsWorkboxGridColumns;
                    break;
                case GridType.PageData:
                    path = SilverlightConfigHandler.PrintSettings.PageDataGridColumns;
                    break;
                case GridType.Pages:
                    path = SilverlightConfigHandler.PrintSettings.PagesGridColumns;
                    break;
                case GridType.Documents:
                    path = SilverlightConfigHandler.PrintSettings.DocumentsGridColumns;
                    break;
            }

            if (!string.IsNullOrEmpty(path))
            {
                // Column items are read with item security switched off, so the caller's access
                // rights do not filter out any column.
                using (new SecurityDisabler())
                {
                    Database myBase = Factory.GetDatabase(SilverlightConfigHandler.CommonSettings.CoreDatabase);
                    Language lang = LanguageHelper.GetLanguage(clientLanguage, true);

                    var menuItem = myBase.GetItem(path, lang);

                    if (menuItem != null)
                    {
                        bool langOk = true;
                        foreach (Item child in menuItem.Children)
                        {
                            // When no version comes back for a child, that child is skipped and
                            // the grid has one column fewer.
                            Item langVersion = SitecoreHelper.GetExistingLanguageVersion(child, lang, ref langOk);

                            if (langVersion != null)
                            {
                                var column = InitColumn(lang, myBase, langVersion);

                                list.Add(column);
                            }
                        }
                    }
                }
            }

            return list;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Inits the column.
        /// </summary>
        /// <param name="lang">The lang.</param>
        /// <param name="myBase">My base.</param>
        /// <param name="langVersion">The lang version.</param>
        /// <returns>
        /// The init column.
        /// </returns>
        private static PrintGridColumn InitColumn(Language lang, Database myBase, Item langVersion)
        {
            // Each field is optional and a missing field leaves the column's default value.
            // ColumnType is the exception: it is set to Text before the Type lookup.
            var column = new PrintGridColumn();

            // Loads every field of the item into its field collection before the name lookups
            // below.
            langVersion.Fields.ReadAll();

            if (langVersion.Fields["Data Key"] != null)
            {
                column.DataKey = langVersion.Fields["Data Key"].Value;
            }

            if (langVersion.Fields["Is Visible"] != null)
            {
                // Only the exact value "1" makes the column visible; "0", an empty value or any
                // other text hides it.
                column.IsVisible = langVersion.Fields["Is Visible"].Value == "1";
            }

            if (langVersion.Fields["Header Text"] != null)
            {
                column.HeaderText = langVersion.Fields["Header Text"].Value;
            }

            column.ColumnType = GridColumnType.Text;

            // The Type field is resolved as an item path or ID, and the name of that item picks
            // the column type. For example, an item named "Date" gives GridColumnType.Date. An
            // empty field, a missing item or an unmatched name keeps Text.
            if (langVersion.Fields["Type"] != null && !string.IsNullOrEmpty(langVersion.Fields["Type"].Value))
            {
                Item type = myBase.GetItem(langVersion.Fields["Type"].Value, lang);

                if (type != null)
                {
                    // The name is matched in lower case, so "Bool" and "bool" both give
                    // GridColumnType.Bool.
                    switch (type.Name.ToLower())
                    {
                        case "text":
                            column.ColumnType = GridColumnType.Text;
                            break;
                        case "date":
                            column.ColumnType = GridColumnType.Date;
                            break;
                        case "image":
                            column.ColumnType = GridColumnType.Image;
                            break;
                        case "bool":
                            column.ColumnType = GridColumnType.Bool;
                            break;
                    }
                }
            }

            if (langVersion.Fields["Width"] != null)
            {
                int width;
                // A failed parse sets width to 0. So "120" gives 120, while "", "auto" or "12.5"
                // all give 0.
                Int32.TryParse(langVersion.Fields["Width"].Value, out width);

                column.Width = width;
            }

            return column;
        }

        #endregion
    }
}
