/*
 * Fills a print web-editor item from one field of another Sitecore item. GetReferencedItem loads
 * the referenced item from the database that the static constructor resolves once. It then picks a
 * branch by the field's type name and writes the converted value into the result item, which the
 * caller must supply as whichever text or image subtype that branch casts it to. Image fields go
 * through RenderReferencedImage, which refreshes a cached copy of the media blob and copies
 * dimensions and resolution paths onto the image model. The two private XML helpers build the
 * paragraph markup used for plain field values.
 */
namespace Sitecore.PriveVo.WebServices.Helpers
{
    using System;
    using System.IO;
    using System.Xml;
    using Sitecore.Configuration;
    using Sitecore.Data;
    using Sitecore.Data.Fields;
    using Sitecore.Data.Items;
    using Sitecore.Globalization;
    using Sitecore.PriveVo.Configuration;
    using Sitecore.PriveVo.Models.Common;
    using Sitecore.PriveVo.Models.WebEditor;
    using Sitecore.PriveVo.Models.WebEditor.Enums;
    using Sitecore.PriveVo.PublishingEngine;
    using Sitecore.PriveVo.PublishingEngine.Text;
    using Sitecore.PriveVo.WebServices.Helpers.ImageTree;
    using Sitecore.Resources.Media;
    using log4net.spi;
    using Sitecore.PriveVo.WebServices.Logging;
    using PrintItem = Sitecore.PriveVo.Models.WebEditor.PrintWebEditorItem;

	/// <summary>
	/// Defines the <see cref="PatternManager" />
	/// </summary>
	public class PatternManager
	{
		/// <summary>
		/// Defines the SitecoreBase
		/// </summary>
		private static readonly Database SitecoreBase;

		/// <summary>
		/// Initializes static members of the <see cref="PatternManager"/> class.
		/// </summary>
		static PatternManager()
		{
			// Resolved once, when the class is first used; every lookup in this class reads from
			// this database, so a changed setting takes effect only when the app domain restarts.
			SitecoreBase = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
		}

		/// <summary>
		/// The GetReferencedItem
		/// </summary>
		/// <param name="resultItem">The resultItem<see cref="PrintWebEditorItem"/></param>
		/// <param name="referencedItemId">The referencedItemId<see cref="string"/></param>
		/// <param name="fieldName">The fieldName<see cref="string"/></param>
		/// <param name="paragraphStyle">The paragraphStyle<see cref="string"/></param>
		/// <param name="language">The language<see cref="Language"/></param>
		public static void GetReferencedItem(PrintItem resultItem, string referencedItemId, string fieldName, string paragraphStyle, Language language)
		{
			// When the referenced item is not found, nothing below runs and resultItem is left
			// exactly as passed in.
			Item targetDataItem = SitecoreBase.GetItem(referencedItemId, language);
			if (targetDataItem != null)
			{
				Field valueField = null;
				// fieldType stays empty when fieldName is empty or the field does not exist, which
				// routes control to the default branch.
				string fieldType = string.Empty;
				if (!string.IsNullOrEmpty(fieldName))
				{
					valueField = targetDataItem.Fields[fieldName];
				}

				if (valueField != null)
				{
					fieldType = valueField.Type;
				}

				// The type name is lower-cased first, so "Rich Text" and "rich text" both match
				// the first case.
				switch (fieldType.ToLowerInvariant())
				{
					case "rich text":
						if (valueField != null)
						{
							// The switchers set Context.Language and Context.Database to the
							// referenced item's values while parsing, so the Context.Database
							// calls below read from the item's own database.
							using (new LanguageSwitcher(language))
							{
								// A parse failure does not propagate: the catch writes the
								// exception message into Content and leaves ContentType unchanged.
								try
								{
									using (new DatabaseSwitcher(targetDataItem.Database))
									{
										Item contextItem = null;
										// Guid.Empty marks a result item with no backing Sitecore
										// item; then no parse definitions are loaded and the
										// parser works only from the default paragraph style.
										if (resultItem.ID != System.Guid.Empty)
										{
											contextItem = Context.Database.GetItem(ID.Parse(resultItem.ID));
										}

										var context = new ParseContext(Context.Database);
										context.DefaultParagraphStyle = paragraphStyle;
										if (contextItem != null)
										{
											context.ParseDefinitions = RichTextParser.GetParseDefinitionCollection(contextItem);
										}

										// The stored field value is converted to XML using the
										// context built above and the referenced item's language.
										var content = RichTextParser.ConvertToXml(valueField.Value, context, targetDataItem.Language);
										((PrintWebEditorText)resultItem).Content = content;
										((PrintWebEditorText)resultItem).ContentType = PrintWebEditorContentType.RichText;
									}
								}
								catch (System.Exception exc)
								{
									((PrintWebEditorText)resultItem).Content = exc.Message;
								}
							}
						}

						break;

					// Print text is copied verbatim; ContentType is set to PrintText even when the
					// field is missing and Content is untouched.
					case "print text":
						if (valueField != null)
						{
							((PrintWebEditorText)resultItem).Content = valueField.Value;
						}

						((PrintWebEditorText)resultItem).ContentType = PrintWebEditorContentType.PrintText;
						break;

					case "image":
						// RenderReferencedImage receives the field's linked media item and clears
						// MediaReference when the field links no media.
						RenderReferencedImage(((ImageField)valueField).MediaItem, (PrintWebEditorImage)resultItem);
						break;
					case "qr code image":
						// The raw field value becomes the image content and the item is retyped as
						// QRCode; when the field is missing, resultItem is left unchanged.
						if (valueField != null)
						{
							PrintWebEditorImage printImageItem = resultItem as PrintWebEditorImage;
							printImageItem.Content = valueField.Value;
							resultItem.Type = PrintWebEditorItemType.QRCode;
							return;
						}

						break;

					default:
						// Any other field type. For text items, the value fetched through
						// SitecoreHelper is split on CR and LF with empty pieces dropped, and each
						// line becomes a ParagraphStyle element with a Style attribute and the
						// line in CDATA. For example, "A\r\n\r\nB" yields two elements, A and B,
						// so blank lines are lost.
						if (resultItem is PrintWebEditorText)
						{
							// Only the root's InnerXml is stored, so Content is a run of sibling
							// ParagraphStyle elements with no wrapping element.
							XmlDocument xmlDoc = new XmlDocument();
							XmlElement resultElement = xmlDoc.CreateElement("root");
							string refValue = SitecoreHelper.FetchFieldValue(targetDataItem, fieldName, targetDataItem.Database, paragraphStyle);
							var paraArray = refValue.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
							foreach (string line in paraArray)
							{
								XmlNode docNode = CreateNode("ParagraphStyle", xmlDoc);
								CreateXmlAttribute("Style", paragraphStyle, docNode, xmlDoc);
								XmlCDataSection cdataNode = xmlDoc.CreateCDataSection(line);
								docNode.AppendChild(cdataNode);
								resultElement.AppendChild(docNode);
							}

							((PrintWebEditorText)resultItem).Content = resultElement.InnerXml;
							((PrintWebEditorText)resultItem).ContentType = PrintWebEditorContentType.SingleMultiline;
						}
						else if (resultItem is PrintWebEditorImage)
						{
							((PrintWebEditorImage)resultItem).MediaReference = Guid.Empty;
						}

						break;
				}
			}
		}

		/// <summary>
		/// The RenderReferencedImage
		/// </summary>
		/// <param name="bufferImageItem">The bufferImageItem<see cref="Item"/></param>
		/// <param name="imageItem">The imageItem<see cref="PrintWebEditorImage"/></param>
		public static void RenderReferencedImage(Item bufferImageItem, PrintWebEditorImage imageItem)
		{
			// Any exception is logged and swallowed, so properties set before the failure keep
			// their new values and later ones keep what they held.
			try
			{
				// A null item means the field linked no media; MediaReference is cleared and
				// ItemReference is not touched.
				if (bufferImageItem == null)
				{
					imageItem.MediaReference = Guid.Empty;
					return;
				}

				imageItem.ItemReference = bufferImageItem.ID.Guid;
				Media media = MediaManager.GetMedia((MediaItem)bufferImageItem);
                // The cache file name is the item ID without braces plus the Extension field, so
                // an ID shown as {X} with extension png maps to X.png in PublishingCachePath.
                FileInfo fileInfo = new FileInfo(Path.Combine(WebConfigHandler.PriveVoEngineSettings.PublishingCachePath, bufferImageItem.ID.ToString().Replace("{", string.Empty).Replace("}", string.Empty) + "." + bufferImageItem["Extension"]));   
                if (fileInfo.Exists)
				{
					// The blob is written again only when the cached file was created before the
					// item's Updated date; otherwise the existing file is reused.
					if (fileInfo.CreationTime < ((DateField)bufferImageItem.Fields[FieldIDs.Updated]).DateTime)
					{
						SaveMediaToFile(media, fileInfo.FullName);
					}
				}
				else
				{
					SaveMediaToFile(media, fileInfo.FullName);
				}

				imageItem.MediaReference = bufferImageItem.ID.Guid;
				imageItem.MediaReferenceUpdatedDate = bufferImageItem.GetLastUpdatedTime();
				// A stored Original Height wins; otherwise GetImageDimension supplies it.
				// int.Parse throws on a non-numeric value, and the outer catch logs that.
				if (bufferImageItem.Fields["Original Height"] != null && !string.IsNullOrEmpty(bufferImageItem.Fields["Original Height"].Value))
				{
					imageItem.OriginalHeight = int.Parse(bufferImageItem.Fields["Original Height"].Value);
				}
				else
				{
					imageItem.OriginalHeight = bufferImageItem.GetImageDimension("Height");
				}

				if (bufferImageItem.Fields["Original Width"] != null && !string.IsNullOrEmpty(bufferImageItem.Fields["Original Width"].Value))
				{
					imageItem.OriginalWidth = int.Parse(bufferImageItem.Fields["Original Width"].Value);
				}
				else
				{
					imageItem.OriginalWidth = bufferImageItem.GetImageDimension("Width");
				}

				// ImageHelper resolves the low- and high-resolution URLs and file paths from the
				// named fields.
				imageItem.LowResUrl = ImageHelper.GetImagePath(bufferImageItem, "Low Resolution Url");
				imageItem.HighResUrl = ImageHelper.GetImagePath(bufferImageItem, "High Resolution Url");
				imageItem.LowResSrc = ImageHelper.GetImagePath(bufferImageItem, "Low Resolution File Path");
				imageItem.HighResSrc = ImageHelper.GetImagePath(bufferImageItem, "High Resolution File Path");
			}
			catch (Exception exc)
			{
                LoggingManager.PrintLogger.LogMessage(exc.Message, exc, log4net.spi.Level.ERROR); 
			}
		}

		/// <summary>
		/// The SaveMediaToFile
		/// </summary>
		/// <param name="mediaItem">The mediaItem<see cref="Media"/></param>
		/// <param name="destination">The destination<see cref="string"/></param>
		private static void SaveMediaToFile(Media mediaItem, string destination)
		{
			// Copies the media stream to destination in chunks of the buffer size. File.Create
			// truncates any existing file, and the finally block closes the output even when a
			// read or write throws.
			using (var input = new BufferedStream(mediaItem.GetStream().Stream))
			{
				FileStream output = null;
				try
				{
					output = File.Create(destination);
					int readBytes;
					var buffer = new byte[8192];
					while ((readBytes = input.Read(buffer, 0, buffer.Length)) > 0)
					{
						output.Write(buffer, 0, readBytes);
					}
				}
				finally
				{
					if (output != null)
					{
						output.Close();
					}
				}
			}
		}

		/// <summary>
		/// The CreateNode
		/// </summary>
		/// <param name="nodeName">The nodeName<see cref="string"/></param>
		/// <param name="xmlDocument">The xmlDocument<see cref="XmlDocument"/></param>
		/// <returns>The <see cref="XmlNode"/></returns>
		private static XmlNode CreateNode(string nodeName, XmlDocument xmlDocument)
		{
			return xmlDocument.CreateElement(nodeName);
		}

		/// <summary>
		/// The CreateXmlAttribute
		/// </summary>
		/// <param name="attributeName">The attributeName<see cref="string"/></param>
		/// <param name="value">The value<see cref="string"/></param>
		/// <param name="appendNode">The appendNode<see cref="XmlNode"/></param>
		/// <param name="xmlDocument">The xmlDocument<see cref="XmlDocument"/></param>
		private static void CreateXmlAttribute(string attributeName, string value, XmlNode appendNode, XmlDocument xmlDocument)
		{
			XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(attributeName);
			xmlAttribute.Value = value;
			// Attributes is null for non-element nodes, in which case the attribute is not
			// attached.
			if (appendNode.Attributes != null)
			{
				appendNode.Attributes.Append(xmlAttribute);
			}
		}
	}
}
