namespace Sitecore.PriveVo.ImageProcessing.MediaService
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents skin
    /// </summary>
    [Serializable]
    [DataContract(Name = "SkinItem", Namespace = "http://schemas.datacontract.org/2004/07/Sitecore.PriveVo.Models.Skin")]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThrough]
    public class SkinItem : BasePrintItem
    {
        [OptionalField]
        private byte[] BackGroundImageField;

        [OptionalField]
        private bool EmbeddedIconsField;

        [OptionalField]
        private byte[] StreamField;

        /// <summary>
        /// Gets or sets the back ground image.
        /// </summary>
        /// <value>
        /// The back ground image.
        /// </value>
        [DataMember]
        public byte[] BackGroundImage
        {
            get
            {
                return this.BackGroundImageField;
            }
            set
            {
                if (!object.ReferenceEquals(this.BackGroundImageField, value))
                {
                    this.BackGroundImageField = value;
                    this.RaisePropertyChanged("BackGroundImage");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [embedded icons].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [embedded icons]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool EmbeddedIcons
        {
            get
            {
                return this.EmbeddedIconsField;
            }
            set
            {
                if (!this.EmbeddedIconsField.Equals(value))
                {
                    this.EmbeddedIconsField = value;
                    this.RaisePropertyChanged("EmbeddedIcons");
                }
            }
        }

        /// <summary>
        /// Gets or sets the stream.
        /// </summary>
        /// <value>
        /// The stream.
        /// </value>
        [DataMember]
        public byte[] Stream
        {
            get
            {
                return this.StreamField;
            }
            set
            {
                if (!object.ReferenceEquals(this.StreamField, value))
                {
                    this.StreamField = value;
                    this.RaisePropertyChanged("Stream");
                }
            }
        }
    }
}
