namespace Sitecore.PriveVo.WebServices.Proxy
{
    /// <summary>
    /// All members are static, so one set of values is shared by the whole process.
    /// </summary>
    public class Settings
    {
        /// <summary> 
        /// Gets/sets timeout while services are waiting to receive/send, in minutes. 
        /// </summary> 
        public static int SendReceiveTimeout
        {
            get { return sendReceiveTimeout; }
            // No validation: zero or negative minutes are stored as given.
            set { sendReceiveTimeout = value; }
        }

        /// <summary>
        /// The service addresses are null until assigned.
        /// </summary>
        public static string MediaServiceAddress { get; set; }

        public static string FileServiceAddress { get; set; }

        public static string DesktopServiceAddress{ get; set; }

        public static string PrintServiceAddress { get; set; }

        /// <summary> 
        /// Gets/sets timeout while services are opening/closing, in minutes. 
        /// </summary> 
        public static int OpenCloseTimeout
        {
            get { return openCloseTimeout; }
            set { openCloseTimeout = value; }
        }
        
        #region Local fields

        /// <summary>
        /// Time out while services are waiting to receive/send, in minutes.
        /// </summary>
        private static int sendReceiveTimeout = 30;

        /// <summary>
        /// Time out while services are opening/closing, in minutes.
        /// </summary>
        private static int openCloseTimeout = 30;
        #endregion
    }
}
