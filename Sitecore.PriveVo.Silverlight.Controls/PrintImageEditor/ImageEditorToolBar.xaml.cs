/*
 * Shows toggle buttons built from a list of PrintToolBarItem and turns each click into a call on
 * the host ImageEditorControl, chosen by the item's Command string. After each call it sets the
 * active image's selected tool. The host is set by BuildToolBar, so that call has to come before
 * any click.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls.PrintImageEditor.Common;
using Sitecore.PriveVo.SkinManagement;

namespace Sitecore.PriveVo.Silverlight.Controls.PrintImageEditor
{
	public partial class ImageEditorToolBar : ILocalizable
	{
		public ImageEditorToolBar()
		{
			InitializeComponent();
			InsertStyles();
		}

		public Dictionary<string, string> Localization
		{
			get
			{
				if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(AppType))
					return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[AppType];

				return null;
			}
		}

		public PrintApplicationType AppType { get; set; }

		public ImageEditorControl ImageEditorHost { get; set; }

		/// <summary>
		/// This function will build a toolbar from a list of groups of items of the toolbar.
		/// </summary>
		public void BuildToolBar(List<PrintToolBarItem> toolBarGroup, ImageEditorControl imageEditorHost)
		{
			// Stores the host that the click handler uses. Each call adds one more ItemsControl to
			// the container.
			ImageEditorHost = imageEditorHost;

			var ic = new ItemsControl
				{
					Style = Resources["stlToolBarRadioGroup"] as Style,
					ItemsSource = toolBarGroup
				};

			stkMainContainer.Children.Add(ic);
		}

		#region Events and Delegates

		private void BtnItemRadioClick(object sender, RoutedEventArgs e)
		{
			if (sender != null && sender is ToggleButton)
			{
				// The button's Tag must hold a PrintToolBarItem or the cast throws. Commands are
				// matched exactly, and an unknown one only selects the ImageOperation tool.
				switch (((PrintToolBarItem)((FrameworkElement)sender).Tag).Command)
				{
					case "RotateRight":
						ImageEditorHost.Rotate(RotateDirection.Right);

						ImageEditorHost.ActiveImage.MainCore.SelectedTool = ImageEditorSelectedTool.ImageOperation;
						break;

					case "RotateLeft":
						ImageEditorHost.Rotate(RotateDirection.Left);

						ImageEditorHost.ActiveImage.MainCore.SelectedTool = ImageEditorSelectedTool.ImageOperation;
						break;

					case "VerticalFlip":
						ImageEditorHost.Flip(FlipDirection.Vertical);

						ImageEditorHost.ActiveImage.MainCore.SelectedTool = ImageEditorSelectedTool.ImageOperation;
						break;

					case "HorizontalFlip":
						ImageEditorHost.Flip(FlipDirection.Horizontal);

						ImageEditorHost.ActiveImage.MainCore.SelectedTool = ImageEditorSelectedTool.ImageOperation;
						break;

					// The crop is applied first, then the crop tool is selected.
					case "Crop":
						ImageEditorHost.Crop();

						ImageEditorHost.ActiveImage.MainCore.SelectedTool = ImageEditorSelectedTool.CropTool;
						break;

					case "Resize":
						// Only opens the resize dialog; the resize is applied and recorded when
						// that dialog saves.
						ImageEditorHost.ShowResize();

						ImageEditorHost.ActiveImage.MainCore.SelectedTool = ImageEditorSelectedTool.ResizeTool;
						break;

					default:
						ImageEditorHost.ActiveImage.MainCore.SelectedTool = ImageEditorSelectedTool.ImageOperation;
						break;
				}
			}
		}

		private void BtnItemLoaded(object sender, RoutedEventArgs e)
		{
			// Removes a tooltip whose text is empty, so hovering shows no blank popup.
			if (sender is ToggleButton && ToolTipService.GetToolTip(sender as ToggleButton) != null && string.IsNullOrEmpty(ToolTipService.GetToolTip(sender as ToggleButton).ToString()))
			{
				ToolTipService.SetToolTip(sender as ToggleButton, null);
			}
		}

		#endregion

		#region Helpers

		private void InsertStyles()
		{
			mainBorder.BorderBrush = SkinManager.UserSkin["ControlBorderBrush"] as SolidColorBrush;
		}

		#endregion
	}
}
