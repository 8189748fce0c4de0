using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.Converters;
using Sitecore.PriveVo.SkinManagement;
using Sitecore.PriveVo.Silverlight.Controls;
using Image = System.Windows.Controls.Image;
using Size = System.Windows.Size;
using Sitecore.PriveVo.Center.Controls.Toolboxes;
using System.ComponentModel;
using Sitecore.PriveVo.Center.Classes;
using Sitecore.PriveVo.Editor;

namespace Sitecore.PriveVo.Center.Controls
{
	/// <summary>
	/// Desktop tool toolbar. It displays:
	/// - Logo
	/// - Navigation
	/// - Shortcuts
	/// - Information
	/// </summary>
	public partial class DesktopToolBar : UserControl, ILocalizable
	{
		#region Fields

		/// <summary>
		/// This is a workaround to trigger the first sizechanged event of 
		/// the main canvas
		/// </summary>
		private bool desktopToolbarLoaded;

		#endregion

		#region Constructor

		public DesktopToolBar()
		{
			this.InitializeComponent();
			this.Loaded += this.DesktopToolBarLoaded;
			SetStyles();
			StartedApplications = new Dictionary<PrintApplicationType, KeyValuePair<UIElement, bool>>();
			DesktopItems = new List<DesktopItem>();
		}

		#endregion

		#region Localization

		#region Implementation of ILocalizable

		/// <summary>
		/// Gets the current localization.
		/// </summary>
		/// <value>The localization.</value>
		public Dictionary<string, string> Localization
		{
			get
			{
				// RootVisual must implement ILocalizableRoot or this cast throws. The property
				// returns null when there is no PrintCenter localization.
				if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(PrintApplicationType.PrintCenter))
				{
					return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[PrintApplicationType.PrintCenter];
				}

				return null;
			}
		}

		#endregion

		#endregion

		#region Properties

		public ToolBoxManager ToolBoxManager { get; set; }

		/// <summary>
		/// Stores a list of all desktop items, no matter if loaded or not.
		/// </summary>
		/// <value>The desktop items.</value>
		/// <remarks>This is used to look up all available shortcuts</remarks>
		public List<DesktopItem> DesktopItems { get; set; }

		/// <summary>
		/// Gets or sets the started applications.
		/// </summary>
		/// <value>The started applications.</value>
		public Dictionary<PrintApplicationType, KeyValuePair<UIElement, bool>> StartedApplications { get; set; }

		public TabControl TabMaster { get; set; }

		#endregion

		#region Main Methods

		/// <summary>
		/// Builds the tool bar.
		/// </summary>
		/// <param name="homePanels">The home panels.</param>
		public void BuildToolBar(List<PrintPanel> homePanels)
		{

			// Two passes. The first records each column's widest toolbox and each row's tallest
			// toolbox. The second uses those sizes to place every container.
			var iHomeToolBoxes = new List<IHomeToolBox>();


			//I have to sort all the spaceholders first because I need the dimensions in order to correctly display other toolboxes
			var rows = new double[100];
			// Panel Row and Column must be in 0..99, or indexing these arrays throws.
			var colums = new double[100];

			// The minimums start at 100 so that any valid index lowers them. With no panels, the
			// second pass does not run.
			var minRow = 100;
			var minColumn = 100;

			var maxRow = 0;
			var maxColumn = 0;

			const double infoPopUpSpacing = 15;
			double logoMarginY = 50;
			bool infoPopUpExisting = false;

			foreach (PrintPanel panel in homePanels)
			{
				if (panel.Row < minRow) { minRow = panel.Row; }
				if (panel.Column < minColumn) { minColumn = panel.Column; }

				if (panel.Row > maxRow) { maxRow = panel.Row; }
				if (panel.Column > maxColumn) { maxColumn = panel.Column; }

				IHomeToolBox homeToolBox = null;

				switch (panel.PanelType)
				{
					case "Logo":
						// The flag is set when the Logo panel is reached. In the first pass, only
						// an Info panel listed after the Logo sees it.
						infoPopUpExisting = true;
						// The logo panel's height replaces the 50 default, which is used when
						// placing the Info toolbox.
						logoMarginY = panel.Height;
						homeToolBox = new LogoToolbox(panel.Items);
						break;

					case "Info":
						homeToolBox = new InfoToolbox(panel.Items);
						break;

					// Tools and Shortcuts are built the same way. Unknown panel types produce no
					// toolbox and are skipped.
					case "Tools":

						var desktopITems = this.CreateDesktopItems(panel.Items);
						homeToolBox = new DesktopToolbox(desktopITems, Orientation.Horizontal);
						((DesktopToolbox)homeToolBox).ItemClick += this.PriveVoCenterItemClick;
						break;
					case "Shortcuts":
						var desktopItems = this.CreateDesktopItems(panel.Items);
						homeToolBox = new DesktopToolbox(desktopItems, Orientation.Horizontal);
						((DesktopToolbox)homeToolBox).ItemClick += this.PriveVoCenterItemClick;
						break;
				}

				if (homeToolBox != null)
				{
					// The panel size overrides the toolbox default only when both values are
					// positive.
					if (panel.Height > 0 && panel.Width > 0)
					{
						homeToolBox.DisplayHeight = panel.Height;
						homeToolBox.DisplayWidth = panel.Width;

					}

					// A column is as wide as its widest toolbox plus 2, e.g. 200 gives 202.
					if (homeToolBox.DisplayWidth > colums[panel.Column])
					{
						colums[panel.Column] = homeToolBox.DisplayWidth + 2; //add some little space
					}

					if (homeToolBox.DisplayHeight > rows[panel.Row])
					{
						if (infoPopUpExisting && panel.PanelType == "Info")
						{
							// The Info height is stacked onto the existing row height instead of
							// replacing it, e.g. a logo row of 102 with Info 80 becomes 102 + 80 +
							// 15 = 197. This happens only when the Info height exceeds the current
							// row height.
							rows[panel.Row] += homeToolBox.DisplayHeight + infoPopUpSpacing;	//I don't want the popup to be too close to the logo
						}
						else
						{
							rows[panel.Row] = homeToolBox.DisplayHeight + 2;
						}
					}

					homeToolBox.Row = panel.Row;
					homeToolBox.Column = panel.Column;
					homeToolBox.Title = panel.Title;
					StackPanel toggleButtonContainer;
					homeToolBox.ToolbarButton = GetToggleButton(panel, out toggleButtonContainer);

					// Logo must not be a desktop item!
					if (panel.PanelType != "Logo")
					{
						// The logo still gets a toggle button, because its container needs one,
						// but the button is never shown in the toolbar.
						this.stkMainContainer.Children.Add(toggleButtonContainer);
					}
					iHomeToolBoxes.Add(homeToolBox);
				}
			}

			#region Second Run: size calculations and creation


			var defaultStartY = 30d;
			var marginX = 0d;
			var defaultMarginY = 20d;
			var defaultStartX = 30d;
			var innerMarginX = 5d;

			foreach (var toolBox in iHomeToolBoxes)
			{
				var posX = 0d;
				var posY = 0d;

				// marginX is recomputed only for first-column toolboxes; later ones reuse the last
				// value, so list order matters. It centres the grid, e.g. width 1200, columns 496,
				// maxColumn 2: (1200 - 496) / 2 + 3 * 2 = 358. The minimum is 20.
				if (toolBox.Column == minColumn)
				{
					var fullWidth = Application.Current.Host.Content.ActualWidth;

					marginX = Math.Max((fullWidth - GetColumnsWidth(colums, minColumn, maxColumn)) / 2 + (maxColumn + 1) * 2, 20);
				}
				else
				{
					// Each column after the first adds a further 20 (defaultMarginY) to X.
					posX = ((toolBox.Column - minColumn)) * defaultMarginY;
				}

				if (toolBox.Row == minRow)
				{
					// defaultStartY changes only when a first-row toolbox is placed. It becomes 5
					// for the logo and 30 otherwise, and later rows reuse it.
					if (infoPopUpExisting && toolBox is LogoToolbox)
					{
						defaultStartY = innerMarginX;
					}
					else
					{
						defaultStartY = defaultStartX;
					}

					//Add the height of the default rows before the row where the info popup is placed
					//Critical: This has to be done here because for correct positionin the applications icons, the logo CANVAS has to be be sized correctly!

					if (infoPopUpExisting && toolBox is InfoToolbox)
					{
						// With a logo present, a first-row Info toolbox moves below it, e.g. 50 +
						// 15 + 5 - 1 = 69.
						posY += logoMarginY + infoPopUpSpacing + innerMarginX - 1;
					}
				}
				else
				{
					// Later rows add 20 per row after the first, plus 30.
					posY = ((toolBox.Row - minRow) * defaultMarginY) + defaultStartX;
				}

				var toolBoxStartPoint = this.GetStartPoint(marginX, defaultStartY, toolBox.Column, toolBox.Row, colums, rows);
				toolBoxStartPoint.X += posX;
				toolBoxStartPoint.Y += posY;

				var tbContainer = new DesktopContainer(toolBox, toolBox.Title, toolBox.ToolbarButton, toolBox is LogoToolbox);
				// The start point travels in the container's Tag as {X, Y}, and
				// BtnItemToggleChecked reads it as the popup offset. The Tag must be set before
				// IsChecked.
				tbContainer.Tag = new List<double>(new[] { toolBoxStartPoint.X, toolBoxStartPoint.Y });
				toolBox.ToolbarButton.Tag = tbContainer;
				// Checking the button fires BtnItemToggleChecked at once. ToolBoxManager must
				// therefore be assigned before BuildToolBar is called.
				toolBox.ToolbarButton.IsChecked = true;
			}
			#endregion
		}
		#endregion

		#region OpenApplication
		/// <summary>
		/// Opens the application.
		/// </summary>
		/// <param name="applicationType">Type of the application.</param>
		/// <param name="associatedNode">The associated node.</param>
		public void OpenApplication(PrintApplicationType applicationType, PrintTreeNode associatedNode)
		{
			// CreateDesktopItems keeps at most one item per type, so SingleOrDefault finds one
			// item or none. Nothing opens for an application that is on no panel.
			var clickedItem = this.DesktopItems.SingleOrDefault(t => t.ApplicationType == applicationType);

			if (clickedItem == null)
			{
				return;
			}

			// This opens or selects the tab first. The node is forwarded only if the application
			// is then registered and shown.
			this.PriveVoCenterItemClick(clickedItem);

			if (!this.StartedApplications.ContainsKey(clickedItem.ApplicationType))
			{
				return;
			}

			if (!this.StartedApplications[clickedItem.ApplicationType].Value)
			{
				return;
			}

			switch (clickedItem.ApplicationType)
			{
				case PrintApplicationType.PrintExplorer:

					var kvp = this.StartedApplications[PrintApplicationType.PrintExplorer];
					((Explorer.MainPage)kvp.Key).SelectItem(associatedNode.ID);
					break;

				case PrintApplicationType.PrintEditor:

					// The Tag carries the document id set by ProjectMainPageOpenPageEditor. It
					// must be a Guid when it is not null; Guid.Empty is used when it is absent.
					var id = Guid.Empty;

					if (associatedNode.Tag != null)
					{
						id = (Guid)associatedNode.Tag;
					}

					((PriveVoEditor)this.StartedApplications[PrintApplicationType.PrintEditor].Key).RequestOpen(associatedNode, id);
					break;
			}
		}
		#endregion

		#region EventHandlers

		/// <summary>
		/// Opens the application of the given item in a new tab, or selects the tab
		/// that already shows it.
		/// </summary>
		/// <param name="item">The item that is created/selected in the tab manager</param>
		/// <remarks>THIS IS AN EVENT HANLDER FOR THE DESKTOPCONTAINER/DESKTOPTOOLBAR CLICK. IT HAS NOTHING TO DO WITH THE FOLDER EVENTS IN THE MAIN PAGE</remarks>
		private void PriveVoCenterItemClick(DesktopItem item)
		{
			// A tab item is built on every click, but it is added only when the application is not
			// currently shown.
			var page = new ClosableTabItem
			{
				Style = SkinManager.UserSkin["PriveVoCenterTabItemStyle"] as Style,
				Header = ButtonTextHelper.RemoveLineBreaks(item.DisplayName),
				Tag = item.ApplicationType,
				IsSelected = true
			};


			page.Close += TabItemClose;

			// The bool in each entry says whether the application's tab is shown. A closed
			// application keeps its instance with false, and that instance is reused when it
			// reopens.
			if (!this.StartedApplications.Keys.Contains(item.ApplicationType))
			{

				KeyValuePair<UIElement, bool> appInfo = new KeyValuePair<UIElement, bool> ();

				switch (item.ApplicationType)
				{
					case PrintApplicationType.PrintEditor:
						var editor = new PriveVoEditor(GlobalValues.CurrentUser, GlobalValues.MasterParent, Sitecore.PriveVo.Explorer.Classes.GlobalValues.IconHandler, Sitecore.PriveVo.Explorer.Classes.GlobalValues.LoadingLocalization)
						{
							LoadedModules = GlobalValues.LoadedModules
						};

						editor.OpenProjectManager += this.PageEditorOpenProjectManager;
						editor.RefreshProjectManager += this.PageEditorRefreshProjectManager;

						page.HideOnClosing = false;
						page.Content = editor;

						appInfo = new KeyValuePair<UIElement, bool>(editor, true);
						break;

					case PrintApplicationType.MediaManager:
						var mediaManagement = new MediaManagement.MainPage();

						page.Content = mediaManagement;

						appInfo = new KeyValuePair<UIElement, bool>(mediaManagement, true);
						break;

					case PrintApplicationType.PrintExplorer:
						var explorer = new Explorer.MainPage();
						explorer.InitLoadedModules(GlobalValues.LoadedModules);
						explorer.OpenPageEditor += this.ProjectMainPageOpenPageEditor;

						page.Content = explorer;

						appInfo = new KeyValuePair<UIElement, bool>(explorer, true);
						break;

					case PrintApplicationType.ProfileManager:
						var profileManager = new ProfileManager.MainPage();

						page.Content = profileManager;

						appInfo = new KeyValuePair<UIElement, bool>(profileManager, true);
						break;

				}

				this.StartedApplications[item.ApplicationType] = appInfo;
				this.TabMaster.Items.Add(page);
			}
			else
			{
				if (!this.StartedApplications[item.ApplicationType].Value)
				{
					var startedApplication = this.StartedApplications[item.ApplicationType];
					var newApp = new KeyValuePair<UIElement, bool>(startedApplication.Key, true);

					// KeyValuePair is immutable, so the whole entry is replaced to flip the flag.
					this.StartedApplications.Remove(item.ApplicationType);
					this.StartedApplications[item.ApplicationType] = newApp;

					page.Content = this.StartedApplications[item.ApplicationType].Key;
					this.TabMaster.Items.Add(page);
				}
				else
				{
					// This Cast throws if TabMaster holds an item that is not a
					// TemplatableTabItem.
					var tabPage = this.TabMaster.Items.Cast<TemplatableTabItem>().SingleOrDefault(
						p => p.Tag is PrintApplicationType && (PrintApplicationType)p.Tag == item.ApplicationType);

					if (tabPage != null)
					{
						tabPage.IsSelected = true;
					}
				}
			}
		}

		/// <summary>
		/// Opens the project explorer at the given page when the page editor requests it.
		/// </summary>
		private void PageEditorOpenProjectManager(Guid pageID, string language)
		{
			var applicationType = PrintApplicationType.PrintExplorer;
			var node = new PrintTreeNode();
			node.ID = pageID;
			node.Language = language;

			this.OpenApplication(applicationType, node);
		}

		/// <summary>
		/// Yet another messaging service from within the page editor to the project
		/// manager. This part refreshes an item if it was changed.
		/// </summary>
		/// <param name="itemID">The item ID.</param>
		private void PageEditorRefreshProjectManager(Guid itemID)
		{
			// Only ContainsKey is checked, so an explorer whose tab is closed is still refreshed.
			if (!this.StartedApplications.ContainsKey(PrintApplicationType.PrintExplorer))
			{
				return;
			}

			((Explorer.MainPage)this.StartedApplications[PrintApplicationType.PrintExplorer].Key).RefreshItem(itemID);
		}

		/// <summary>
		/// Displays the privevo editor with the selected item.
		/// </summary>
		/// <param name="selectedNode">The selected item</param>
		/// <param name="documentID">The document ID/Item ID of the item to load. If Guid.Empty a new empty item will be loaded</param>
		private void ProjectMainPageOpenPageEditor(PrintTreeNode selectedNode, Guid documentID)
		{
			// The document id reaches OpenApplication through the node's Tag.
			selectedNode.Tag = documentID;

			this.OpenApplication(PrintApplicationType.PrintEditor, selectedNode);
		}
		#endregion

		#region HelperMethods

		/// <summary>
		/// Adds up the widths of all columns
		/// </summary>
		/// <param name="columns">Array with the widths of all columns</param>
		/// <param name="firstColumn">First column index</param>
		/// <param name="lastColumn">Last column index</param>
		/// <returns>Combined width of given column</returns>
		private double GetColumnsWidth(double[] columns, int firstColumn, int lastColumn)
		{
			// Adds a 20 gap between columns, e.g. widths 202, 152, 102 give 456 + 2 * 20 = 496.
			double colWidth = 0;

			for (var x = firstColumn; x <= lastColumn; x++)
			{
				colWidth += columns[x];
			}

			return colWidth + ((lastColumn - firstColumn) * 20);
		}

		/// <summary>
		/// Sums every column and row before the given index, counting from 0 rather than from the
		/// first used index. For example, x = 358 with columns[0] = 202 puts column 1 at 560.
		/// </summary>
		private Point GetStartPoint(double x, double y, int column, int row, double[] columns, double[] rows)
		{
			var canvasX = x;

			for (var i = 0; i < column; i++)
			{
				canvasX += columns[i];
			}

			var canvasY = y;

			for (var i = 0; i < row; i++)
			{
				canvasY += rows[i];
			}

			var point = new Point(canvasX, canvasY);

			return point;
		}


		#region CreateDesktopItems
		/// <summary>
		/// Gets a list with panel items from the startnavigation configuration
		/// </summary>
		/// <param name="locItems">The loc items.</param>
		/// <returns></returns>
		private List<DesktopItem> CreateDesktopItems(IEnumerable<LocalizationItem> locItems)
		{
			List<DesktopItem> items = new List<DesktopItem>();

			foreach (var locItem in locItems)
			{
				if (locItem is PrintToolBarItem)
				{
					PrintToolBarItem item = (PrintToolBarItem)locItem;

					DesktopItem desktopItem = new DesktopItem
					{
						DisplayName = item.Title,
						IconUrl = SkinManager.Icons[item.SkinIcon].ToString()
					};

					switch (item.Command)
					{
						case "MediaManager":
							desktopItem.ApplicationType = PrintApplicationType.MediaManager;
							break;
						case "Editor":
							desktopItem.ApplicationType = PrintApplicationType.PrintEditor;
							break;
						case "Explorer":
							desktopItem.ApplicationType = PrintApplicationType.PrintExplorer;
							break;
						case "ProfileManager":
							desktopItem.ApplicationType = PrintApplicationType.ProfileManager;
							break;
					}

					// Items are created only for loaded modules. DesktopItems keeps the first item
					// seen per application type.
					if (GlobalValues.LoadedModules.Contains(desktopItem.ApplicationType))
					{
						items.Add(desktopItem);

						if (DesktopItems.SingleOrDefault(t => t.ApplicationType == desktopItem.ApplicationType) == null)
						{
							DesktopItems.Add(desktopItem);
						}
					}
				}
			}

			return items;
		}
		#endregion

		#region GetToggleButtonMethods
		/// <summary>
		/// Get a toggle Button for specified Panel type
		/// </summary>
		/// <param name="panel">The holder panel for the toolbox</param>
		/// <param name="toggleButtonContainer">The container holding the toggle button and its text</param>
		private ToggleButton GetToggleButton(PrintPanel panel, out StackPanel toggleButtonContainer)
		{
			// Main container holding UI and Textoverlay              
			var btnMainContainer = new StackPanel();

			var textBlock = new TextBlock
			{
				Style = SkinManager.UserSkin["TextBlockStyle"] as Style,
				VerticalAlignment = VerticalAlignment.Center,
				HorizontalAlignment = HorizontalAlignment.Center,
				Margin = new Thickness(0, 5, 0, 0)
			};

			textBlock.Text = panel.Title;
			textBlock.TextWrapping = TextWrapping.NoWrap;

			var image = new Image
			{
				Source = new BitmapImage(new Uri(new IconConverter().Convert(panel, null, true, null).ToString(), UriKind.RelativeOrAbsolute))
				{
					// The icon is always fetched again instead of being taken from the image
					// cache.
					CreateOptions = BitmapCreateOptions.IgnoreImageCache
				},
				Width = 36,
				Height = 36
			};

			var btn = new ToggleButton
			{
				Style = SkinManager.UserSkin["ToggleButtonStyle"] as Style,
				Width = 60,
				Height = 60,
				Content = image,
				IsThreeState = false,
				IsChecked = false
			};

			btn.Checked += this.BtnItemToggleChecked;
			btn.Unchecked += this.BtnItemToggleUnchecked;

			btnMainContainer.Orientation = Orientation.Vertical;
			btnMainContainer.VerticalAlignment = VerticalAlignment.Top;
			btnMainContainer.HorizontalAlignment = HorizontalAlignment.Center;
			// The container is at least 100 wide, or the text width plus 10 if that is larger.
			btnMainContainer.Width = Math.Max(100, textBlock.ActualWidth + 10);

			toggleButtonContainer = btnMainContainer;

			btnMainContainer.Children.Add(btn);
			btnMainContainer.Children.Add(textBlock);

			return btn;
		}
		#endregion
		#endregion

		/// <summary>
		/// When someone closes a tab in the Shell, this EventHandler will be called by the ClosableTabItem in the Shell. The EventArgs will compensate the TabStatus.
		/// </summary>
		/// <param name="sender">The ClosableTabItem</param>
		/// <param name="e">EventArgs - EMPTY</param>
		private void TabItemClose(object sender, RoutedEventArgs e)
		{
			var tabItem = (sender) as TemplatableTabItem;

			if (tabItem != null)
			{
				// The Tag must be a PrintApplicationType that already has an entry in
				// StartedApplications, or this throws. The instance is kept and marked not shown.
				PrintApplicationType thisTab = (PrintApplicationType)tabItem.Tag;
				var tabInfo = this.StartedApplications[thisTab];

				tabInfo = new KeyValuePair<UIElement, bool>(tabInfo.Key, false);

				this.StartedApplications.Remove(thisTab);
				this.StartedApplications[thisTab] = tabInfo;
			}
		}

		#region private toolbar methods

		private void SetStyles()
		{
			this.mainBorder.Style = SkinManager.UserSkin["RoundedHeaderBorderStyle"] as Style;
			this.mainBorderSecondColor.Style = SkinManager.UserSkin["RoundedHeaderSecondBorderStyle"] as Style;
		}

		/// <summary>
		/// Handles the Loaded event of the desktop toolbar.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void DesktopToolBarLoaded(object sender, RoutedEventArgs e)
		{
			// The SizeChanged handler is attached only once, even if Loaded fires again.
			if (!this.desktopToolbarLoaded)
			{
				this.desktopToolbarLoaded = true;
				((FrameworkElement)Application.Current.RootVisual).SizeChanged += this.DesktopToolBarSizeChanged;
			}
		}

		/// <summary>
		/// Handles the SizeChanged event of the root visual.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.SizeChangedEventArgs"/> instance containing the event data.</param>
		private void DesktopToolBarSizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Not needed if ToolboxManager hasn't been created yet
			if (this.ToolBoxManager != null)
			{
				// Move opened popups according to size change
				this.ToolBoxManager.RepositionAllPopups((e.NewSize.Width - e.PreviousSize.Width) / 2, 0);
			}
		}

		/// <summary>
		/// Handles the Checked event of the BtnItem control. (ToggleButtons)
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void BtnItemToggleChecked(object sender, RoutedEventArgs e)
		{
			if (sender != null &&
				sender is ToggleButton &&
				((ToggleButton)sender).Tag is DesktopContainer)
			{
				// Determine if DesktopContainer has been open and is just hidden
				if (this.ToolBoxManager.CheckForHiddenToolbox((ToggleButton)sender))
				{
					this.ToolBoxManager.OpenHiddenPopup((ToggleButton)sender);
				}
				else  // No hidden DesktopContainer found, open new one
				{
					var desktopContainer = ((ToggleButton)sender).Tag as ToolBoxContainer;
					if (desktopContainer != null)
					{
						var tag = desktopContainer.Tag;

						Point? offset = null; // Standard offset will be used if no offsets are saved in DesktopToolbox
						{
							if (tag != null && tag is List<double> && (tag as List<double>).Count == 2)
							{
								offset = new Point((tag as List<double>)[0], (tag as List<double>)[1]);
							}
						}

						this.ToolBoxManager.OpenPopup(desktopContainer, offset);
						// The Effect is cleared after the popup opens.
						desktopContainer.Effect = null;

					}
				}
			}
		}

		/// <summary>
		/// Handles the Unchecked event of BtnItem controll. (ToggleButtons)
		/// </summary>
		/// <returns>Returns void</returns>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void BtnItemToggleUnchecked(object sender, RoutedEventArgs e)
		{
			// ToolBoxManager must be set, or this throws.
			if (sender != null && sender is ToggleButton)
			{
				// Close the pop up
				this.ToolBoxManager.ClosePopup((ToggleButton)sender);
			}
		}

		#endregion

	}
}
