/*
 * Reverts or reapplies a batch of recorded editor operations by writing the values stored in each
 * operation's ValueArguments back onto its ManagedItem. For each operation, the item's core is
 * first switched to the text tool for text changes and to the select tool otherwise. The operation
 * type then decides how the arguments are read. The redoOperation flag matters only for text
 * changes and data item changes, and every other type applies its stored values the same way in
 * both directions.
 */
using System.Collections.Generic;
using System.Linq;
using Sitecore.PriveVo.Editor.DrawingItems;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.Models.WebEditor;
using Sitecore.PriveVo.Models.WebEditor.Enums;
using Sitecore.PriveVo.Silverlight.Controls.Common.WebEditor;

namespace Sitecore.PriveVo.Editor.Common
{
  public class WebEditorUndoRedoOperationManager
  {
    public static void UndoOperation(List<WebEditorUndoRedoOperation<WebEditorItem>> operationsToUndo, bool redoOperation)
    {
      foreach (WebEditorUndoRedoOperation<WebEditorItem> operationToUndo in operationsToUndo)
      {
        operationToUndo.ManagedItem.Core.SwitchTool(operationToUndo.OperationType == WebEditorUndoRedoOperationType.ChangeText ? WebEditorSelectedTool.TextTool : WebEditorSelectedTool.SelectTool);

        switch (operationToUndo.OperationType)
        {
          case WebEditorUndoRedoOperationType.ChangeText:
            operationToUndo.ManagedItem.SelectItem();
            if (redoOperation)
            {
              operationToUndo.ManagedItem.Redo();
            }
            else
            {
              operationToUndo.ManagedItem.Undo();
            }
            break;
          case WebEditorUndoRedoOperationType.Move:
            MoveItem(operationToUndo);
            if (operationsToUndo.Count(o => o.OperationType == WebEditorUndoRedoOperationType.Move) <= 1) //we need this handle case with multiply selection
            {
              operationToUndo.ManagedItem.SelectItem();
            }
            break;
          case WebEditorUndoRedoOperationType.Rotate:
            RotateItem(operationToUndo);
            break;
          case WebEditorUndoRedoOperationType.Resize:
            // Resize stores width and height at indexes 2 and 3, while indexes 0 and 1 hold the
            // position that MoveItem restores afterwards.
            operationToUndo.ManagedItem.Width = (double)operationToUndo.ValueArguments[2];
            operationToUndo.ManagedItem.Height = (double)operationToUndo.ValueArguments[3];
            MoveItem(operationToUndo);
            operationToUndo.ManagedItem.SelectItem();
            break;
          case WebEditorUndoRedoOperationType.ChangeBackground:
            // A null swatch leaves the background unchanged.
            if (operationToUndo.ValueArguments[0] != null)
            {
              operationToUndo.ManagedItem.ChangeBackGroundColor((WebEditorSwatch) operationToUndo.ValueArguments[0]);
            }
            break;
          case WebEditorUndoRedoOperationType.ChangeImage:
            // ChangeImage stores width, height and the image node at indexes 0 to 2, and the
            // managed item must be a WebEditorImage.
            operationToUndo.ManagedItem.Width = (double)operationToUndo.ValueArguments[0];
            operationToUndo.ManagedItem.Height = (double)operationToUndo.ValueArguments[1];
            ((WebEditorImage) operationToUndo.ManagedItem).ChangeImage((ImageTreeNode) operationToUndo.ValueArguments[2]);
            operationToUndo.ManagedItem.SelectItem();
            break;
          case WebEditorUndoRedoOperationType.DeleteSnippet:
          case WebEditorUndoRedoOperationType.AddSnippet:
            var snippet = (PrintWebEditorItem)operationToUndo.ValueArguments[0];
            // One branch serves add and delete, undo and redo. A snippet that is not deleted is
            // deleted and its hosted items are removed, while a deleted one gets back the state at
            // index 2 and the UI elements listed at index 1. The managed item must be a
            // WebEditorPage.
            if (snippet.ItemState != PrintWebEditorItemState.Deleted)
            {
              operationToUndo.ManagedItem.Core.SetItemState(snippet, PrintWebEditorItemState.Deleted);
              ((WebEditorPage)operationToUndo.ManagedItem).DeleteHostedItems(snippet);
            }
            else
            {
              operationToUndo.ManagedItem.Core.SetItemState(snippet, (PrintWebEditorItemState) operationToUndo.ValueArguments[2]);
              ((WebEditorPage)operationToUndo.ManagedItem).AddHostedItems((List<System.Windows.UIElement>)operationToUndo.ValueArguments[1]);
            }
            
            operationToUndo.ManagedItem.Core.ReconstructPageStructureToolBox();
            break;

          case WebEditorUndoRedoOperationType.ChangeDataItem:
            var changedSnippet = (PrintWebEditorItem)operationToUndo.ValueArguments[0];
            // Undo applies the dictionary at index 1 and redo the one at index 2, and index 3 is
            // passed in both cases.
            if (!redoOperation)
            {
              operationToUndo.ManagedItem.Core.SetDataItem(changedSnippet, (Dictionary<System.Guid, System.Guid>)operationToUndo.ValueArguments[1], (Dictionary<System.Guid, System.Guid>)operationToUndo.ValueArguments[3]);
            }
            else
            {
              operationToUndo.ManagedItem.Core.SetDataItem(changedSnippet, (Dictionary<System.Guid, System.Guid>)operationToUndo.ValueArguments[2], (Dictionary<System.Guid, System.Guid>)operationToUndo.ValueArguments[3]);
            }

            operationToUndo.ManagedItem.Core.ReconstructPageStructureToolBox();

            break;
        }
      }
    }

    //depends on operation type undo operation (drag, resize, rotate)
    public static void UndoOperation(List<WebEditorUndoRedoOperation<WebEditorItem>> operationsToUndo)
    {
      // Passing false makes text changes call Undo and makes data item changes use the dictionary
      // at index 1.
      UndoOperation(operationsToUndo, false);
    }

    /// <summary>
    /// Reads X from ValueArguments[0] and Y from [1] as boxed doubles. It also sets the Canvas
    /// attached Left and Top, so the item is repositioned on screen and not only in its own
    /// properties.
    /// </summary>
    private static void MoveItem(WebEditorUndoRedoOperation<WebEditorItem> operationToUndo)
    {
      operationToUndo.ManagedItem.X = (double)operationToUndo.ValueArguments[0];
      operationToUndo.ManagedItem.Y = (double)operationToUndo.ValueArguments[1];

      System.Windows.Controls.Canvas.SetLeft(operationToUndo.ManagedItem,
        operationToUndo.ManagedItem.X);
      System.Windows.Controls.Canvas.SetTop(operationToUndo.ManagedItem,
        operationToUndo.ManagedItem.Y);
    }

    private static void RotateItem(WebEditorUndoRedoOperation<WebEditorItem> operationToUndo)
    {
      // The angle is stored as a boxed int, not a double.
      operationToUndo.ManagedItem.Angle = (int)operationToUndo.ValueArguments[0];
      operationToUndo.ManagedItem.SelectItem();
    }
  }
}
