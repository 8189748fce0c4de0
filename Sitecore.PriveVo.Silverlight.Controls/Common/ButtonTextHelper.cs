/*
 * Splits button and toolbar captions held in a TextBlock into lines, using the literal <br/>
 * marker as an explicit break. FormatToolbarText makes at most two lines, FormatLineBreaks makes
 * one line per marker, and RemoveLineBreaks turns markers into spaces for plain text.
 */
using System.Windows.Controls;
using System.Windows.Documents;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
	public static class ButtonTextHelper
	{
		private const string NewLine = "<br/>";

		public static void FormatToolbarText(TextBlock textBlock)
		{
			var text = textBlock.Text.Replace("  "," ");
			var breakIndex = text.IndexOf(NewLine);

			//break into two lines at configured break
			if (breakIndex != -1)
			{
				// The marker becomes a single space, so breakIndex now points at that space and
				// the split below drops it; any further markers also become spaces.
				text = text.Replace(NewLine, " ");
			}
			else
			{
				//otherwise, try to break text somewhere between the middle and intersecting word
				breakIndex = text.Length / 2;
				// Picks a space exactly at the midpoint, else the last space before it, else the
				// first space after it. Example: "Save All Items" has midpoint 7 and nearest
				// spaces at 4 and 8, so it splits into "Save" and "All Items".
				if (breakIndex > 0)
				{
					var lastIndexSpace = text.LastIndexOf(" ", breakIndex);
					var firstIndexSpace = text.IndexOf(" ", breakIndex);
					if (lastIndexSpace == -1 || firstIndexSpace == -1)
					{
						breakIndex = lastIndexSpace != -1 ? lastIndexSpace : firstIndexSpace;
					}
					else
					{
						breakIndex = firstIndexSpace < lastIndexSpace + 2 ? firstIndexSpace : lastIndexSpace;
					}
				}
			}

			// A break at index 0, or text with no space, leaves the TextBlock's original Text
			// untouched.
			if (breakIndex > 0)
			{
				textBlock.Inlines.Clear();
				textBlock.Inlines.Add(new Run { Text = text.Substring(0, breakIndex).Trim() });
				textBlock.Inlines.Add(new LineBreak());
				textBlock.Inlines.Add(new Run { Text = text.Substring(breakIndex + 1).Trim() });
			}
		}

		public static void FormatLineBreaks(TextBlock textBlock)
		{
			var text = textBlock.Text.Replace("  ", " ");

			if (text.Length > 0)
			{
				var lines = text.Split(new[] {ButtonTextHelper.NewLine}, System.StringSplitOptions.RemoveEmptyEntries);

				if (lines.Length > 1)
				{
					textBlock.Inlines.Clear();

					foreach (var line in lines)
					{
						textBlock.Inlines.Add(new LineBreak());
						textBlock.Inlines.Add(new Run { Text = line.Trim() });
					}

					// Every line was prefixed by a LineBreak, so removing the first inline drops
					// the leading empty line.
					textBlock.Inlines.RemoveAt(0);
				}
			}
		}

		public static string RemoveLineBreaks(string contentText)
		{
			return contentText.Replace(NewLine, " ");
		}
	}
}
