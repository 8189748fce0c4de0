/*
 * Serializable list of grid kinds, each naming a data set a grid can show, such as images,
 * documents, projects, workboxes, page data or search results.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.Enums
{
    /// <summary>
    /// Values are implicit from 0 in declaration order, so inserting a member shifts every later
    /// value.
    /// </summary>
    [DataContractAttribute]
    public enum GridType
    {
        [EnumMember]
        Images,
        [EnumMember]
        SearchImages,
        [EnumMember]
        Projects,
        [EnumMember]
        Documents,
        [EnumMember]
        SearchDocuments,
        [EnumMember]
        MediaWorkbox,
        [EnumMember]
        DocumentsWorkbox,
        [EnumMember]
        ProjectManager,
        [EnumMember]
        PageData,
        [EnumMember]
        SearchProjects,
        [EnumMember]
        ProjectsWorkbox,
        [EnumMember]
        Pages,
        [EnumMember]
        ProjectDocuments,

    }
}
