/*
 * Shows a preview bitmap for the selected tree node, with zoom, scrolling and an error message.
 * Setting CurrentNode fetches the cached preview for the node ID and ContentLanguage and assigns
 * it to PreviewImage. A non-null image is also stored in the node's Tag under the language key. A
 * null image clears the display and, unless the shared showError flag was turned off, shows an
 * error text. The generate button raises GeneratePreview for the host, which can then call
 * RebindPreview to reload from the cache or clear with a message.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Sitecore.PriveVo.Models.Enums;
using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Models.UI;
using Sitecore.PriveVo.SkinManagement;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Silverlight.Controls.ProjectManager;

namespace Sitecore.PriveVo.Silverlight.Controls
{
	public partial class PreviewImageControl : UserControl, ILocalizable
	{
        /// <summary>
        /// Signature of the GeneratePreview event, which carries the node ID and a language code.
        /// </summary>
        public delegate void OnGeneratePreview(Guid itemID, string language);

        /// <summary>
        /// PreviewImage depedency property
        /// </summary>
        public static readonly DependencyProperty PreviewImageProperty = 
            DependencyProperty.Register("PreviewImage", typeof(BitmapImage), typeof(PreviewImageControl), null);

		/// <summary>
		/// Created on the first plain wheel scroll and reused for every later one.
		/// </summary>
		private IScrollProvider scrollProvider;

		/// <summary>
		/// Cleared for one null assignment so a cache miss shows no error; the PreviewImage setter
		/// sets it back to true.
		/// </summary>
		private bool showError = true;

        private PrintTreeNode currentNode;

        public event OnGeneratePreview GeneratePreview;

        public PreviewImageControl(string contentLanguage)
        {
            // Added before InitializeComponent so the markup can resolve this key from the
            // control's resources when it loads.
            this.Resources.Add("SmallIconHeightWidth", SkinManager.UserSkin["SmallIconHeightWidth"]);
            InitializeComponent();
            SetStyles();
            InitLanguage();
            // Subscribing before setting ZoomFactor means any change notification raised by that
            // assignment reaches ChangeZoomFactor.
            zoomPreview.ZoomValueChanged += this.ZoomPreviewZoomValueChanged;
            zoomPreview.ZoomFactor = 5;
            this.ContentLanguage = contentLanguage;
        }

        public Dictionary<string, string> Localization
        {
            get
            {
                // Yields null when the root visual has no PrintExplorer table; InitLanguage checks
                // for that, the error paths index it directly.
                if (((ILocalizableRoot)Application.Current.RootVisual).Localizations.ContainsKey(PrintApplicationType.PrintExplorer))
                {
                    return ((ILocalizableRoot)Application.Current.RootVisual).Localizations[PrintApplicationType.PrintExplorer];
                }

                return null;
            }
        }

		public string ContentLanguage { get; set; }

		public Guid ItemID
        {
			get
			{
				// Requires CurrentNode to have been set, because it reads its ID directly.
				return this.CurrentNode.ID;
			}
		}

		public PrintTreeNode CurrentNode
		{
			get
			{
				return this.currentNode;
			}
			set
			{
				currentNode = value;
                PreviewID key = new PreviewID(currentNode.ID, this.ContentLanguage);
				// For a newly selected node without a cached preview, the image is cleared
				// silently rather than showing the failure text.
				this.showError = false;
				this.PreviewImage = PreviewCacheManager.GetPreview(key);
			}
		}

		public BitmapImage PreviewImage
        {
			get
			{
				return (BitmapImage)GetValue(PreviewImageProperty);
			}

			set
			{
				if (value == null)
				{
					if (this.showError)
					{
						this.errorMessage.Visibility = Visibility.Visible;
						// A message already placed by RebindPreview is kept; the default localized
						// text fills in only when the text is empty.
						if (string.IsNullOrEmpty(this.errorMessage.Text))
                        {
							this.errorMessage.Text = Localization["/Messages/Generate Preview Failed Error"];
						}
					}

					this.showError = true;
					// Clearing the image Source also drops its binding, so the binding to
					// PreviewImage is set again for later images.
					this.ClearValue(PreviewImageProperty);
					((Image)this.FindName("imgPreview")).ClearValue(Image.SourceProperty);
					((Image)this.FindName("imgPreview")).SetBinding(Image.SourceProperty, new Binding() { Path = new PropertyPath("PreviewImage") });
				}
				else
                {
                    SetValue(PreviewImageProperty, value);
					Dictionary<string, BitmapImage> previewCache;
					// The node's Tag doubles as a per-language preview cache and is replaced when
					// it holds anything else.
					if (currentNode.Tag == null || !(currentNode.Tag is Dictionary<string, BitmapImage>))
					{
						previewCache = new Dictionary<string, BitmapImage>();
					}
					else
					{
						previewCache = (Dictionary<string, BitmapImage>)currentNode.Tag;
					}
                    
                    // With Tag {"en": a}, language "da" adds a second entry, while "en" replaces
                    // a.
                    if (previewCache.ContainsKey(this.ContentLanguage))
                    {
                        previewCache[this.ContentLanguage] = value;
                    }
                    else
                    {
                        previewCache.Add(this.ContentLanguage, value);
                    }

					currentNode.Tag = previewCache;
				}
			}
		}

		public void RebindPreview(bool clearPreview, string errorMsg)
		{
			// Re-enables the error display so a null result from the cache shows errorMsg.
			this.showError = true;
			this.errorMessage.Text = errorMsg;
			if (clearPreview)
			{
				this.PreviewImage = null;
			}
			else
			{
                PreviewID key = new PreviewID(currentNode.ID, this.ContentLanguage);
                this.PreviewImage = PreviewCacheManager.GetPreview(key);
			}
		}

		public void ChangeZoomFactor(double zoomFactor)
		{
			PreviewImageScale.ScaleX = zoomFactor;
			PreviewImageScale.ScaleY = zoomFactor;
			// Applied before scrolling so ScrollableWidth and ScrollableHeight reflect the new
			// scale.
			layoutTransformer.ApplyLayoutTransform();

			// Centres the view, e.g. ScrollableWidth 800 gives a horizontal offset of 400.
			scrMainScroll.ScrollToHorizontalOffset(scrMainScroll.ScrollableWidth / 2);
			scrMainScroll.ScrollToVerticalOffset(scrMainScroll.ScrollableHeight / 2);
		}

        private void ZoomPreviewZoomValueChanged(double zoomFactor, int zoomSliderPosition)
		{
			this.ChangeZoomFactor(zoomFactor);
        }

		private void ScrollViewerMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// With Ctrl held, each wheel event moves the zoom by one step, whatever the size of
			// the delta.
			if (Keyboard.Modifiers == ModifierKeys.Control)
			{
				if (e.Delta < 0)
				{
					this.zoomPreview.ZoomFactor--;
				}
				else if (e.Delta > 0)
				{
					this.zoomPreview.ZoomFactor++;
				}
			}
			else
			{
				if (this.scrollProvider == null)
                {
					ScrollViewerAutomationPeer peer = (ScrollViewerAutomationPeer)FrameworkElementAutomationPeer.CreatePeerForElement((ScrollViewer)sender);
					if (peer != null)
					{
						this.scrollProvider = (IScrollProvider)peer.GetPattern(PatternInterface.Scroll);
					}
				}

				ScrollHelper.ScrollElement(this.scrollProvider, e);
			}

			// Marked handled in both branches so the scroll viewer does not also apply its own
			// wheel scrolling.
			e.Handled = true;
		}

        private void InitLanguage()
        {
            if (Localization != null && Localization.ContainsKey("/User Interface/Editor Control/Generate Preview"))
            {
                generatePreview.Content = Localization["/User Interface/Editor Control/Generate Preview"];
            }
        }

		private void ImageImageOpened(object sender, RoutedEventArgs e)
		{
			// The loading indicator stops on success here and on failure in ImageImageFailed.
			this.loading.Stop();
		}

		private void ImageImageFailed(object sender, ExceptionRoutedEventArgs e)
		{
			this.loading.Stop();
			if (this.showError)
			{
				this.errorMessage.Visibility = Visibility.Visible;
                this.errorMessage.Text = Localization["/Messages/Generate Preview Failed No Image"];
			}
		}

		private void GeneratePreviewClick(object sender, RoutedEventArgs e)
		{
			// ItemID reads CurrentNode, so a node must be set before this button is used.
			if (this.GeneratePreview != null && this.ItemID != Guid.Empty)
			{
				this.errorMessage.Visibility = Visibility.Collapsed;
				this.ClearValue(PreviewImageProperty);
				// Sends the global content language, not this control's ContentLanguage.
				this.GeneratePreview(this.ItemID, GlobalVariables.ContentLanguage);
			}
		}

		private void LangImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
        }

        private void SetStyles()
        {
            // Each "as Style" yields null if the skin entry is missing or not a Style.
            headerBorder.Style = SkinManager.UserSkin["RoundedHeaderBorderStyle"] as Style;
            footerBorder.Style = SkinManager.UserSkin["RoundedFooterBorderStyle"] as Style;
            generatePreview.Style = SkinManager.UserSkin["ButtonStyle"] as Style;
            errorMessage.Style = SkinManager.UserSkin["TextBlockStyle"] as Style;
            scrMainScroll.Style = SkinManager.UserSkin["ScrollViewerStyle"] as Style;
        }
    }
}
