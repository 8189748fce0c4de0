/*
 * Models a whole web-editor document as a data contract: page size and bleed, colour swatches,
 * layers, text and table styles, pages, and string-keyed maps for external properties, project
 * metadata and embedded fonts. The constructor gives every collection an empty instance, so
 * callers can add to them without null checks. Clone builds its copy by starting from that default
 * state and copying fields across. The copy shares element objects and all three dictionaries with
 * its source, so only list membership is independent.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Sitecore.PriveVo.Models.Common;
using Sitecore.PriveVo.Models.WebEditor.Enums;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    public class PrintWebEditorDocument : BasePrintItem
    {
        public PrintWebEditorDocument()
            : base()
        {
            // Parses the string form of Guid.Empty back into a Guid, so ID starts equal to
            // Guid.Empty.
            this.ID = new Guid(System.Guid.Empty.ToString());
            // Type is fixed to Document here because this class derives from BasePrintItem, not
            // PrintWebEditorItem, and declares its own Type property.
            this.Type = PrintWebEditorItemType.Document;
            this.Description = string.Empty;
            this.PageWidth = 0;
            this.PageHeight = 0;
            this.Bleed = 0;
            this.Colors = new List<PrintWebEditorSwatch>();
            this.Layers = new List<PrintWebEditorLayer>();
            this.CharacterStyles = new List<PrintWebEditorTextStyle>();
            this.ParagraphStyles = new List<PrintWebEditorTextStyle>();
            this.TableStyles = new List<PrintWebEditorTableStyle>();
            this.Preferences = string.Empty;
            this.Pages = new List<PrintWebEditorPage>();
            this.ExternalProperties = new Dictionary<string, string>();
            this.ProjectMeta = new Dictionary<string, string>();
            this.EmbeddedFonts = new Dictionary<string, PrintWebEditorEmbbededFontSource>();
            this.Language = String.Empty;
        }

        #region Properties

        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public double PageWidth { get; set; }
        [DataMember]
        public double PageHeight { get; set; }
        [DataMember]
        public double Bleed { get; set; }
        [DataMember]
        public List<PrintWebEditorSwatch> Colors { get; set; }
        [DataMember]
        public List<PrintWebEditorLayer> Layers { get; set; }
        [DataMember]
        public List<PrintWebEditorTextStyle> CharacterStyles { get; set; }
        [DataMember]
        public List<PrintWebEditorTextStyle> ParagraphStyles { get; set; }
        [DataMember]
        public List<PrintWebEditorTableStyle> TableStyles { get; set; }
        [DataMember]
        public string Preferences { get; set; }
        [DataMember]
        public List<PrintWebEditorPage> Pages { get; set; }
        [DataMember]
        public PrintWebEditorItemType Type { get; set; }

        [DataMember]
        public Dictionary<string, string> ExternalProperties { get; set; }

        [DataMember]
        public Dictionary<string, string> ProjectMeta { get; set; }

        [DataMember]
        public Dictionary<string, PrintWebEditorEmbbededFontSource> EmbeddedFonts { get; set; }
        #endregion

        #region static methods
        /// <summary>
        /// Returns a new document even when source is null; in that case the result holds only
        /// constructor defaults.
        /// </summary>
        public static PrintWebEditorDocument Clone(PrintWebEditorDocument source)
        {
            PrintWebEditorDocument c = new PrintWebEditorDocument();
            if (source != null)
            {
                c.ID = source.ID;
                c.Name = source.Name;
                c.AllowRead = source.AllowRead;
                c.AllowWrite = source.AllowWrite;
                c.AllowRename = source.AllowRename;
                c.AllowCreate = source.AllowCreate;
                c.AllowDelete = source.AllowDelete;
                c.WorkflowName = source.WorkflowName;
                c.WorkflowState = source.WorkflowState;
                c.WorkflowStateName = source.WorkflowStateName;
                c.Approved = source.Approved;
                c.Language = source.Language;
                c.Type = source.Type;
                c.Description = source.Description;
                c.PageWidth = source.PageWidth;
                c.PageHeight = source.PageHeight;
                c.Bleed = source.Bleed;
                // AddRange copies references into the fresh lists. Adding or removing entries on
                // the clone leaves the source lists unchanged, but editing a swatch, layer, style
                // or page affects both documents. A null list on the source makes AddRange throw
                // ArgumentNullException.
                c.Colors.AddRange(source.Colors);
                c.Layers.AddRange(source.Layers);
                c.CharacterStyles.AddRange(source.CharacterStyles);
                c.ParagraphStyles.AddRange(source.ParagraphStyles);
                c.TableStyles.AddRange(source.TableStyles);
                c.Preferences = source.Preferences;
                c.Pages.AddRange(source.Pages);
                // The dictionaries are assigned, not copied, so adding or removing a key on either
                // document shows up in the other.
                c.ExternalProperties = source.ExternalProperties;
                c.ProjectMeta = source.ProjectMeta;
                c.EmbeddedFonts = source.EmbeddedFonts;
            }
            return c;
        }
        #endregion
    }
}
