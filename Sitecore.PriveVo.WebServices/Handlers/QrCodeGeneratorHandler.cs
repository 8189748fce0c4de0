/*
 * Returns a PNG image of a QR code for the url query value, with size and colours read from the
 * query string by GetOptions and the bitmap drawn by QrEncodeUtils.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

using Sitecore.PriveVo.PublishingEngine.Helpers;

namespace Sitecore.PriveVo.WebServices.Handlers
{
  public class QrCodeGeneratorHandler : IHttpHandler
  {
    public bool IsReusable
    {
      get
      {
        return false;
      }
    }

    public void ProcessRequest(HttpContext context)
    {
      context.Response.ContentType = "image/png";

      var text = context.Request.QueryString.Get("url");
      var opt = this.GetOptions(context.Request);

      using (var stream = new MemoryStream())
      using (var bmp = QrEncodeUtils.Encode(text, opt))
      {
        bmp.Save(stream, ImageFormat.Png);
        stream.WriteTo(context.Response.OutputStream);
      }
    }

    /// <summary>
    /// w and h apply only when they parse as integers; otherwise the QrEncodeOptions defaults stay.
    /// f and b are hex colours for the foreground and background. When HexColor gives Color.Empty
    /// they become black and white, and when they are absent the defaults stay.
    /// </summary>
    protected QrEncodeOptions GetOptions(HttpRequest request)
    {
      var opt = new QrEncodeOptions();

      if (int.TryParse(request.QueryString.Get("w"), out var w))
      {
        opt.Width = w;
      }

      if (int.TryParse(request.QueryString.Get("h"), out var h))
      {
        opt.Height = h;
      }

      var f = request.QueryString.Get("f");
      if (!string.IsNullOrEmpty(f))
      {
        var foreground = new SolidBrush(ColorConvertor.HexColor(f));
        opt.Foreground = foreground.Color != Color.Empty ? foreground : new SolidBrush(Color.Black);
      }

      var b = request.QueryString.Get("b");
      if (!string.IsNullOrEmpty(b))
      {
        var background = new SolidBrush(ColorConvertor.HexColor(b));
        opt.Background = background.Color != Color.Empty ? background : new SolidBrush(Color.White);
      }

      return opt;
    }
  }
}
