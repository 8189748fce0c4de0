/*
 * Builds DataGrid columns, either from explicit arguments or from PrintGridColumn descriptions.
 * GetGrid creates a read-only grid with automatic columns turned off and adds one column per
 * visible description. The private overload maps each column type to a text, check box or template
 * column. Image and date cells use DataTemplates written as XAML strings and parsed with
 * XamlReader.Load at run time, with their converters declared in the template's own resources. A
 * column type with no matching case adds no column.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Resources;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.SkinManagement;
using Sitecore.PriveVo.Silverlight.Controls.Converters;

namespace Sitecore.PriveVo.Silverlight.Controls
{
  public class DataGridConstructor
  {
    #region Methods

    /// <summary>
    /// Handles only Text and Image; any other column type adds nothing. The width is always applied
    /// as a fixed size, even when zero, unlike the PrintGridColumn overload.
    /// </summary>
    public static void AddDataGridColumn(DataGrid host, string headerText, bool canReorder, bool canResize, bool canSort,
                                         GridColumnType columnType, string bindingPath, int width)
    {
      switch(columnType)
      {
        case GridColumnType.Text:
          var dataColumn = new DataGridTextColumn()
                             {
                               CanUserReorder = canReorder,
                               CanUserResize = canResize,
                               CanUserSort = canSort,
                               Header = headerText,
                               Binding = (new Binding(bindingPath)),
                               Width = new DataGridLength(width)
                             };
          host.Columns.Add(dataColumn);
          break;
        case GridColumnType.Image:
          var templateColumn = new DataGridTemplateColumn()
                                 {
                                   Header = headerText,
                                   CanUserReorder = canReorder,
                                   CanUserResize = canResize,
                                   CanUserSort = canSort,
                                   CellTemplate = CreateImageDataTemplate(bindingPath),
                                   Width = new DataGridLength(width)
                                 };
          host.Columns.Add(templateColumn);
          break;
      }
    }

    /// <summary>
    /// Columns are added in list order and hidden entries are skipped; a null list throws when the
    /// loop enumerates it.
    /// </summary>
    public static DataGrid GetGrid(Style gridStyle, List<PrintGridColumn> objectSources)
    {
      var grid = new DataGrid {Style = gridStyle, AutoGenerateColumns = false, IsReadOnly = true, ColumnHeaderHeight = 25};
      foreach (var objectSource in objectSources)
      {
        if (objectSource.IsVisible)
        {
          AddDataGridColumn(grid, objectSource);
        }
      }
      return grid;
    }

    /// <summary>
    /// Every column here is sortable by DataKey. A width is set only when positive, so a width of 0
    /// leaves the grid's default column width.
    /// </summary>
    private static void AddDataGridColumn(DataGrid host, PrintGridColumn objectSource)
    {
      switch (objectSource.ColumnType)
      {
        case GridColumnType.Text:
          var dataColumn = new DataGridTextColumn()
          {
            Header = objectSource.HeaderText,
            Binding = (new Binding(objectSource.DataKey)),
            CanUserSort = true,
            SortMemberPath = objectSource.DataKey
          };
          if (objectSource.Width > 0)
          {
            dataColumn.Width = new DataGridLength(objectSource.Width);
          }

          host.Columns.Add(dataColumn);
          break;
        case GridColumnType.Image:
          var templateColumn = new DataGridTemplateColumn()
          {
            Header = objectSource.HeaderText,
            CellTemplate = CreateImageDataTemplate(),
            CanUserSort = true,
            SortMemberPath = objectSource.DataKey
          };
          if (objectSource.Width > 0)
          {
            templateColumn.Width = new DataGridLength(objectSource.Width);
          }

          host.Columns.Add(templateColumn);
          break;
        case GridColumnType.Bool:
          var checkBoxColumn = new DataGridCheckBoxColumn()
                                 {
                                   Header = objectSource.HeaderText,
                                   Binding = (new Binding(objectSource.DataKey)),
                                   CanUserSort = true,
                                   ElementStyle = SkinManager.UserSkin["CheckBoxStyle"] as Style,
                                   SortMemberPath = objectSource.DataKey
                                 };
          if (objectSource.Width > 0)
          {
            checkBoxColumn.Width = new DataGridLength(objectSource.Width);
          }

          host.Columns.Add(checkBoxColumn);
          break;
        case GridColumnType.Date:
          var templateColumn1 = new DataGridTemplateColumn()
          {
            Header = objectSource.HeaderText,
            CellTemplate = CreateDateDataTemplate(objectSource),
            CanUserSort = true,
            SortMemberPath = objectSource.DataKey
          };
          if (objectSource.Width > 0)
          {
            templateColumn1.Width = new DataGridLength(objectSource.Width);
          }

          host.Columns.Add(templateColumn1);

          break;
      }
    }

    /// <summary>
    /// bindingPath is pasted into the markup as is, so it must be text that stays valid inside a
    /// XAML attribute; the image is fixed at 16 by 16.
    /// </summary>
    private static DataTemplate CreateImageDataTemplate(string bindingPath)
    {
      // The default namespace is the Silverlight client XAML namespace, which XamlReader.Load
      // needs in order to resolve DataTemplate, Grid and Image.
      var templateXaml = "<DataTemplate xmlns=\"http://schemas.microsoft.com/client/2007\" " +
                                 "              xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\">" +
                                 "            <Grid>         " +
                                 "            <Image Height=\"16\" Width=\"16\" Source=\"{Binding " + bindingPath + "}\"/>  " +
                                 "            </Grid>" +
                                 "            </DataTemplate>";
      // XamlReader.Load returns the parsed root element, which is the DataTemplate here.
      var template = (DataTemplate)XamlReader.Load(templateXaml);
      return template;
    }

    private static DataTemplate CreateImageDataTemplate()
    {
      // A constant, since nothing is pasted in. The converter's clr-namespace names the assembly,
      // so the assembly and namespace names must match for the parse to succeed.
      const string templateXaml = "<DataTemplate xmlns=\"http://schemas.microsoft.com/client/2007\" " +
                                 "              xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" " +
                                 "              xmlns:converters=\"clr-namespace:Sitecore.PriveVo.Silverlight.Controls.Converters;assembly=Sitecore.PriveVo.Silverlight.Controls\">" +
                                 "            <Grid>" +
                                 "            <Grid.Resources>  " +
                                 "            <converters:IconConverter x:Key=\"iconConverter\" />" +
                                 "            </Grid.Resources>          " +
                                 "            <Image Height=\"16\" Width=\"16\" Source=\"{Binding Converter={StaticResource iconConverter}}\"/>   " +
                                 "            </Grid>" +
                                 "            </DataTemplate>";
      var template = (DataTemplate)XamlReader.Load(templateXaml);
      return template;
    }

    private static DataTemplate CreateDateDataTemplate(PrintGridColumn objectSource)
    {
      // DataKey is pasted into the binding, and DateConverter turns the bound value into the text
      // shown in the cell.
      var templateXaml = "<DataTemplate " +
                                 "            xmlns=\"http://schemas.microsoft.com/client/2007\"" +
                                 "            xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"" +
                                 "            xmlns:converters=\"clr-namespace:Sitecore.PriveVo.Silverlight.Controls.Converters;assembly=Sitecore.PriveVo.Silverlight.Controls\"> " +
                                 "            <Grid>" +
                                 "            <Grid.Resources>" +
                                 "            <converters:DateConverter x:Key=\"DateConv\" />" +
                                 "            </Grid.Resources>" +
                                 "            <TextBlock VerticalAlignment=\"Center\" Text=\"{Binding " + objectSource.DataKey + ",Converter={StaticResource DateConv}}\"/>" +
                                 "            </Grid>" +
                                 "            </DataTemplate>";
      // The parse happens on each call, so every date column gets its own template instance.
      var template = (DataTemplate)XamlReader.Load(templateXaml);
      return template;
    }

    #endregion
  }
}
