/*
 * Turns an XML list of LinePoint elements into a path markup string made of M, L, C and optional Z
 * commands. GetPathData reads each element's attributes into a LinePoint and converts every
 * coordinate through GetPointValue. GetPathDataFromLines then joins consecutive points into
 * segments, and a curve takes its first control point from the previous point's RightPoint.
 * Numbers are written with the invariant culture, so the output always uses a dot as the decimal
 * separator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using System.Xml;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

namespace Sitecore.PriveVo.Editor.Common
{
  public class LinePointParser
  {
    /// <summary>
    /// LeftPoint serves as the second control point of a curve that ends at this point, and
    /// RightPoint as the first control point of the curve that leaves it.
    /// </summary>
    private class LinePoint
    {
      public string PointType;
      public Point LeftPoint;
      public Point AnchorPoint;
      public Point RightPoint;

      public LinePoint()
      {
        LeftPoint = new Point();
        AnchorPoint = new Point();
        RightPoint = new Point();
      }
    }

    public static string GetPathData(string lineData, bool isPathClosed)
    {
      List<LinePoint> points = new List<LinePoint>();
      XmlReader reader = XmlReader.Create(new StringReader(lineData));
      while (reader.Read())
      {
        // Matches elements named exactly LinePoint at any depth; all other nodes are skipped.
        if (reader.NodeType == XmlNodeType.Element && reader.Name == "LinePoint")
        {
          LinePoint lp = new LinePoint
          {
            PointType = reader.GetAttribute("PointType"),
            LeftPoint =
            {
              X = GetPointValue(reader.GetAttribute("LeftDirPointX")),
              Y = GetPointValue(reader.GetAttribute("LeftDirPointY"))
            }
          };

          // A kL point has only its LeftDirPoint attributes read, and its anchor and right point
          // are copied from them, so all three coincide.
          if (String.Equals(lp.PointType, "kL", StringComparison.OrdinalIgnoreCase))
          {
            lp.AnchorPoint.X = lp.RightPoint.X = lp.LeftPoint.X;
            lp.AnchorPoint.Y = lp.RightPoint.Y = lp.LeftPoint.Y;
          }
          else
          {
            lp.AnchorPoint.X = GetPointValue(reader.GetAttribute("AnchorPointX"));
            lp.AnchorPoint.Y = GetPointValue(reader.GetAttribute("AnchorPointY"));
            lp.RightPoint.X = GetPointValue(reader.GetAttribute("RightDirPointX"));
            lp.RightPoint.Y = GetPointValue(reader.GetAttribute("RightDirPointY"));
          }

          points.Add(lp);
        }
      }

      return GetPathDataFromLines(points, isPathClosed);
    }

    private static string GetPathDataFromLines(List<LinePoint> points, bool isPathClosed)
    {
      StringBuilder data = new StringBuilder();

      // Fewer than two points give no segment, so an empty string is returned instead of a lone
      // move command.
      if (points == null || points.Count < 2)
      {
        return String.Empty;
      }

      //ATTENTION: Comma Can Be Used only For US Cultures for Data Format
      data.AppendFormat("M{0},{1} ", points[0].AnchorPoint.X.ToString(CultureInfo.InvariantCulture),
        points[0].AnchorPoint.Y.ToString(CultureInfo.InvariantCulture));

      // Example with values after conversion: a kL point at (10,20) followed by a curve point with
      // left (30,40) and anchor (50,60) yields "M10,20 C10,20 30,40 50,60 ", where the first
      // control point is the kL point's copied right point.
      for (int i = 1; i < points.Count; i++)
      {
        if (points[i].PointType.Equals("kL", StringComparison.OrdinalIgnoreCase))
        {
          data.AppendFormat("L{0},{1} ", points[i].LeftPoint.X.ToString(CultureInfo.InvariantCulture),
            points[i].LeftPoint.Y.ToString(CultureInfo.InvariantCulture));
        }
        else
        {
          //ATTENTION: Comma Can Be Used only For US Cultures for Data Format
          data.AppendFormat("C{0},{1} {2},{3} {4},{5} ", points[i - 1].RightPoint.X.ToString(CultureInfo.InvariantCulture),
            points[i - 1].RightPoint.Y.ToString(CultureInfo.InvariantCulture),
            points[i].LeftPoint.X.ToString(CultureInfo.InvariantCulture),
            points[i].LeftPoint.Y.ToString(CultureInfo.InvariantCulture),
            points[i].AnchorPoint.X.ToString(CultureInfo.InvariantCulture),
            points[i].AnchorPoint.Y.ToString(CultureInfo.InvariantCulture));
        }
      }

      if (isPathClosed)
      {
        data.Append("Z");
      }

      return data.ToString();
    }

    private static double GetPointValue(string attrValue)
    {
      double result = 0;

      // A null or empty attribute counts as 0. A comma is replaced by a dot before the invariant
      // parse, so "2,5" reads as 2.5 before it is passed to the conversion.
      if (!string.IsNullOrEmpty(attrValue))
      {
        result = WebEditorGlobalMethods.ConvertMillimetersToPixels(Double.Parse(attrValue.Replace(",", "."), CultureInfo.InvariantCulture));
      }

      return result;
    }
  }
}
