/*
 * Describes one document layer by name and stacking order. A new layer starts unlocked, visible
 * and printable at ZIndex 0, so callers only change the flags they need. Documents keep these in
 * their Layers list.
 */
using System.Runtime.Serialization;

namespace Sitecore.PriveVo.Models.WebEditor
{
    [DataContract]
    public class PrintWebEditorLayer
    {
        public PrintWebEditorLayer()
        {
            this.Name = string.Empty;
            this.ZIndex = 0;
            this.IsLocked = false;
            this.IsVisible = true;
            this.IsPrintable = true;
        }
        #region Properties

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int ZIndex { get; set; }
        [DataMember]
        public bool IsLocked { get; set; }
        [DataMember]
        public bool IsVisible { get; set; }
        [DataMember]
        public bool IsPrintable { get; set; }

        #endregion
    }
}
