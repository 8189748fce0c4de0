/*
 * Minimal dialog content with no Enter action; closing it only raises OnClosing, which a host such
 * as PopUpControl uses to detach it and close the popup.
 */
using System.Windows.Controls;

using Sitecore.PriveVo.Models.Interfaces;
using Sitecore.PriveVo.Silverlight.Controls.Common;

namespace Sitecore.PriveVo.Silverlight.Controls
{
    public partial class RefreshControl : UserControl, IDialogControl
    {
        public UserControl ParentControl { get; set; }

        public event CloseHandler OnClosing;

        public RefreshControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Behaves exactly like Close: it raises OnClosing if anyone listens and does nothing
        /// otherwise.
        /// </summary>
        public void CloseRefresh()
        {
            if(OnClosing != null)
            {
                OnClosing();
            }
        }

        public void Close()
        {
            if(OnClosing != null)
            {
                OnClosing();
            }
        }

        public void OnEnter(){}
    }
}
