using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
  using System;

  /// <summary>
  /// represents the xmlutility functionality
  /// </summary>
  public class XmlUtility
  {
    #region Fields

    /// <summary>
    /// xm document
    /// </summary>
    private readonly XDocument filesDoc;

    /// <summary>
    /// xm writer.
    /// </summary>
    private readonly XmlWriter xmlWriter;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="XmlUtility"/> class.
    /// </summary>
    public XmlUtility()
    {
      this.filesDoc = new XDocument();
      // The writer fills filesDoc only when it is flushed or closed. Call CreateEndDocument before
      // ToString or Save, or the document may be incomplete.
      this.xmlWriter = this.filesDoc.CreateWriter();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Creates the end document.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// The invalid operation exception
    /// </exception>
    public void CreateEndDocument()
    {
      this.xmlWriter.WriteEndDocument();
      // Closing makes the instance single-use; any later Create call throws
      // InvalidOperationException.
      this.xmlWriter.Close();
    }


    /// <summary>
    /// Creates the end element.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// The invalid operation exception
    /// </exception>
    public void CreateEndElement()
    {
      this.xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// creates the start document.
    /// </summary>
    public void CreateStartDocument()
    {
      this.xmlWriter.WriteStartDocument();
    }

    /// <summary>
    /// Creates the start element.
    /// </summary>
    /// <param name="elementName">
    /// Name of the element.
    /// </param>
    /// <exception cref="InvalidOperationException">
    /// The invalid operation exception
    /// </exception>
    public void CreateStartElement(string elementName)
    {
      this.CreateStartElement(elementName, string.Empty);
    }

    /// <summary>
    /// Creates a new Start element.
    /// </summary>
    /// <param name="elementName">Name of the element.</param>
    /// <param name="value">value of the element.</param>
    public void CreateStartElement(string elementName, string value)
    {
      this.xmlWriter.WriteStartElement(elementName);

      // A null or empty value writes no text node. Writing text closes the start tag, so add
      // attributes before passing a value.
      if (!string.IsNullOrEmpty(value))
      {
        this.xmlWriter.WriteValue(value);
      }
    }

    /// <summary>
    /// Creates an attribute.
    /// </summary>
    /// <param name="attributeName">Name of the attribute.</param>
    /// <param name="attrValue">Value of the attribute.</param>
    public void CreateAttribute(string attributeName, string attrValue)
    {
      this.xmlWriter.WriteAttributeString(attributeName, attrValue);
    }

    /// <summary>
    /// Retrieves the xml string.
    /// </summary>
    /// <returns>
    /// the xml string.
    /// </returns>
    /// <exception cref="InvalidOperationException">
    /// The invalid operation exception
    /// </exception>
    public override string ToString()
    {
      // A StringWriter reports UTF-16, so the declaration in the returned string says utf-16.
      StringWriter strWriter = new StringWriter();
      this.filesDoc.Save(strWriter);
      return strWriter.ToString();
    }

    /// <summary>
    /// save methods.
    /// </summary>
    /// <returns>
    /// memory stream.
    /// </returns>
    public MemoryStream Save()
    {
      // The returned stream is positioned at its end; callers must rewind it before reading, and
      // they own its disposal.
      MemoryStream ms = new MemoryStream();
      this.filesDoc.Save(ms);
      return ms;
    }
    #endregion
  }
}
