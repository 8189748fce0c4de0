/*
 * A serializable grid column: the data key it binds, its header text, visibility, column type and
 * integer width.
 */
using System.Runtime.Serialization;
using Sitecore.PriveVo.Models.Enums;

namespace Sitecore.PriveVo.Models.UI
{
    [DataContract]
    public class PrintGridColumn
    {
        [DataMember]
        public string DataKey { get; set; }

        [DataMember]
        public string HeaderText { get; set; }

        [DataMember]
        public bool IsVisible { get; set; }

        [DataMember]
        public GridColumnType ColumnType { get; set; }

        [DataMember]
        public int Width { get; set; }
    }
}
