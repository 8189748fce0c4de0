using System.Windows.Media;
using System.Windows;

namespace Sitecore.PriveVo.Silverlight.Controls.PrintImageEditor
{
	/// <summary>
	/// Holds the image and size from before and after one crop. Nothing is checked, so unset images
	/// stay null and unset sizes stay 0 by 0.
	/// </summary>
	public class CropUndoRedoValues
	{
		/// <summary>
		/// Gets or sets the new crop image.
		/// </summary>
		/// <value>
		/// The new crop image.
		/// </value>
		public ImageSource NewCropImage { get; set; }

		/// <summary>
		/// Gets or sets the new size of the image.
		/// </summary>
		/// <value>
		/// The new size of the image.
		/// </value>
		public Size NewImageSize { get; set; }

		/// <summary>
		/// Gets or sets the old crop image.
		/// </summary>
		/// <value>
		/// The old crop image.
		/// </value>
		public ImageSource OldCropImage { get; set; }

		/// <summary>
		/// Gets or sets the size of the old image.
		/// </summary>
		/// <value>
		/// The size of the old image.
		/// </value>
		public Size OldImageSize { get; set; }
	}
}
