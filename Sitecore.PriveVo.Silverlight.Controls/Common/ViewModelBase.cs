/*
 * Base class for view models; OnNotifyPropertyChanged raises PropertyChanged with the given
 * property name and does nothing while no handler is attached.
 */
using System.ComponentModel;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
	public class ViewModelBase : INotifyPropertyChanged
	{
		#region Implementation of INotifyPropertyChanged

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnNotifyPropertyChanged(string propertyName)
		{
			var propertyChanged = PropertyChanged;

			if (propertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}
