using System;
using System.Collections.Generic;

namespace Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor
{
  using System.Diagnostics.CodeAnalysis;

  /// <summary>
  /// Represents webeditor undo redo event argument.
  /// </summary>
  public class WebEditorUndoRedoOperation<T>
  {
    /// <summary>
    /// Initializes a new instance of <see cref="WebEditorUndoRedoOperation&lt;T&gt;"/> class.
    /// </summary>
    public WebEditorUndoRedoOperation()
    {
      // Starts with an empty list, so callers can add arguments without a null check.
      ValueArguments = new List<object>();
      ManagedItem = default(T);
      // Stays None until the caller sets the real operation type.
      OperationType = WebEditorUndoRedoOperationType.None;
      // A new Guid per instance lets two operations with equal contents still be told apart.
      ID = Guid.NewGuid();
    }

    /// <summary>
    /// Gets or sets the list of value arguments.
    /// </summary>
    /// <value>
    /// The list of value arguments.
    /// </value>
    public List<object> ValueArguments { get; set; }

    /// <summary>
    /// Gets or sets the managed item.
    /// </summary>
    /// <value>
    /// The managed item.
    /// </value>
    public T ManagedItem { get; set; }

    /// <summary>
    /// Gets or sets the type of the operation.
    /// </summary>
    /// <value>
    /// The type of the operation.
    /// </value>
    public WebEditorUndoRedoOperationType OperationType { get; set; }

    /// <summary>
    /// comparison id field.
    /// </summary>
    public Guid ID { get; set; }
  }
}
