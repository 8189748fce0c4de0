/*
 * Hosts one image editor in a grid and applies rotate, flip, crop and resize to it, recording each
 * change on an undo stack as a pair of the operation and the data needed to reverse it. Recording
 * a new change empties the redo stack. Undo pops an entry, reverses its effect and moves it to the
 * redo stack, and redo does the opposite. After each change the undo and redo buttons are faded or
 * enabled to match the stacks. Save closes the dialog, raises Save with the recorded operations
 * oldest first, then clears both stacks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Models.UI.TreeView;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Models.ImageOperations;
using Sitecore.PriveVo.Silverlight.Controls.PrintImageEditor.Common;
using Sitecore.PriveVo.SkinManagement;
using Operation = Sitecore.PriveVo.Silverlight.Controls.Common.Pair<Sitecore.PriveVo.Models.ImageOperations.Operation, object>;

namespace Sitecore.PriveVo.Silverlight.Controls.PrintImageEditor
{
	public partial class ImageEditorControl: IDialogControl, ILocalizable
	{
		#region Fields

		/// <summary>
		/// Newest operation on top; the second item is null for rotate and flip, CropUndoRedoValues
		/// for crop, and a Rect holding the previous size for resize.
		/// </summary>
		private readonly Stack<Operation> undoOperations = new Stack<Operation>();
		/// <summary>
		/// Holds undone operations; each newly recorded operation empties it, so redo only replays
		/// an unbroken run of undos.
		/// </summary>
		private readonly Stack<Operation> redoOperations = new Stack<Operation>();

		#endregion

		#region Constructor

		/// <summary>
		/// AppType is assigned before InitLanguage because Localization looks up its dictionary by
		/// AppType.
		/// </summary>
		public ImageEditorControl(PrintApplicationType appType)
		{
			InitializeComponent();

			AppType = appType;
			mainToolBar.AppType = appType;

			SetStyles();

			InitLanguage();

			zoom.ZoomValueChanged += ZoomZoomValueChanged;
			zoom.ZoomFactor = 5;

			undoRedo.ExecuteRedo += UndoRedoExecuteRedo;
			undoRedo.ExecuteUndo += UndoRedoExecuteUndo;
		}

		#endregion

		#region Delegates and Events

		public delegate void OnSave(Models.ImageOperations.Operation[] ops);

		public event OnSave Save;

		public event CloseHandler OnClosing;

		#endregion

		#region Properties

		/// <summary>
		/// Returns null when the root has no entry for AppType; InitLanguage, ShowCrop and
		/// ShowResize index the result directly, so an entry for AppType is a precondition.
		/// </summary>
		public Dictionary<string, string> Localization
		{
			get
			{
				if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(AppType))
					return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[AppType];

				return null;
			}
		}

		public UserControl ParentControl { get; set; }

		public ImageEditor ActiveImage { get; set; }

		public PrintApplicationType AppType { get; set; }

		#endregion

		#region Methods

		public void Close()
		{
			if (OnClosing != null)
				OnClosing();
		}

		/// <summary>
		/// Takes the same path as the Save button; BtnSaveClick ignores its sender and arguments.
		/// </summary>
		public void OnEnter()
		{
			BtnSaveClick(null, null);
		}

		public void AddToolBoxes(List<PrintToolBarItem> toolBars)
		{
			mainToolBar.BuildToolBar(toolBars, this);
		}

		public void AddUndoRedoToolBar(PrintToolBarItem undoRedoToolbar)
		{
			undoRedo.BuildToolBar(undoRedoToolbar);
		}

		public void AddZoomToolBar(PrintToolBarItem toolBars)
		{
			zoom.BuildToolBar(toolBars);
		}

		/// <summary>
		/// Creates an editor with no fixed crop size, places it at row 0, column 0, makes it
		/// ActiveImage and resets zoom to 5.
		/// </summary>
		public void OpenImage(ImageTreeNode imageTreeNode)
		{
			var img = new ImageEditor(imageTreeNode, false, 0, 0);

			if (img != null)
			{
				img.EngageScrollZoom += DocToOpenEngageScrollZoom;
				img.ImageCropped += ImgToOpenImageCropped;
				img.ImageDragCompleted += ImgToOpenImageDragCompleted;

				ActiveImage = img;
				zoom.ZoomFactor = 5;

				grdMainWrapper.Children.Add(img);
				Grid.SetRow(img, 0);
				Grid.SetColumn(img, 0);
			}
		}

		/// <summary>
		/// Same as the other overload, but passes the fixed crop settings through to the new
		/// editor.
		/// </summary>
		public void OpenImage(ImageTreeNode imageTreeNode, bool cropFixed, double cropWidth, double cropHeight)
		{
			var img = new ImageEditor(imageTreeNode, cropFixed, cropWidth, cropHeight);

			if (img != null)
			{
				img.EngageScrollZoom += DocToOpenEngageScrollZoom;
				img.ImageCropped += ImgToOpenImageCropped;
				img.ImageDragCompleted += ImgToOpenImageDragCompleted;

				ActiveImage = img;
				zoom.ZoomFactor = 5;

				grdMainWrapper.Children.Add(img);
				Grid.SetRow(img, 0);
				Grid.SetColumn(img, 0);
			}
		}

		/// <summary>
		/// The operation is pushed before the image changes; undo reverses it by rotating the other
		/// way.
		/// </summary>
		public void Rotate(RotateDirection rotationDirection)
		{
			var rotationOperation = new Rotate
				{
					Angle = 90,
					Direction = rotationDirection
				};

			undoOperations.Push(new Operation(rotationOperation, null));
			redoOperations.Clear();

			ActiveImage.Rotate(rotationDirection);

			ChangeUndoRedoState();
		}

		public void Flip(FlipDirection flipDirection)
		{
			var flipOperation = new Flip
				{
					Direction = flipDirection
				};

			undoOperations.Push(new Operation(flipOperation, null));
			redoOperations.Clear();

			ActiveImage.Flip(flipDirection);

			ChangeUndoRedoState();
		}

		/// <summary>
		/// Nothing is pushed here; the undo entry is added when ActiveImage raises ImageCropped.
		/// </summary>
		public void Crop()
		{
			ActiveImage.Crop();

			ChangeUndoRedoState();
		}

		/// <summary>
		/// Opened after a crop drag with the dragged size; its Save only resizes the selection and
		/// records no undo entry.
		/// </summary>
		public void ShowCrop(int width, int height)
		{
			var ctrl = new CropControl(AppType, width, height);
			ctrl.Save += CtrlCropSave;

			PopupManager.OpenPopup(ctrl, this, Localization["/User Interface/Image Editor/Crop Title"]);
		}

		public void ShowResize()
		{
			// The current size is truncated to int to seed the dialog, so 640.7 shows as 640.
			var ctrl = new ResizeControl(AppType, (int)ActiveImage.CurrentSizeWidth, (int)ActiveImage.CurrentSizeHeight);
			ctrl.Save += CtrlSave;

			PopupManager.OpenPopup(ctrl, this, Localization["/User Interface/Image Editor/Resize Title"]);
		}

		#endregion

		#region Helpers

		private void SetStyles()
		{
			btnSave.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
			btnCancel.Style = SkinManager.UserSkin["ButtonStyle"] as Style;

			brdBorder.BorderBrush = SkinManager.UserSkin["ControlBorderBrush"] as SolidColorBrush;
			footerBorderTabControl.BorderBrush = SkinManager.UserSkin["ControlBorderBrush"] as SolidColorBrush;
			footerBorderTabControl.BorderThickness = new Thickness(0, 1, 0, 0);
		}

		private void InitLanguage()
		{
			btnCancel.Content = Localization["/Buttons/Cancel"];
			btnSave.Content = Localization["/Buttons/Save"];
		}

		#endregion

		#region Events and Delegates

		private void ImgToOpenImageCropped(Models.ImageOperations.Crop crop, CropUndoRedoValues cropUndoRedoValue)
		{
			undoOperations.Push(new Operation(crop, cropUndoRedoValue));
			redoOperations.Clear();

			ChangeUndoRedoState();
		}

		private void ImgToOpenImageDragCompleted(int cropWidth, int cropHeight)
		{
			ShowCrop(cropWidth, cropHeight);
		}

		/// <summary>
		/// The change is signed, so -1 takes a factor of 5 down to 4.
		/// </summary>
		private void DocToOpenEngageScrollZoom(sbyte zoomChange)
		{
			zoom.ZoomFactor += zoomChange;
		}

		private void ZoomZoomValueChanged(double zoomFactor, int zoomSliderPosition)
		{
			if (ActiveImage != null)
			{
				ActiveImage.ChangeZoomFactor(zoomFactor);
				ActiveImage.ZoomSliderPosition = zoomSliderPosition;
			}
		}

		/// <summary>
		/// History is discarded without raising Save, so cancelled edits are not reported.
		/// </summary>
		private void BtnCancelClick(object sender, RoutedEventArgs e)
		{
			Close();
			ClearUndoRedoOperations();
		}

		/// <summary>
		/// Close runs before Save is raised. Reverse walks the stack from bottom to top, so a
		/// rotate followed by a flip is reported as [Rotate, Flip]. Only the operations are passed
		/// on, and entries sitting in the redo stack are left out.
		/// </summary>
		private void BtnSaveClick(object sender, RoutedEventArgs e)
		{
			Close();

			if (Save != null)
				Save(undoOperations.Reverse().Select(p => p.FirstItem).ToArray());

			ClearUndoRedoOperations();
		}

		private void CtrlCropSave(int width, int height)
		{
			ActiveImage.ResizeCropSelection(width, height);
		}

		private void CtrlSave(int width, int height)
		{
			Resize(width, height);
		}

		#endregion

		#region Undo/Redo

		private void ClearUndoRedoOperations()
		{
			undoOperations.Clear();
			redoOperations.Clear();
		}

		private void ChangeUndoRedoState()
		{
			if (undoOperations.Count == 0)
				undoRedo.FadeUndo();
			else
				undoRedo.UnFadeUndo();

			if (redoOperations.Count == 0)
				undoRedo.FadeRedo();
			else
				undoRedo.UnFadeRedo();
		}

		private void Resize(int width, int height)
		{
			var resizeOperation = new Models.ImageOperations.Resize
				{
					Height = height,
					Width = width
				};

			// The size before resizing is stored so that undo can restore it; only Width and
			// Height of the Rect are used.
			var values = new Rect
				{
					Width = ActiveImage.CurrentSizeWidth,
					Height = ActiveImage.CurrentSizeHeight
				};

			var operation = new Operation(resizeOperation, values);

			undoOperations.Push(operation);
			redoOperations.Clear();

			ActiveImage.Resize(width, height);

			ChangeUndoRedoState();
		}

		/// <summary>
		/// A flip is undone by flipping again in the same direction, and a rotate by turning the
		/// opposite way. A crop restores the old image and size, and a resize goes back to the
		/// stored Rect, truncated to int. On an empty stack only the button state is refreshed.
		/// </summary>
		private void UndoRedoExecuteUndo()
		{
			if (undoOperations.Count > 0)
			{
				var operation = undoOperations.Pop();

				switch (operation.FirstItem.OperationType)
				{
					case ImageOperationType.Flip:
						ActiveImage.Flip(((Models.ImageOperations.Flip)operation.FirstItem).Direction);
						break;

					case ImageOperationType.Rotate:
						if (((Models.ImageOperations.Rotate)operation.FirstItem).Direction == RotateDirection.Right)
							ActiveImage.Rotate(RotateDirection.Left);
						else
							ActiveImage.Rotate(RotateDirection.Right);
						break;

					case ImageOperationType.Crop:
						var cropUndoRedoValues = (CropUndoRedoValues)operation.SecondItem;
						ActiveImage.SetCroppedImage(cropUndoRedoValues.OldCropImage, cropUndoRedoValues.OldImageSize);
						break;

					case ImageOperationType.Resize:
						var oldRect = (System.Windows.Rect)operation.SecondItem;
						ActiveImage.Resize((int)oldRect.Width, (int)oldRect.Height);
						break;
				}

				redoOperations.Push(operation);
			}
			ChangeUndoRedoState();
		}

		/// <summary>
		/// Reapplies the forward values: the stored direction, the crop's new image and size, or
		/// the Resize target width and height.
		/// </summary>
		private void UndoRedoExecuteRedo()
		{
			if (redoOperations.Count > 0)
			{
				var operation = redoOperations.Pop();

				switch (operation.FirstItem.OperationType)
				{
					case ImageOperationType.Flip:
						ActiveImage.Flip(((Models.ImageOperations.Flip)operation.FirstItem).Direction);
						break;

					case ImageOperationType.Rotate:
						ActiveImage.Rotate(((Models.ImageOperations.Rotate)operation.FirstItem).Direction);
						break;

					case ImageOperationType.Crop:
						var cropUndoRedoValues = (CropUndoRedoValues)operation.SecondItem;
						ActiveImage.SetCroppedImage(cropUndoRedoValues.NewCropImage, cropUndoRedoValues.NewImageSize);
						break;

					case ImageOperationType.Resize:
						ActiveImage.Resize(((Models.ImageOperations.Resize)operation.FirstItem).Width, ((Models.ImageOperations.Resize)operation.FirstItem).Height);
						break;
				}
				undoOperations.Push(operation);
			}
			ChangeUndoRedoState();
		}

		#endregion
	}
}
