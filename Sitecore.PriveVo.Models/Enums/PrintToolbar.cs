/*
 * Serializable identifiers of the toolbars and menus a client can request, covering main, view and
 * context menus, page and web editor tool boxes, zoom, undo and redo, and the content, rich text
 * and meta controls.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    [DataContractAttribute]
    public enum PrintToolbar
    {
        [EnumMember]
        MainMenu,
        
        [EnumMember]
        ViewMenu,
        
        [EnumMember]
        ContextMenu,
        
        [EnumMember]
        FolderContextMenu,
        
        [EnumMember]
        DocumentsContextMenu,
        
        [EnumMember]
        PagesContextMenu,
        
        [EnumMember]
        PageContextMenu,
        
        [EnumMember]
        PageEditorToolBox,
        
        [EnumMember]
        PageEditor,
        
        [EnumMember]
        Zoom,
        
        [EnumMember]
        UndoRedo,
        
        [EnumMember]
        MetaControl,
        
        [EnumMember]
        ContentEditor,
        
        [EnumMember]
        RichTextEditor,
        
        [EnumMember]
        PageEditorAdditionalToolBox,
        
        [EnumMember]
        WebEditorLibraryToolBox,
        
        [EnumMember]
        WebEditorStructureToolBox,
        
        [EnumMember]
        WebEditorPagesToolBox,

        /// <summary>
        /// The media entries start here at implicit value 18 and run to MediaRichTextEditor at 26;
        /// inserting a member anywhere above shifts all their numeric values.
        /// </summary>
        [EnumMember]
        MediaMainMenu,
       
        [EnumMember]
        FileContextMenu,
       
        [EnumMember]
        MediaFolderContextMenu,
       
        [EnumMember]
        MediaViewMenu,
       
        [EnumMember]
        MediaContextMenu,

        [EnumMember]
        MediaMetaControl,

        [EnumMember]
        ImageEditor,

        [EnumMember]
        MediaUndoRedo,

        [EnumMember]
        MediaRichTextEditor
        
    }
}
