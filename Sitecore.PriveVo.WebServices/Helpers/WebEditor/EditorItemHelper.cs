/*
 * Copies Sitecore item fields into print web editor models and resolves what content each frame
 * shows. FillObjectProperties reads geometry, style, corner, stroke and reference fields from an
 * item. FillTextFrameContent and FillImageContent build on it: they pick a content source such as
 * a script, a text merge, a field path on a data item, a child text item or a media item.
 * FillDataAssignment decides whether a rendering may take a data item and which data source id
 * applies, and it can remove entries from the caller's assignment dictionary. The content methods
 * read AppliedDataSourceId and MediaReference, so those must be filled first or the content stays
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using Sitecore;
using Sitecore.Configuration;
using Sitecore.Data;
using Sitecore.Data.Fields;
using Sitecore.Data.Items;
using Sitecore.Globalization;
using Sitecore.Resources.Media;
using Sitecore.Shell.Framework;
using Sitecore.Sites;
using Sitecore.Web;

using Sitecore.PriveVo.Configuration;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.WebEditor.Enums;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.PublishingEngine;
using Sitecore.PriveVo.PublishingEngine.Scripting;
using Sitecore.PriveVo.PublishingEngine.Text;
using Sitecore.PriveVo.WebServices.Helpers.ImageTree;
using Sitecore.PriveVo.WebServices.Logging;
using User = Sitecore.Security.Accounts.User;

namespace Sitecore.PriveVo.WebServices.Helpers.WebEditor
{
    /// <summary>
    /// Stateless static helpers with no fields; every call works only on the objects it is passed.
    /// </summary>
    public class EditorItemHelper
    {
        /// <summary>
        /// Sets only IconPath, through the same ItemHelper.GetIconPath call that
        /// FillObjectProperties makes.
        /// </summary>
        [Obsolete("Use ItemHelper.GetIconPath(Item Item)")]
        public static void FillIconPath(PrintWebEditorItem itemToFill, Sitecore.Data.Items.Item sitecoreItem, Database sitecoreBase)
        {
            itemToFill.IconPath = ItemHelper.GetIconPath(sitecoreItem);
        }

        /// <summary>
        /// Copies the common editor properties from sitecoreItem onto itemToFill and does nothing
        /// when sitecoreItem is null. A field that is missing, and for numbers also an empty one,
        /// leaves the property at its current value. A text field that exists overwrites the
        /// property even when it is empty. Numbers are parsed with
        /// LanguageHelper.ConversionCulture, so the server locale does not change the decimal
        /// separator. A malformed number throws FormatException out of this method.
        /// </summary>
        public static void FillObjectProperties(PrintWebEditorItem itemToFill, PrintWebEditorItemState itemState, Sitecore.Data.Items.Item sitecoreItem, User userItem, Database sitecoreBase, Guid tempDataItemId)
        {
            if (sitecoreItem != null)
            {
                itemToFill.ID = sitecoreItem.ID.Guid;
                itemToFill.Name = sitecoreItem.Name;
                // DisplayName is indexed by the standard field ID and read without a null check,
                // unlike the named fields below.
                itemToFill.DisplayName = sitecoreItem.Fields[Sitecore.FieldIDs.DisplayName].Value;
                itemToFill.IconPath = ItemHelper.GetIconPath(sitecoreItem);
                itemToFill.ItemState = itemState;
                // A new editor object gets a fresh Guid in place of the source item's ID assigned
                // just above, so it does not share identity with the item it was built from.
                // MasterItemID below still uses the source item's ID.
                if (itemState == PrintWebEditorItemState.New)
                {
                    itemToFill.ID = Guid.NewGuid();
                }                

                // Runs after ID is final, so the permission fields are set on the object as it
                // will be sent.
                SecurityHelper.SecurityAssignments(itemToFill, sitecoreItem, userItem);
                // Points MasterItemID at the referenced master snippet when one is set; otherwise
                // the item is its own master. The ID constructor throws if the reference is not a
                // valid ID string.
                if (sitecoreItem.Fields["MasterSnippet Reference"] != null && !string.IsNullOrEmpty(sitecoreItem.Fields["MasterSnippet Reference"].Value))
                {
                    itemToFill.MasterItemID = new ID(sitecoreItem.Fields["MasterSnippet Reference"].Value).ToGuid();
                }
                else
                {
                    itemToFill.MasterItemID = sitecoreItem.ID.Guid;
                }

                if (sitecoreItem.Fields["X"] != null && sitecoreItem.Fields["X"].Value != string.Empty)
                {
                    // Each coordinate is optional; for example an empty Y field keeps whatever Y
                    // the object already had rather than setting it to 0.
                    itemToFill.X = Convert.ToDouble(sitecoreItem.Fields["X"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                }

                if (sitecoreItem.Fields["Y"] != null && sitecoreItem.Fields["Y"].Value != string.Empty)
                {
                    itemToFill.Y = Convert.ToDouble(sitecoreItem.Fields["Y"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                }

                if (sitecoreItem.Fields["Rotation"] != null && sitecoreItem.Fields["Rotation"].Value != string.Empty)
                {
                    itemToFill.Rotation = Convert.ToDouble(sitecoreItem.Fields["Rotation"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                }

                if (sitecoreItem.Fields["HorizontalScale"] != null && sitecoreItem.Fields["HorizontalScale"].Value != string.Empty)
                {
                    itemToFill.HorizontalScale = Convert.ToDouble(sitecoreItem.Fields["HorizontalScale"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                }

                if (sitecoreItem.Fields["VerticalScale"] != null && sitecoreItem.Fields["VerticalScale"].Value != string.Empty)
                {
                    itemToFill.VerticalScale = Convert.ToDouble(sitecoreItem.Fields["VerticalScale"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                }

                if (sitecoreItem.Fields["Width"] != null && sitecoreItem.Fields["Width"].Value != string.Empty)
                {
                    itemToFill.Width = Convert.ToDouble(sitecoreItem.Fields["Width"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                }

                if (sitecoreItem.Fields["Height"] != null && sitecoreItem.Fields["Height"].Value != string.Empty)
                {
                    itemToFill.Height = Convert.ToDouble(sitecoreItem.Fields["Height"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                }

                if (sitecoreItem.Fields["Skew"] != null && sitecoreItem.Fields["Skew"].Value != string.Empty)
                {
                    itemToFill.Skew = Convert.ToDouble(sitecoreItem.Fields["Skew"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                }

                // ObjectStyle, Background and Foreground are copied whenever the field exists, so
                // an empty value clears a previous style.
                if (sitecoreItem.Fields["ObjectStyle"] != null)
                {
                    itemToFill.ObjectStyle = sitecoreItem.Fields["ObjectStyle"].Value;
                }

                if (sitecoreItem.Fields["OriginalWidth"] != null && sitecoreItem.Fields["OriginalWidth"].Value != string.Empty)
                {
                    itemToFill.OriginalWidth = Convert.ToDouble(sitecoreItem.Fields["OriginalWidth"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                }

                if (sitecoreItem.Fields["OriginalHeight"] != null && sitecoreItem.Fields["OriginalHeight"].Value != string.Empty)
                {
                    itemToFill.OriginalHeight = Convert.ToDouble(sitecoreItem.Fields["OriginalHeight"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                }

                if (sitecoreItem.Fields["Background"] != null)
                {
                    itemToFill.Background = sitecoreItem.Fields["Background"].Value;
                }

                if (sitecoreItem.Fields["Foreground"] != null)
                {
                    itemToFill.Foreground = sitecoreItem.Fields["Foreground"].Value;
                }

                // Both ids start from the same Item Reference value. FillDataAssignment can later
                // replace either one, and it falls back to DataItemID when no other data source
                // applies. new Guid accepts the braced form that Sitecore stores.
                if (sitecoreItem.Fields["Item Reference"] != null && sitecoreItem.Fields["Item Reference"].Value != string.Empty)
                {
                    itemToFill.DataItemID = new Guid(sitecoreItem.Fields["Item Reference"].Value);
                    itemToFill.AppliedDataSourceId = itemToFill.DataItemID;
                }

                // These properties exist only on framed items; plain PrintWebEditorItem objects
                // stop after the reference fields.
                if (itemToFill is PrintWebEditorFramedItem)
                {
                    // Corners are computed only when both CornerRadius and CornerType are
                    // non-empty; otherwise the four corner properties keep their current values.
                    if (sitecoreItem.Fields["CornerRadius"] != null && sitecoreItem.Fields["CornerRadius"].Value != string.Empty && sitecoreItem.Fields["CornerType"] != null && sitecoreItem.Fields["CornerType"].Value != string.Empty)
                    {
                        // CornerType holds pipe-separated types in the order top-left, top-right,
                        // bottom-left, bottom-right; empty entries are dropped before counting.
                        var cornerTypes = sitecoreItem.Fields["CornerType"].Value.ToLowerInvariant().Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                        // With four types, each corner whose type is "none" (case-insensitive)
                        // gets 0. For example, types none|T|T|none with radius 4|6|8|10 give 0, 6,
                        // 8, 0, and with radius 5 they give 0, 5, 5, 0.
                        if (cornerTypes.Length == 4)
                        {
                            // we have the value separated in 4 different popuntes
                            // compute each value
                            var cornerValues = sitecoreItem.Fields["CornerRadius"].Value.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                            // Any radius count other than four makes the whole CornerRadius string
                            // be parsed as a single number for every typed corner.
                            if (cornerValues.Length == 4)
                            {
                                // full configuration, compute it
                                ((PrintWebEditorFramedItem)itemToFill).CornerTopLeft = cornerTypes[0].ToLowerInvariant() == "none" ? 0 : Convert.ToDouble(cornerValues[0], LanguageHelper.ConversionCulture.NumberFormat);
                                ((PrintWebEditorFramedItem)itemToFill).CornerTopRight = cornerTypes[1].ToLowerInvariant() == "none" ? 0 : Convert.ToDouble(cornerValues[1], LanguageHelper.ConversionCulture.NumberFormat);
                                ((PrintWebEditorFramedItem)itemToFill).CornerBottomLeft = cornerTypes[2].ToLowerInvariant() == "none" ? 0 : Convert.ToDouble(cornerValues[2], LanguageHelper.ConversionCulture.NumberFormat);
                                ((PrintWebEditorFramedItem)itemToFill).CornerBottomRight = cornerTypes[3].ToLowerInvariant() == "none" ? 0 : Convert.ToDouble(cornerValues[3], LanguageHelper.ConversionCulture.NumberFormat);
                            }
                            else
                            {
                                // all corners have the same value apply it where appropriate
                                ((PrintWebEditorFramedItem)itemToFill).CornerTopLeft = cornerTypes[0].ToLowerInvariant() == "none" ? 0 : Convert.ToDouble(sitecoreItem.Fields["CornerRadius"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                                ((PrintWebEditorFramedItem)itemToFill).CornerTopRight = cornerTypes[1].ToLowerInvariant() == "none" ? 0 : Convert.ToDouble(sitecoreItem.Fields["CornerRadius"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                                ((PrintWebEditorFramedItem)itemToFill).CornerBottomLeft = cornerTypes[2].ToLowerInvariant() == "none" ? 0 : Convert.ToDouble(sitecoreItem.Fields["CornerRadius"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                                ((PrintWebEditorFramedItem)itemToFill).CornerBottomRight = cornerTypes[3].ToLowerInvariant() == "none" ? 0 : Convert.ToDouble(sitecoreItem.Fields["CornerRadius"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                            }
                        }
                        else if (sitecoreItem.Fields["CornerType"].Value.ToLowerInvariant() != "none")
                        {
                            // all corners have the same type
                            var cornerValues = sitecoreItem.Fields["CornerRadius"].Value.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                            // Reached when CornerType does not have four entries and is not
                            // exactly "none", so a two-entry type string also lands here and every
                            // corner gets a radius. Four radii apply per corner; otherwise the
                            // single value is assigned to all four corners at once.
                            if (cornerValues.Length == 4)
                            {
                                // full configuration, compute it
                                ((PrintWebEditorFramedItem)itemToFill).CornerTopLeft = Convert.ToDouble(cornerValues[0], LanguageHelper.ConversionCulture.NumberFormat);
                                ((PrintWebEditorFramedItem)itemToFill).CornerTopRight = Convert.ToDouble(cornerValues[1], LanguageHelper.ConversionCulture.NumberFormat);
                                ((PrintWebEditorFramedItem)itemToFill).CornerBottomLeft = Convert.ToDouble(cornerValues[2], LanguageHelper.ConversionCulture.NumberFormat);
                                ((PrintWebEditorFramedItem)itemToFill).CornerBottomRight = Convert.ToDouble(cornerValues[3], LanguageHelper.ConversionCulture.NumberFormat);
                            }
                            else
                            {
                                ((PrintWebEditorFramedItem)itemToFill).CornerTopLeft = ((PrintWebEditorFramedItem)itemToFill).CornerTopRight = ((PrintWebEditorFramedItem)itemToFill).CornerBottomLeft = ((PrintWebEditorFramedItem)itemToFill).CornerBottomRight = Convert.ToDouble(sitecoreItem.Fields["CornerRadius"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                            }
                        }
                    }

                    // Copied whenever the field exists, so an empty LayerName overwrites a
                    // previous one.
                    if (sitecoreItem.Fields["LayerName"] != null)
                    {
                        ((PrintWebEditorFramedItem)itemToFill).LayerName = sitecoreItem.Fields["LayerName"].Value;
                    }

                    // Unlike StrokeThickness below, an empty Opacity field leaves the current
                    // value unchanged instead of applying a default.
                    if (sitecoreItem.Fields["Opacity"] != null && sitecoreItem.Fields["Opacity"].Value != string.Empty)
                    {
                        ((PrintWebEditorFramedItem)itemToFill).Opacity = Convert.ToDouble(sitecoreItem.Fields["Opacity"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                    }

                    // An empty StrokeThickness field sets a default of 1, while a missing field
                    // leaves the value untouched; for example an empty field on an item that had 3
                    // yields 1.
                    if (sitecoreItem.Fields["StrokeThickness"] != null)
                    {
                        if (sitecoreItem.Fields["StrokeThickness"].Value != string.Empty)
                        {
                            ((PrintWebEditorFramedItem)itemToFill).StrokeThickness = Convert.ToDouble(sitecoreItem.Fields["StrokeThickness"].Value, LanguageHelper.ConversionCulture.NumberFormat);
                        }
                        else
                        {
                            ((PrintWebEditorFramedItem)itemToFill).StrokeThickness = 1;
                        }
                    }

                    if (sitecoreItem.Fields["Stroke"] != null)
                    {
                        ((PrintWebEditorFramedItem)itemToFill).Stroke = sitecoreItem.Fields["Stroke"].Value;
                    }

                    if (sitecoreItem.Fields["StrokeType"] != null)
                    {
                        ((PrintWebEditorFramedItem)itemToFill).StrokeType = sitecoreItem.Fields["StrokeType"].Value;
                    }

                    // Droplist fields are read through the LookupField's InnerField.GetValue(true,
                    // true); every other field type uses Value directly.
                    if (sitecoreItem.Fields["Scaling"] != null)
                    {
                        // The type name is compared after ToLower, so "Droplist" and "droplist"
                        // take the same branch.
                        if (sitecoreItem.Fields["Scaling"].Type.ToLower() == "droplist")
                        {
                            LookupField field = (LookupField)sitecoreItem.Fields["Scaling"];
                            ((PrintWebEditorFramedItem)itemToFill).Scaling = field.InnerField.GetValue(true, true);
                        }
                        else
                        {
                            ((PrintWebEditorFramedItem)itemToFill).Scaling = sitecoreItem.Fields["Scaling"].Value;
                        }
                    }

                    if (sitecoreItem.Fields["Transparency"] != null && sitecoreItem.Fields["Transparency"].Value != string.Empty)
                    {
                        // Matched case-insensitively; any value other than normal or transparent
                        // leaves Transparency unchanged.
                        switch (sitecoreItem.Fields["Transparency"].Value.ToLower())
                        {
                            case "normal":
                                ((PrintWebEditorFramedItem)itemToFill).Transparency = PrintWebEditorTransparencyField.Normal;
                                break;

                            case "transparent":
                                ((PrintWebEditorFramedItem)itemToFill).Transparency = PrintWebEditorTransparencyField.Transparent;
                                break;
                        }
                    }

                    // int.Parse uses the current culture and accepts only whole numbers, so a
                    // value such as "1.5" throws here, unlike the double fields above.
                    if (sitecoreItem.Fields["Z-Index"] != null && sitecoreItem.Fields["Z-Index"].Value != string.Empty)
                    {
                        ((PrintWebEditorFramedItem)itemToFill).ZIndex = int.Parse(sitecoreItem.Fields["Z-Index"].Value);
                    }

                    if (sitecoreItem.Fields["Data"] != null && sitecoreItem.Fields["Data"].Value != string.Empty)
                    {
                        ((PrintWebEditorFramedItem)itemToFill).Data = sitecoreItem.Fields["Data"].Value;
                    }

                    // Closed only affects path objects; TryParse accepts "true" or "False" in any
                    // case but rejects values such as "1", which are ignored.
                    if (sitecoreItem.Fields["Closed"] != null && sitecoreItem.Fields["Closed"].Value != string.Empty)
                    {
                        bool closed;
                        if (bool.TryParse(sitecoreItem.Fields["Closed"].Value, out closed) && itemToFill is PrintWebEditorPath)
                        {
                            ((PrintWebEditorPath)itemToFill).Closed = closed;
                        }
                    }

                    // Tells the editor to take bounds from the path data when the stored box is
                    // unusable.
                    if (itemToFill is PrintWebEditorPath)
                    {
                        var pathItem = (PrintWebEditorPath)itemToFill;

                        // True when any of X, Y, Width or Height is missing or empty, or when all
                        // four are the literal string "0". For example 0,0,0,0 gives true;
                        // 0,0,10,0 gives false; "0.0" is not treated as zero.
                        pathItem.UsePathDataBounds = sitecoreItem.Fields["X"] == null || sitecoreItem.Fields["X"].Value == string.Empty || 
                            sitecoreItem.Fields["Y"] == null || sitecoreItem.Fields["Y"].Value == string.Empty ||
                            sitecoreItem.Fields["Width"] == null || sitecoreItem.Fields["Width"].Value == string.Empty ||
                            sitecoreItem.Fields["Height"] == null || sitecoreItem.Fields["Height"].Value == string.Empty ||
                            (sitecoreItem.Fields["X"] != null && sitecoreItem.Fields["X"].Value == "0" &&
                            sitecoreItem.Fields["Y"] != null && sitecoreItem.Fields["Y"].Value == "0" &&
                            sitecoreItem.Fields["Width"] != null && sitecoreItem.Fields["Width"].Value == "0" &&
                            sitecoreItem.Fields["Height"] != null && sitecoreItem.Fields["Height"].Value == "0");
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the image shown by an image object and does nothing when imageItem is null. A
        /// set MediaReference wins: a media item whose template is not "PriveVo Image" is rendered
        /// by PatternManager.RenderReferencedImage, and one that is gets its sizes and file paths
        /// copied here. If the lookup finds no item, nothing is filled. Only an empty
        /// MediaReference falls through to the frame's Item Field path.
        /// </summary>
        public static void FillImageContent(Sitecore.Data.Items.Item imageItem, PrintWebEditorImage imageToFill, User userItem, Database sitecoreBase, Language language, Guid tempDataItemId)
        {
            if (imageItem != null)
            {
                if (imageToFill.MediaReference != Guid.Empty)
                {
                    // The lookup uses the requested language, so a media item missing in that
                    // language returns null and the image stays unfilled.
                    var recognizedImage = sitecoreBase.GetItem(imageToFill.MediaReference.ToString(), language);
                    if (recognizedImage != null)
                    {
                        if (recognizedImage.TemplateName != "PriveVo Image")
                        {
                            PatternManager.RenderReferencedImage(recognizedImage, imageToFill);
                            return;
                        }
                        else
                        {
                            // Writes back the resolved item's ID as the reference used from here
                            // on.
                            imageToFill.MediaReference = recognizedImage.ID.Guid;

                            // A stored Original Height is preferred; only when it is missing or
                            // empty does ImageHelper measure the image. int.Parse throws on a
                            // value such as "600.0".
                            if (recognizedImage.Fields["Original Height"] != null && !string.IsNullOrEmpty(recognizedImage.Fields["Original Height"].Value))
                            {
                                imageToFill.OriginalHeight = int.Parse(recognizedImage.Fields["Original Height"].Value);
                            }
                            else
                            {
                                imageToFill.OriginalHeight = ImageHelper.GetImageDimension(recognizedImage, "Height");
                            }

                            if (recognizedImage.Fields["Original Width"] != null && !string.IsNullOrEmpty(recognizedImage.Fields["Original Width"].Value))
                            {
                                imageToFill.OriginalWidth = int.Parse(recognizedImage.Fields["Original Width"].Value);
                            }
                            else
                            {
                                imageToFill.OriginalWidth = ImageHelper.GetImageDimension(recognizedImage, "Width");
                            }

                            // The update time and the four low and high resolution URLs and file
                            // paths each come from a named field through ImageHelper.
                            imageToFill.MediaReferenceUpdatedDate = ImageHelper.GetLastUpdatedTime(recognizedImage);
                            imageToFill.LowResUrl = ImageHelper.GetImagePath(recognizedImage, "Low Resolution Url");
                            imageToFill.HighResUrl = ImageHelper.GetImagePath(recognizedImage, "High Resolution Url");
                            imageToFill.LowResSrc = ImageHelper.GetImagePath(recognizedImage, "Low Resolution File Path");
                            imageToFill.HighResSrc = ImageHelper.GetImagePath(recognizedImage, "High Resolution File Path");
                            return;
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(imageItem["Item Field"]))
                {
                    // Resolves the Item Field path against AppliedDataSourceId, so
                    // FillDataAssignment or FillObjectProperties must have set that id already;
                    // the PatternManager call fills imageToFill itself.
                    PatternManager.GetReferencedItem(imageToFill, imageToFill.AppliedDataSourceId.ToString(), imageItem["Item Field"], string.Empty, language);
                }
            }
        }

        /// <summary>
        /// Creates the element in xmlDocument's context but does not attach it; the caller must
        /// append it.
        /// </summary>
        public static XmlNode CreateNode(string nodeName, XmlDocument xmlDocument)
        {
            return xmlDocument.CreateElement(nodeName);
        }

        /// <summary>
        /// XmlNode.Attributes is null for nodes that are not elements, such as text nodes, and in
        /// that case the attribute is dropped without an error. XmlAttributeCollection.Append
        /// replaces an existing attribute of the same name.
        /// </summary>
        public static void CreateXmlAttribute(string attributeName, string value, XmlNode appendetNode, XmlDocument xmlDocument)
        {
            XmlAttribute nodeAttribute = xmlDocument.CreateAttribute(attributeName);
            nodeAttribute.Value = value;
            if (appendetNode.Attributes != null)
            {
                appendetNode.Attributes.Append(nodeAttribute);
            }
        }

        /// <summary>
        /// Builds a PrintWebEditorText and stores it in textFrameToFill.Text; it does nothing if
        /// either argument is null. Branch order sets priority: sticky note, greek or flowed text,
        /// script, text merge, Item Field path, and then the first child P_Text. Each content
        /// branch fills properties from a different item: the data item for script, merge and
        /// field, and the child text item for plain text. Exceptions inside those branches are
        /// logged and swallowed, so Text is still assigned with whatever was filled.
        /// </summary>
        public static void FillTextFrameContent(Sitecore.Data.Items.Item textFrameItem, PrintWebEditorTextFrame textFrameToFill, User userItem, Database sitecoreBase, Language language, Guid tempDataItemId)
        {
            if ((textFrameItem != null) && (textFrameToFill != null))
            {
                PrintWebEditorText textObject = new PrintWebEditorText();

                // Sticky notes take properties and Content from the frame item itself and also
                // record when it was created and by whom.
                if (textFrameToFill is PrintWebEditorStickyNote)
                {
                    textObject.ContentType = PrintWebEditorContentType.PrintText;
                    FillObjectProperties(textObject, textFrameToFill.ItemState, textFrameItem, userItem, sitecoreBase, tempDataItemId);

                    if (textFrameItem.Fields["Content"] != null)
                    {
                        textObject.Content = textFrameItem.Fields["Content"].Value;
                    }

                    bool created;
                    // The out flag telling whether a date was found is not used; CreatedDate takes
                    // whatever GetDate returns.
                    textFrameToFill.CreatedDate = ItemHelper.GetDate(textFrameItem, FieldIDs.Created.ToString(), out created);

                    if (textFrameItem.Fields[FieldIDs.CreatedBy].Value.Contains("\\"))
                    {
                        textFrameToFill.Creator = textFrameItem.Fields[FieldIDs.CreatedBy].Value.Remove(0, textFrameItem.Fields[FieldIDs.CreatedBy].Value.IndexOf(@"\", StringComparison.InvariantCultureIgnoreCase) + 1);
                    }
                    else
                    {
                        textFrameToFill.Creator = textFrameItem.Fields[FieldIDs.CreatedBy].Value;
                    }

                    textFrameToFill.Text = textObject;
                    return;
                }

                // Greek text is chosen when GreekType is "1" or the frame belongs to a named flow.
                // No properties or content are filled for it, only the content type.
                if ((textFrameItem.Fields["GreekType"] != null && textFrameItem.Fields["GreekType"].Value == "1") || (textFrameItem.Fields["FlowName"] != null && !string.IsNullOrEmpty(textFrameItem.Fields["FlowName"].Value)))
                {
                    textObject.ContentType = PrintWebEditorContentType.GreekType;
                }
                else
                {
                    // StaticContent is the default for every remaining branch; only the field and
                    // plain text branches change it.
                    textObject.ContentType = PrintWebEditorContentType.StaticContent;

                    // dataItem is null when the applied data source id finds no item.
                    // FillObjectProperties then leaves textObject unfilled, and the merge and
                    // field branches skip their content.
                    Item dataItem = sitecoreBase.GetItem(textFrameToFill.AppliedDataSourceId.ToString(), language);
                    
                    if ((SitecoreHelper.HasScriptReference(textFrameItem) || SitecoreHelper.HasScriptItemAssigned(textFrameItem)))
                    {
                        textObject.ContentType = PrintWebEditorContentType.StaticContent;
                        // A Script Reference target takes priority; otherwise the first child
                        // whose template is P_Script, matched case-insensitively.
                        Item scriptItem = SitecoreHelper.HasScriptReference(textFrameItem) ? ((ReferenceField)textFrameItem.Fields["Script Reference"]).TargetItem : textFrameItem.Children.FirstOrDefault(child => child.TemplateName.Equals("P_Script", StringComparison.InvariantCultureIgnoreCase));

                        // Handle Script results
                        try
                        {
                            FillObjectProperties(textObject, textFrameToFill.ItemState, dataItem, userItem, sitecoreBase, tempDataItemId);
                            // The language is passed to the script as an index into
                            // LanguageHelper's language list, not by name.
                            int languageIndex = LanguageHelper.GetLanguageIndex(language.Name);
                            if (scriptItem != null)
                            {
                                textObject.Content = ScriptHelper.RunScript(scriptItem, languageIndex, Sitecore.PriveVo.Configuration.WebConfigHandler.PriveVoEngineSettings.PublishingCachePath, scriptItem.Name, true, false, string.Empty, false, scriptItem.Database, userItem.Name);
                            }
                        }
                        catch (Exception ex)
                        {
                            // On failure Content stays unset while any properties filled before
                            // the exception remain.
                            LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
                        }
                        // Sits outside the try, so permissions are assigned even when the script
                        // fails.
                        SecurityHelper.SecurityAssignments(textObject, dataItem, userItem);
                    }
                    else if (SitecoreHelper.HasMergeItemAssigned(textFrameItem))
                    {
                        textObject.ContentType = PrintWebEditorContentType.StaticContent;

                        // Handle Text Variable Merge results
                        try
                        {
                            FillObjectProperties(textObject, textFrameToFill.ItemState, dataItem, userItem, sitecoreBase, tempDataItemId);
                            // This template match is case-sensitive, unlike the P_Script and
                            // P_Text lookups.
                            Item mergeContainerItem = textFrameItem.Children.FirstOrDefault(child => child.TemplateName.Equals("P_ContentMerge"));

                            // Both the data item and the merge container are needed; without
                            // either, properties may be filled but Content stays empty.
                            if ((dataItem != null) && (mergeContainerItem != null))
                            {
                                // Merging content
                                int languageIndex = LanguageHelper.GetLanguageIndex(language.Name);
                                // The merge item's Content is the template text whose variables
                                // are filled from the data item. A reference with no target
                                // surfaces as an exception that the catch below logs.
                                Item mergeItem = ((ReferenceField)mergeContainerItem.Fields["Merge item"]).TargetItem;
                                string contentMergeItem = mergeItem["Content"];
                                // Parse definitions set on the frame win; only when they come back
                                // null are the database defaults used.
                                var textDefinitions = RichTextParser.GetParseDefinitionCollection(textFrameItem) ?? RichTextParser.GetDefaultParseDefinitions(sitecoreBase);
                                var merger = new ContentMerger(userItem.Name, languageIndex, mergeContainerItem.Name, new PrintOptions(), textDefinitions);
                                textObject.Content = merger.MergeTextVariables(contentMergeItem, mergeContainerItem, mergeItem, dataItem.ID.ToString());
                            }
                        }
                        catch (Exception ex)
                        {
                            LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
                        }
                        SecurityHelper.SecurityAssignments(textObject, dataItem, userItem);
                    }
                    else if (!string.IsNullOrEmpty(textFrameItem["Item Field"]))
                    {
                        textObject.ContentType = PrintWebEditorContentType.HasChildItemsAssigned;

                        // Handle Field results
                        try
                        {
                            // The paragraph style is stored on the frame before the data item
                            // check, so it defaults to NormalParagraphStyle even when no data item
                            // exists.
                            textFrameToFill.ParagraphStyle = !string.IsNullOrEmpty(textFrameItem["ParagraphStyle"]) ? textFrameItem["ParagraphStyle"] : "NormalParagraphStyle";
                            if (dataItem != null)
                            {
                                FillObjectProperties(textObject, textFrameToFill.ItemState, dataItem, userItem, sitecoreBase, tempDataItemId);
                                // Resolves the Item Field path on the data item and writes the
                                // result into textObject, using the frame's paragraph style.
                                PatternManager.GetReferencedItem(textObject, dataItem.ID.ToString(), textFrameItem["Item Field"], textFrameToFill.ParagraphStyle, language);
                            }
                        }
                        catch (Exception ex)
                        {
                            LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
                        }
                        SecurityHelper.SecurityAssignments(textObject, dataItem, userItem);
                    }
                    else
                    {
                        // Plain text comes from the first child with template P_Text; without one,
                        // textObject stays StaticContent with no properties or content.
                        Item subTextItem = textFrameItem.Children.FirstOrDefault(c => c.TemplateName.Equals("P_Text", StringComparison.InvariantCultureIgnoreCase));

                        if (subTextItem != null)
                        {
                            // Handle regular Text results
                            try
                            {
                                FillObjectProperties(textObject, textFrameToFill.ItemState, subTextItem, userItem, sitecoreBase, tempDataItemId);
                                if (subTextItem.Fields["Content"] != null)
                                {
                                    textObject.Content = subTextItem.Fields["Content"].Value;

                                    // The field type is compared case-insensitively; a "print
                                    // text" field switches the content type so the editor handles
                                    // it as print text.
                                    if (subTextItem.Fields["Content"].Type.ToLower() == "print text")
                                    {
                                        textObject.ContentType = PrintWebEditorContentType.PrintText;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                LoggingManager.PrintLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
                            }
                            // Permissions here come from the child text item, not from a data
                            // item.
                            SecurityHelper.SecurityAssignments(textObject, subTextItem, userItem);
                        }
                    }
                }
                // Assigned on every branch except sticky notes, which return early, including
                // greek text with no content.
                textFrameToFill.Text = textObject;
            }
        }

        /// <summary>
        /// Decides by template whether a rendering may take a data item. Snippets always may. Text
        /// frames may unless they continue a flow or hold literal child text. Image frames and
        /// images may only when the frame has an Item Field. All other templates may not.
        /// </summary>
        internal static bool CanAssignDataItem(Sitecore.Data.Items.Item renderingItem)
        {
            switch (renderingItem.TemplateName)
            {
                case "P_Snippet":
                case "P_MasterSnippet":
                    return true;
                case "P_TextFrame":
                    // A flowed frame may take data only when it is first in its flow. For example
                    // FlowName set with FlowOrder "2" gives false, while "0" goes on to the next
                    // check. The comparison is on strings, so "00" counts as not first.
                    if (!string.IsNullOrEmpty(renderingItem["FlowName"]) && !renderingItem["FlowOrder"].Equals("0"))
                    {
                        return false;
                    }

                    // A frame with no Item Field and a P_Text child shows fixed text, so it cannot
                    // take a data item.
                    if (string.IsNullOrEmpty(renderingItem["item field"]) && renderingItem.Children.FirstOrDefault(c => c.TemplateName.Equals("P_Text", StringComparison.InvariantCultureIgnoreCase)) != null)
                    {
                        return false;
                    }
                    return true;
                case "P_ImageFrame":
                    return !string.IsNullOrEmpty(renderingItem.Fields["Item Field"].Value);
                case "P_Image":
                    // An image is judged by its parent frame's Item Field, since the image itself
                    // holds no field path.
                    return !string.IsNullOrEmpty((renderingItem.Parent).Fields["Item Field"].Value);
            }
            return false;
        }

        /// <summary>
        /// Sets AllowAssignDataItem, DataItemID, AppliedDataSourceId and, for images,
        /// MediaReference. AllowWrite is read, so permissions must be assigned before this runs.
        /// dataItemIds maps rendering ids to assigned data item ids and is changed in place, so the
        /// order in which renderings are processed affects what their children see.
        /// </summary>
        internal static void FillDataAssignment(PrintWebEditorItem itemToFill, Sitecore.Data.Items.Item renderingItem, Dictionary<Guid, Guid> dataItemIds)
        {
            bool AllowWritePermissions = false;

            itemToFill.AllowAssignDataItem = CanAssignDataItem(renderingItem);

            // An assignment is kept only if the object is writable and may take a data item.
            // Otherwise it is removed from the dictionary, so a child processed later falls back
            // to the parent's Item Reference.
            if (dataItemIds.ContainsKey(renderingItem.ID.Guid))
            {
                if (itemToFill.AllowWrite && itemToFill.AllowAssignDataItem)
                {
                    itemToFill.DataItemID = dataItemIds[renderingItem.ID.Guid];
                    AllowWritePermissions = true;
                }
                else
                {
                    dataItemIds.Remove(renderingItem.ID.Guid);
                }
            }

            // Frames take their data source from the parent snippet; images try the grandparent
            // snippet first and then their parent frame.
            switch (renderingItem.TemplateName)
            {
                case "P_TextFrame":
                case "P_ImageFrame":
                    // Propagate data item to children
                    itemToFill.AppliedDataSourceId = GetAppliedDataSourceId(renderingItem.Parent, dataItemIds);
                    break;

                case "P_Image":
                    // Propagate data item to children
                    itemToFill.AppliedDataSourceId = GetAppliedDataSourceId(renderingItem.Parent.Parent, dataItemIds);
                    // For example, an image in a frame in a snippet assigned G gets G; with no
                    // snippet source it takes the frame's assignment or Item Reference.
                    if (itemToFill.AppliedDataSourceId == Guid.Empty)
                        itemToFill.AppliedDataSourceId = GetAppliedDataSourceId(renderingItem.Parent, dataItemIds);

                    // handle general field images for the given datasource
                    ID mediaId;

                    // With an accepted assignment, MediaReference is cleared so FillImageContent
                    // takes the Item Field branch against the new data source. Otherwise the
                    // rendering's MediaLibrary Reference is used when it parses to a non-null ID.
                    if (AllowWritePermissions)
                    {
                        // Reset Media ID in order to have all referenced images properly resolved using field path set on the assigned data source item
                        (itemToFill as PrintWebEditorImage).MediaReference = Guid.Empty;
                    }
                    else
                    {
                        string imageId = ((BaseItem)renderingItem)["MediaLibrary Reference"];
                        if (!string.IsNullOrEmpty(imageId) && ID.TryParse(imageId, out mediaId) && mediaId != ID.Null)
                        {
                            (itemToFill as PrintWebEditorImage).MediaReference = mediaId.Guid;
                        }
                    }
                    break;
            }

            // Falls back to DataItemID, which holds either the accepted assignment or the Item
            // Reference read by FillObjectProperties.
            if (itemToFill.AppliedDataSourceId == Guid.Empty)
            {
                // Fallback to default DataSource
                itemToFill.AppliedDataSourceId = itemToFill.DataItemID;
            }
        }

        /// <summary>
        /// A dictionary assignment wins over the item's own reference field; with neither,
        /// Guid.Empty tells the caller to try another ancestor or fall back. new Guid throws if the
        /// stored reference is malformed.
        /// </summary>
        private static Guid GetAppliedDataSourceId(Sitecore.Data.Items.Item renderingItem, Dictionary<Guid, Guid> dataItemIds)
        {
            if (dataItemIds.ContainsKey(renderingItem.ID.Guid))
                return dataItemIds[renderingItem.ID.Guid];
            if (!string.IsNullOrEmpty(renderingItem["item reference"]))
                return new Guid(renderingItem["item reference"]);

            return Guid.Empty;
        }
    }
}
