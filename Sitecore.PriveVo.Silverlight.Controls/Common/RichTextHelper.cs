/*
 * Converts text-frame rich text, made of ParagraphStyle, CharacterStyle and Table markup, into two
 * other forms and back. ConvertToHtml streams it into HTML paragraphs, tables and spans whose
 * classes carry the style name with a 0_ or 1_ prefix. GenerateRtbXmlContent rewrites it as Liquid
 * RichTextBlock XML, with Text and Newline elements keyed by StyleID, and flags styles the
 * document lacks with a suffix. RecognizeText turns Liquid XML back into ParagraphStyle and
 * CharacterStyle markup. Throughout, 0_ marks paragraph styles and 1_ marks character styles, and
 * the suffix added on the way in is stripped on the way out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Liquid;
using RichTextBlock = Liquid.RichTextBlock;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
	using Models.WebEditor;

	public class RichTextHelper
	{
		private const string ErrorMessage = "TextFrame's content was not in valid format.";
		/// <summary>
		/// Appended to a style name the document does not define, both in the StyleID and in the
		/// reported missing-style name; RecognizeText cuts it off again.
		/// </summary>
		private const string MissingSuffix = " [Missing]";
		/// <summary>
		/// GenerateRtbXmlContent always accepts this paragraph StyleID. With its 0_ removed,
		/// RecognizeText also uses it as the paragraph style for a character run that has no
		/// paragraph style of its own.
		/// </summary>
		public static string NormalParagraphStyle = "0_NormalParagraphStyle";


		/// <summary>
		/// The ampersand is replaced first so the entities produced by the later replacements are
		/// not escaped a second time.
		/// </summary>
		private static string HtmlEncode(string text)
		{
			return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
		}

		/// <summary>
		/// Any exception, such as malformed markup, is swallowed and the HTML built so far is
		/// returned, which may leave tags open.
		/// </summary>
		public static string ConvertToHtml(string sitecoreContent)
		{
			StringBuilder sb = new StringBuilder();
			try
			{
				//convert sitecore rich text to html document
				var xmlRichText = sitecoreContent;
				// Wrapping in a single root lets content with several top-level elements, or with
				// bare text, parse as one XML document.
				xmlRichText = xmlRichText.Insert(0, "<root>");
				xmlRichText = xmlRichText.Insert(xmlRichText.Length, "</root>");

				using (var reader = XmlReader.Create(new System.IO.StringReader(xmlRichText)))
				{
					string currentParagraphStyle = string.Empty;
					string currentCharacterStyle = string.Empty;
					// Name of the last element opened since the previous end tag or text node. It
					// decides which class a text node gets and whether a self-closing element has
					// to be closed by hand.
					string previousElementName = string.Empty;
					int paragraphElement = 0;
					int rowElement = 0;
					int cellElement = 0;

					while (reader.Read())
					{
						switch (reader.NodeType)
						{
							case XmlNodeType.Text:
							case XmlNodeType.CDATA:
								// Each newline-separated piece becomes its own span; no line break
								// is emitted between them.
								var lines = reader.Value.Split('\n');

								// Text right after a ParagraphStyle, after an end tag or at the
								// start gets the current paragraph class. Text right after a
								// CharacterStyle gets the character class. Text following any
								// other element, such as Cell, is not written.
								if (previousElementName.ToLower().Equals(@"paragraphstyle"))
								{
									foreach (var line in lines)
									{
										sb.Append("<span class=\"" + "0_" + currentParagraphStyle + "\">");
										sb.Append(HtmlEncode(line));
										sb.Append("</span>");
									}
								}
								else if (previousElementName.ToLower().Equals(@"characterstyle"))
								{
									foreach (var line in lines)
									{
										sb.Append("<span class=\"" + "1_" + currentCharacterStyle + "\">");
										sb.Append(HtmlEncode(line));
										sb.Append("</span>");
									}
								}
								else if (String.IsNullOrEmpty(previousElementName))
								{
									foreach (var line in reader.Value.Split('\n'))
									{
										sb.Append("<span class=\"" + "0_" + currentParagraphStyle + "\">");
										sb.Append(HtmlEncode(line));
										sb.Append("</span>");
									}
								}
								// A text node's Name is empty, so text that follows this one falls
								// into the paragraph case.
								previousElementName = reader.Name;
								break;

							case XmlNodeType.Element:
								if (reader.Name.ToLower().Equals(@"paragraphstyle"))
								{
									currentParagraphStyle = reader.GetAttribute("Style");

									// A ParagraphStyle without a Style attribute opens no <p>.
									if (!string.IsNullOrEmpty(currentParagraphStyle))
									{
										// A self-closing element produces no EndElement, so an
										// empty ParagraphStyle followed directly by another is
										// closed here. Row and Cell below do the same.
										if (previousElementName.ToLower().Equals(@"paragraphstyle"))
										{
											sb.Append("</p>");
											paragraphElement--;
										}
										sb.Append("<p>");
										paragraphElement++;
									}
								}
								else if (reader.Name.ToLower().Equals(@"characterstyle"))
								{
									currentCharacterStyle = reader.GetAttribute("Style");
								}
								else if (reader.Name.ToLower().Equals(@"table"))
								{
									sb.Append("<table>");
								}
								else if (reader.Name.ToLower().Equals(@"row"))
								{
									if (previousElementName.ToLower().Equals(@"row"))
									{
										sb.Append("</tr>");
										paragraphElement--;
									}
									sb.Append("<tr>");
									rowElement++;
								}
								else if (reader.Name.ToLower().Equals(@"cell"))
								{
									if (previousElementName.ToLower().Equals(@"cell"))
									{
										sb.Append("</td>");
										paragraphElement--;
									}
									sb.Append("<td>");
									cellElement++;
								}

								previousElementName = reader.Name;
								break;

							case XmlNodeType.EndElement:
								// An end tag right after a self-closing ParagraphStyle, Cell or
								// Row also closes that element's HTML tag, since it never got an
								// end tag of its own.
								if (reader.Name.ToLower().Equals(@"paragraphstyle") || previousElementName.ToLower().Equals(@"paragraphstyle"))
								{
									sb.Append("</p>");
									paragraphElement--;
								}
								if (reader.Name.ToLower().Equals(@"cell") || previousElementName.ToLower().Equals(@"cell"))
								{
									sb.Append("</td>");
									cellElement--;
								}
								if (reader.Name.ToLower().Equals(@"row") || previousElementName.ToLower().Equals(@"row"))
								{
									sb.Append("</tr>");
									rowElement--;
								}
								if (reader.Name.ToLower().Equals(@"table"))
								{
									sb.Append("</table>");
								}
								// Cleared so that text following an end tag is treated as
								// paragraph text.
								previousElementName = string.Empty;
								break;
						}
					}
				}
			}
			catch
			{
			}

			return sb.ToString();
		}

		/// <summary>
		/// Generates a string for converting to an liquid rich text compatible format
		/// </summary>
		/// <param name="sitecoreContent">The sitecore content.</param>
		/// <param name="documentParagraphStyles">The document paragraph styles.</param>
		/// <param name="documentCharacterStyles">The document character styles.</param>
		public static string GenerateRtbXmlContent(string sitecoreContent, List<string> documentParagraphStyles, List<string> documentCharacterStyles, out List<PrintWebEditorTextStyle> missingStyles)
		{
			// Reset up front so the out list is empty when parsing fails. Styles are collected in
			// a separate list and copied only after the whole conversion succeeds.
			missingStyles = new List<PrintWebEditorTextStyle>();

			try
			{
				var missingStylesLookup = new List<PrintWebEditorTextStyle>();
				// The root declares the liquid namespace so liquid-prefixed elements in the
				// content parse; malformed content throws and yields the error document instead.
				var xdoc = XElement.Parse("<LiquidRichText xmlns:liquid=\"clr-namespace:Liquid;assembly=Liquid.RichText\">" + sitecoreContent + "</LiquidRichText>");

				//format tables
				xdoc.Descendants("Table").Remove();

				//format paragraph style and assign StyleID
				var count = 0;
				// Each pass takes the first remaining ParagraphStyle in document order and
				// replaces it, so the loop ends once none are left. A nested ParagraphStyle moves
				// into the new Text element and is handled in a later pass.
				while (true)
				{
					var paragraphStyle = xdoc.Descendants("ParagraphStyle").FirstOrDefault();
					if (paragraphStyle == null) { break; }

					// A missing or empty Style becomes Default. Example: Style="Heading" not in
					// documentParagraphStyles gives StyleID 0_Heading [Missing] and adds a
					// Paragraph entry "Heading [Missing]" to the missing list, once per
					// occurrence.
					var styleName = paragraphStyle.Attribute("Style") != null && !string.IsNullOrEmpty(paragraphStyle.Attribute("Style").Value) ? paragraphStyle.Attribute("Style").Value : "Default";
					var styleId = "0_" + styleName;
					var found = styleId == RichTextHelper.NormalParagraphStyle || (documentParagraphStyles != null && documentParagraphStyles.Contains(styleId));
					if (!found)
					{
						styleName = string.Format("{0}{1}", styleName, MissingSuffix);
						styleId = "0_" + styleName;
						missingStylesLookup.Add(new PrintWebEditorTextStyle() { Name = styleName, Type = Models.WebEditor.Enums.PrintWebEditorTextStyleType.Paragraph});
					}

					// Every paragraph after the first is preceded by a Newline carrying the same
					// StyleID, so paragraph breaks survive in the Liquid format.
					if (count > 0)
					{
						var newLine = new XElement("Newline");
						newLine.SetAttributeValue("StyleID", styleId);
						paragraphStyle.AddBeforeSelf(newLine);
					}
					count++;

					// The Text element takes over the paragraph's children, including any
					// CharacterStyle, which the next loop then converts in place inside it.
					var textElement = new XElement("Text", paragraphStyle.Nodes());
					textElement.SetAttributeValue("StyleID", styleId);
					paragraphStyle.ReplaceWith(textElement);
				}

				//format character style and assign StyleID
				while (true)
				{
					// Same replacement as for paragraphs, but with a 1_ prefix and no Newline. Any
					// character style not listed in documentCharacterStyles is marked missing,
					// with no default exemption.
					var characterStyle = xdoc.Descendants("CharacterStyle").FirstOrDefault();
					if (characterStyle == null) { break; }

					var styleName = characterStyle.Attribute("Style") != null && !string.IsNullOrEmpty(characterStyle.Attribute("Style").Value) ? characterStyle.Attribute("Style").Value : "Default";
					var styleId = "1_" + styleName;
					var found = documentCharacterStyles != null && documentCharacterStyles.Contains(styleId);
					if (!found)
					{
						styleName = string.Format("{0}{1}", styleName, MissingSuffix);
						styleId = "1_" + styleName;
						missingStylesLookup.Add(new PrintWebEditorTextStyle() { Name = styleName, Type = Models.WebEditor.Enums.PrintWebEditorTextStyleType.Character });
					}

					var textElement = new XElement("Text", characterStyle.Nodes());
					textElement.SetAttributeValue("StyleID", styleId);
					characterStyle.ReplaceWith(textElement);
				}

				missingStyles.AddRange(missingStylesLookup);

				// DisableFormatting stops the serializer from adding indentation that would become
				// extra whitespace text.
				return xdoc.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
			}
			catch
			{
				return GenerateErrorTextContent();
			}
		}

		/// <summary>
		/// Recognize a string that restored from an liquid rich text control.
		/// </summary>
		public static string RecognizeText(string liquidRichText)
		{
			// Unlike the other converters, this method catches no exceptions. Malformed XML, or a
			// Text, Newline or liquid:Bullet element without a StyleID, throws to the caller.
			StringBuilder richTextContentBuilder = new StringBuilder();

			using (var reader = XmlReader.Create(new System.IO.StringReader(liquidRichText)))
			{
				// A non-empty guid means a ParagraphStyle was opened with this Guid as a
				// placeholder name, because a character run came before any paragraph style. The
				// placeholder is replaced in the output once the real paragraph style is known.
				var guid = Guid.Empty;
				var previousElement = string.Empty;
				var paragraphStyleAppended = false;
				// Set once any bullet is written; from then on, the end of a paragraph Text
				// element also closes the ParagraphStyle.
				var xamlAppended = false;
				var styleId = string.Empty;
				// Set after ReadOuterXml has already moved the reader onto the next node, so the
				// next loop pass handles that node without calling Read again.
				var reprocessNode = false;

				while (reprocessNode || reader.Read())
				{
					var nodeType = reader.NodeType;
					// That node is written as text unless it is an end tag.
					if (reprocessNode && nodeType != XmlNodeType.EndElement)
					{
						//the node following a format element is written as text
						nodeType = XmlNodeType.Text;
					}
					reprocessNode = false;

					switch (nodeType)
					{
						case XmlNodeType.CDATA:
						case XmlNodeType.Text:
							// Text content is wrapped in CDATA so markup characters in it need no
							// escaping.
							richTextContentBuilder.AppendFormat("<![CDATA[{0}]]>", reader.Value);
							break;
						case XmlNodeType.Element:
							// Loops so that consecutive format elements are all copied verbatim
							// with ReadOuterXml, each call leaving the reader on the following
							// node. Any other element leaves the loop and gets the handling below.
							while (true)
							{
								// An Xaml element closes any open paragraph before writing <Xaml>.
								if (reader.Name.ToLower() == "xaml")
								{
									if (paragraphStyleAppended)
									{
										richTextContentBuilder.Append("</ParagraphStyle>");
										paragraphStyleAppended = false;
									}
									richTextContentBuilder.Append("<Xaml>");
									paragraphStyleAppended = false;
								}

								if (reader.Name.ToLower() == "liquid:bullet")
								{
									styleId = reader.GetAttribute("StyleID");
									if (styleId.Contains(MissingSuffix))
									{
										// Cuts the suffix and everything after it. Example:
										// 0_Heading [Missing] becomes 0_Heading.
										styleId = styleId.Remove(styleId.IndexOf(MissingSuffix), styleId.Length - styleId.IndexOf(MissingSuffix));
									}

									// The first two characters, the 0_ or 1_ prefix, are dropped
									// from the StyleID.
									richTextContentBuilder.AppendFormat(
										"<liquid:Bullet StyleID=\"{0}\" Type=\"{1}\" Number=\"{2}\" Indent=\"{3}\" />",
										styleId.Remove(0, 2),
										reader.GetAttribute("Type"),
										reader.GetAttribute("Number"),
										reader.GetAttribute("Indent")
										);
									xamlAppended = true;
								}

								if (reader.Name.ToLower() != RichTextBlock.FormatElement)
								{
									break;
								}

								richTextContentBuilder.Append(reader.ReadOuterXml());
								if (reader.NodeType != XmlNodeType.Element)
								{
									reprocessNode = true;
									break;
								}
							}

							if (reprocessNode)
							{
								break;
							}

							if (reader.Name.ToLower() == RichTextBlock.TextElement)
							{
								styleId = reader.GetAttribute("StyleID");
								if (styleId.Contains(MissingSuffix))
								{
									styleId = styleId.Remove(styleId.IndexOf(MissingSuffix), styleId.Length - styleId.IndexOf(MissingSuffix));
								}

								// A character run opens a ParagraphStyle with a fresh Guid as its
								// name when none is open, then opens a CharacterStyle named
								// without the 1_ prefix.
								if (styleId.StartsWith("1_")) //Character style
								{
									if (!paragraphStyleAppended)
									{
										guid = Guid.NewGuid();
										richTextContentBuilder.AppendFormat(
											"<ParagraphStyle Style=\"{0}\">",
											guid.ToString());
										paragraphStyleAppended = true;
									}
									richTextContentBuilder.AppendFormat("<CharacterStyle Style=\"{0}\">", styleId.Remove(0, 2));
								}
								else
								{
									// A paragraph run opens a ParagraphStyle if none is open. If
									// one was opened with a placeholder Guid, the Guid text is
									// replaced everywhere in the output by this paragraph's style
									// name.
									if (!paragraphStyleAppended)
									{
										paragraphStyleAppended = true;
										richTextContentBuilder.AppendFormat("<ParagraphStyle Style=\"{0}\" >", styleId.StartsWith("0") ? styleId.Remove(0, 2) : styleId);
									}
									else if (guid != Guid.Empty) //replace temporary paragraph style Guid by paragraph style name followed by character style
									{
										richTextContentBuilder.Replace(guid.ToString(), styleId.StartsWith("0") ? styleId.Remove(0, 2) : styleId);
										guid = Guid.Empty;
									}
								}
							}
							// A Newline closes the open paragraph and gives any placeholder the
							// normal paragraph style name. It then writes an empty self-closing
							// ParagraphStyle when the output is still empty or the Newline follows
							// another Newline, so blank paragraphs are kept.
							if (reader.Name.ToLower() == "newline")
							{
								if (paragraphStyleAppended)
								{
									richTextContentBuilder.Append("</ParagraphStyle>");
									paragraphStyleAppended = false;

									if (guid != Guid.Empty) //replace temporary paragraph style Guid by paragraph style name followed by character style
									{
										richTextContentBuilder.Replace(guid.ToString(), NormalParagraphStyle.Remove(0, 2));
										guid = Guid.Empty;
									}
								}

								styleId = reader.GetAttribute("StyleID");
								if (styleId.Contains(MissingSuffix))
								{
									styleId = styleId.Remove(styleId.IndexOf(MissingSuffix), styleId.Length - styleId.IndexOf(MissingSuffix));
								}
								if (richTextContentBuilder.Length == 0 || previousElement.ToLower() == "newline")
								{
									richTextContentBuilder.AppendFormat("<ParagraphStyle Style=\"{0}\"/>",
																   (styleId.StartsWith("0") || styleId.StartsWith("1")) ? styleId.Remove(0, 2) : styleId);
								}
								previousElement = reader.Name;
							}
							else
							{
								previousElement = string.Empty;
							}
							break;
						case XmlNodeType.EndElement:
							previousElement = string.Empty;

							if (reader.Name.ToLower() == "xaml")
							{
								richTextContentBuilder.Append("</Xaml>");
							}
							else if (reader.Name.ToLower() == "text")
							{
								// styleId holds the last StyleID read, so the end of a character
								// run closes the CharacterStyle. The end of a paragraph run closes
								// the ParagraphStyle only after a bullet has been seen; otherwise
								// the paragraph stays open until a Newline or the document end.
								if (styleId.StartsWith("1"))
								{
									richTextContentBuilder.Append("</CharacterStyle>");
								}
								else if (xamlAppended)
								{
									richTextContentBuilder.Append("</ParagraphStyle>");
									paragraphStyleAppended = false;
								}
							}
							else if (reader.Name == "LiquidRichText")
							{
								// At the document end, any open paragraph is closed and a pending
								// placeholder gets the normal paragraph style name.
								if (paragraphStyleAppended)
								{
									richTextContentBuilder.Append("</ParagraphStyle>");

									if (guid != Guid.Empty) //replace temporary paragraph style Guid by paragraph style name followed by character style
									{
										richTextContentBuilder.Replace(guid.ToString(), NormalParagraphStyle.Remove(0, 2));
										guid = Guid.Empty;
									}
								}
							}
							break;
					}
				}
			}

			return richTextContentBuilder.ToString();
		}

		/// <summary>
		/// Fixed Liquid document with one Normal style that shows ErrorMessage;
		/// GenerateRtbXmlContent returns it when conversion fails.
		/// </summary>
		public static string GenerateErrorTextContent()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append("<LiquidRichText xmlns:liquid=\"clr-namespace:Liquid;assembly=Liquid.RichText\">");
			builder.Append("<Style ID=\"Normal\" Capitalized=\"True\" FontFamily=\"Arial\" FontSize=\"14\" VerticalAlignment=\"Center\" Alignment=\"Center\"/>");
			builder.AppendFormat("<Text StyleID=\"Normal\"><![CDATA[{0}]]></Text>", ErrorMessage);
			builder.Append("</LiquidRichText>");

			return builder.ToString();
		}
	}
}
