// A plain stand-in for the print engine's renderer (PrintManager): it draws what a page holds - each
// frame's box and background, its text, an image frame's place - with System.Drawing, as a JPEG preview
// of one page or, for printing, a PDF (PDFsharp) of those drawings, one page each. See README "Stand-ins".
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Data.Managers;
using Sitecore.Globalization;
using Sitecore.PriveVo.PublishingEngine.Helpers;

namespace Sitecore.PriveVo.PublishingEngine
{
  public class PrintManager
  {
    private readonly Database database;
    private readonly Language language;

    public PrintManager(Database database, Language language)
    {
      this.database = database;
      this.language = language ?? LanguageManager.DefaultLanguage;
    }

    public PrintManager(string database, string language)
      : this(Factory.GetDatabase(database), LanguageManager.GetLanguage(language, Factory.GetDatabase(database)))
    {
    }

    /// <summary>
    /// Draws the page and writes it as a JPEG file in the temporary folder; returns its path, or an empty
    /// string when there is no such page.
    /// </summary>
    public string PrintPagePreview(string itemID, PrintOptions options)
    {
      var page = database.GetItem(itemID, language);
      if (page == null)
      {
        return string.Empty;
      }

      var fileName = Path.Combine(Path.GetTempPath(), page.ID.Guid.ToString("N") + "_" + language.Name + ".jpg");
      using (var bitmap = Draw(page, PageSize(page), options))
      {
        bitmap.Save(fileName, ImageFormat.Jpeg);
      }

      return fileName;
    }

    /// <summary>
    /// Draws the item's pages (the item itself when it is a page or holds none) into a PDF named after the item, in the
    /// print job's "absolute filename path" folder, else in the temporary folder; returns its path.
    /// </summary>
    public string Print(string itemID, string jobID, PrintOptions options)
    {
      var item = database.GetItem(itemID, language);
      if (item == null)
      {
        return string.Empty;
      }

      var job = string.IsNullOrEmpty(jobID) ? null : database.GetItem(jobID, language);
      var folder = SitecoreHelper.GetPrintFilePath(job, "absolute filename path");
      folder = string.IsNullOrEmpty(folder) ? Path.GetTempPath() : folder;
      Directory.CreateDirectory(folder);
      var fileName = Path.Combine(folder, item.Name + ".pdf");

      using (var document = new PdfDocument())
      {
        var pages = Pages(item).ToList();
        foreach (var page in pages.Count > 0 ? pages : new List<Item> { item })
        {
          var size = PageSize(page);
          var pdfPage = document.AddPage();
          pdfPage.Width = XUnit.FromPoint(size.Width);
          pdfPage.Height = XUnit.FromPoint(size.Height);
          using (var bitmap = Draw(page, size, options))
          using (var stream = new MemoryStream())
          {
            bitmap.Save(stream, ImageFormat.Jpeg);
            stream.Position = 0;
            using (var graphics = XGraphics.FromPdfPage(pdfPage))
            using (var image = XImage.FromStream(stream))
            {
              graphics.DrawImage(image, 0, 0, size.Width, size.Height);
            }
          }
        }

        document.Save(fileName);
      }

      return fileName;
    }

    private static IEnumerable<Item> Pages(Item item)
    {
      if (item.TemplateName == "P_Page")
      {
        return new[] { item };
      }

      return item.Children.SelectMany(Pages);
    }

    // The page size of the page's document, in points; A4 when it names none.
    private SizeF PageSize(Item page)
    {
      Item document = null;
      var path = new List<ID>();
      SitecoreHelper.LookupPathToParent(page, ref document, ref path, "P_Document");
      return new SizeF(Number(document, "PageWidth", 595), Number(document, "PageHeight", 842));
    }

    // The page drawn at its size in points (PageSize), doubled for high resolution.
    private Bitmap Draw(Item page, SizeF size, PrintOptions options)
    {
      var scale = options.UseHighRes ? 2f : 1f;
      var bitmap = new Bitmap(Math.Max(1, (int)(size.Width * scale)), Math.Max(1, (int)(size.Height * scale)));
      using (var graphics = Graphics.FromImage(bitmap))
      {
        graphics.Clear(Color.White);
        graphics.ScaleTransform(scale, scale);
        DrawChildren(graphics, page, 0, 0);
      }

      return bitmap;
    }

    // Each child at its X and Y within its parent.
    private void DrawChildren(Graphics graphics, Item parent, float left, float top)
    {
      foreach (var child in parent.Children)
      {
        var x = left + Number(child, "X", 0);
        var y = top + Number(child, "Y", 0);
        var box = new RectangleF(x, y, Number(child, "Width", 0), Number(child, "Height", 0));
        if (box.Width > 0 && box.Height > 0)
        {
          var background = ColorConvertor.HexColor(child["Background"]);
          if (background != Color.Empty)
          {
            using (var brush = new SolidBrush(background))
            {
              graphics.FillRectangle(brush, box);
            }
          }

          graphics.DrawRectangle(Pens.Gray, box.X, box.Y, box.Width, box.Height);
          if (child.TemplateName == "P_ImageFrame")
          {
            graphics.DrawLine(Pens.Gray, box.Left, box.Top, box.Right, box.Bottom);
            graphics.DrawLine(Pens.Gray, box.Left, box.Bottom, box.Right, box.Top);
          }

          var text = Text(child);
          if (text.Length > 0)
          {
            var foreground = ColorConvertor.HexColor(child["Foreground"]);
            using (var font = new Font(FontFamily.GenericSansSerif, 10f, GraphicsUnit.Point))
            using (var brush = new SolidBrush(foreground == Color.Empty ? Color.Black : foreground))
            {
              graphics.DrawString(text, font, brush, box);
            }
          }
        }

        DrawChildren(graphics, child, x, y);
      }
    }

    // A text frame's text: that of its P_Text child or its own "Content", without markup.
    private static string Text(Item frame)
    {
      if (frame.TemplateName != "P_TextFrame" && frame.TemplateName != "P_StickyNote")
      {
        return string.Empty;
      }

      var textItem = frame.Children.FirstOrDefault(c => c.TemplateName == "P_Text") ?? frame;
      return StringUtil.RemoveTags(textItem["Content"]).Trim();
    }

    private static float Number(Item item, string fieldName, float defaultValue)
    {
      float value;
      return item != null && float.TryParse(item[fieldName], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }
  }
}
