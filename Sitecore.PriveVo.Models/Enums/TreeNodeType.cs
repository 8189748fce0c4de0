/*
 * Serializable catalog of the node kinds a tree can show, from folders and documents through
 * media, projects, pages and workflow items to web editor templates and print designs. Values are
 * implicit, counting from Folder at 0 in declaration order, so each member's position is its
 * number and inserting one renumbers everything after it.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContractAttribute]
    public enum TreeNodeType
    {
        [EnumMember]
        Folder,
        
        [EnumMember]
        Document,
        
        [EnumMember]
        SavedDocument,
        
        [EnumMember]
        Image,
        
        [EnumMember]
        LocalizationMessage,
       
        [EnumMember]
        Search,
       
       
        [EnumMember]
        MediaFile,
       
       
        [EnumMember]
        Pdf,
       
        [EnumMember]
        Workbox,
       
        [EnumMember]
        Project,
       
        [EnumMember]
        ProjectDocument,
       
        [EnumMember]
        Page,
       
        [EnumMember]
        Grid,
       
        [EnumMember]
        Snippet,

        /// <summary>
        /// Pages, ProjectDocuments and PageData share names with GridType members but not numbers:
        /// Pages is 14 here and 11 in GridType, so map between the two enums by name, not by value.
        /// </summary>
        [EnumMember]
        Pages,

        [EnumMember]
        ProjectDocuments,

        [EnumMember]
        PageData,

        [EnumMember]
        ImageFrame,

        [EnumMember]
        NoSelection,
        
        [EnumMember]
        Empty,
        
        [EnumMember]
        Book,
        
        [EnumMember]
        Item,
        
        [EnumMember]
        Version,
        
        [EnumMember]
        Workflow,
        
        [EnumMember]
        Cell,
        
        [EnumMember]
        PageObject,
        
        [EnumMember]
        ProjectSettings,
        
        [EnumMember]
        PrintModuleWebProject,
        
        [EnumMember]
        PrintModuleWebProjectLanguageEditor,
        
        [EnumMember]
        SavedProject,
        
        [EnumMember]
        BadProject,
        
        [EnumMember]
        DocumentVersion,
        
        /// <summary>
        /// DocumentVersionLocked (32) is a separate value from DocumentVersion (31), so a test for
        /// document versions must check both.
        /// </summary>
        [EnumMember]
        DocumentVersionLocked,
        
        [EnumMember]
        ProjectRoot,
        
        [EnumMember]
        Notification,
        
        [EnumMember]
        VirtualPath,
        
        [EnumMember]
        VirtualDocument,
        
        [EnumMember]
        DocumentTemplate,
        
        [EnumMember]
        BannerTemplate,
        
        [EnumMember]
        SharedCSSItem,
        
        [EnumMember]
        TtfFontFile,
        
        [EnumMember]
        VectorImage,
        
        /// <summary>
        /// Images (42) is a different value from the singular Image (3).
        /// </summary>
        [EnumMember]
        Images,
        
        [EnumMember]
        ProjectImages,
        
        [EnumMember]
        Library,
        
        [EnumMember]
        Template,
        
        [EnumMember]
        WebEditorHeader,
        
        [EnumMember]
        WebEditorFooter,
        
        [EnumMember]
        WebEditorElement,
        
        [EnumMember]
        PrintDesign
    }
}
