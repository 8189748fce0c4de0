/*
 * Polls a message queue of job reports and handles each report whose group of messages is
 * complete. For each such report it sends a notification email, saves the report as an indented
 * XML file, adds its jobs to a running Statistics.Xml tally, and forwards it to a FailedJobs queue
 * when it reports failures. StartLogging drives the loop and calls LogMessages, which runs these
 * steps in a fixed order on each message and then receives that message by Id from the Scheduled
 * queue. Each step parses the message body as XML on its own and catches its own exceptions,
 * passing them to WriteCatchToFile, so one failing step does not stop the others. The statistics
 * path shares one loaded XmlDocument across the per-job updaters, and these need
 * CreateStatisticsElements to add zeroed counters before the Update methods increment them.
 */
namespace Sitecore.PriveVo.DashBoardServer
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Messaging;
    using System.Net.Mail;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Holds the polling-loop state for one instance; the mail, file and XML helpers are static and
    /// share only the three configuration values read below.
    /// </summary>
    class TaskLogger
    {
        /// <summary>
        /// Read once from appSettings when the type is first used; a missing key leaves the field
        /// null, which makes Path.Combine throw in the file-writing methods, and they log or
        /// swallow that exception.
        /// </summary>
        static readonly string LogFolder = ConfigurationManager.AppSettings[ "PriveVo.DBServer.LogFolder" ];
        static readonly string Smtpclient = ConfigurationManager.AppSettings[ "PriveVo.DBServer.SMTPClient" ];
        /// <summary>
        /// Sender for every notification; EmailNotification builds a MailAddress from it, so a
        /// missing or malformed value makes that step throw, and the email is logged as failed
        /// instead of sent.
        /// </summary>
        static readonly string Emailfromaddress = ConfigurationManager.AppSettings[ "PriveVo.DBServer.FromEmailAddress" ];

        /// <summary>
        /// Appends a timestamp, the caller label and, when exc is given, its message and stack
        /// trace to a weekday-named log. It is also called with a null exception to write plain
        /// trace lines. Any error inside is swallowed, so a call from a catch block cannot throw
        /// again.
        /// </summary>
        public static void WriteCatchToFile( string fromFunction, Exception exc )
        {
            try
            {
                var logFolder = LogFolder;

                string fullPath;
                var logFilename = "DashBoardServer_Log_";

                // Naming by DayOfWeek gives seven rotating files, e.g. a call on a Monday writes
                // DashBoardServer_Log_Monday.txt; nothing here truncates them, so each file keeps
                // growing from week to week.
                fullPath = Path.Combine( logFolder, logFilename + DateTime.Now.Date.DayOfWeek + ".txt" );

                var file = new FileInfo( fullPath );
                if ( !file.Exists )
                {
                    file.Create().Close();
                }

                var streamwriter = File.AppendText( fullPath );
                streamwriter.WriteLine( DateTime.Now.ToString() );
                streamwriter.WriteLine( string.Format( "From {0}", fromFunction ) );
                if ( exc != null )
                {
                    streamwriter.WriteLine( exc.Message );
                    streamwriter.WriteLine( exc.StackTrace );
                }

                streamwriter.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// One queue helper per instance, shared by StartLogging, LogMessages and
        /// HandleFailedMessages.
        /// </summary>
        readonly MSMQFunctions msmqFunctions = new MSMQFunctions();

        /// <summary>
        /// Checked before each polling pass; StopRunning clears it, so the loop ends after the pass
        /// in progress has finished.
        /// </summary>
        bool running = true;

        /// <summary>
        /// Blocks the calling thread. It makes sure the Scheduled and FailedJobs queues exist, then
        /// runs LogMessages every 10 ms until StopRunning is called, so a caller that must keep
        /// working needs to run it on another thread.
        /// </summary>
        public void StartLogging()
        {
            this.msmqFunctions.CreateQueue( "Scheduled", false );
            this.msmqFunctions.CreateQueue( "FailedJobs", false );

            while ( running )
            {
                LogMessages();
                System.Threading.Thread.Sleep( 10 );
            }
        }

        public void StopRunning()
        {
            running = false;
        }

        /// <summary>
        /// Needs both Logging/ResponseType and Logging/Email somewhere in the body. Only the Email
        /// node is used further, but a missing ResponseType also stops the email, because the
        /// thrown exception goes to WriteCatchToFile.
        /// </summary>
        static void HandleResponse( Message message )
        {
            try
            {
                // A null XmlResolver stops the parser from fetching external DTDs or entities
                // named in the message body; every XmlDocument in this class is set up this way.
                var doc = new XmlDocument { XmlResolver = null };
                doc.LoadXml( ( string )message.Body );

                var typeNode = doc.SelectSingleNode( "//Logging/ResponseType" );
                if ( typeNode == null )
                {
                    throw new Exception( "XmlNode ResponseType == null" );
                }

                var emailNode = doc.SelectSingleNode( "//Logging/Email" );
                if ( emailNode == null )
                {
                    throw new Exception( "XmlNode Email == null" );
                }

                EmailNotification( emailNode );
            }
            catch ( Exception exc )
            {
                WriteCatchToFile( "HandleResponse", exc );
            }
        }

        /// <summary>
        /// Builds one message from the Email node (To, Subject, body, CC and BCC, in that order)
        /// and sends it through the SMTP host from appSettings. The To, CC and BCC helpers each
        /// need their child node, so an Email node lacking Address, CC or BCC throws here and no
        /// mail goes out. Subject may be absent.
        /// </summary>
        static void EmailNotification( XmlNode emailNode )
        {
            try
            {
                var mailSender = new MailAddress( Emailfromaddress );
                var mailmsg = new MailMessage();
                mailmsg.From = mailSender;
                SetMailToAddress( emailNode, mailmsg );
                var subjectNode = emailNode.SelectSingleNode( "Subject" );
                if ( subjectNode != null )
                {
                    mailmsg.Subject = subjectNode.InnerText;
                }

                SetMailBody( emailNode, mailmsg );
                SetMailCcAddress( emailNode, mailmsg );
                SetMailBccAddress( emailNode, mailmsg );
                var client = new SmtpClient( Smtpclient );
                client.Send( mailmsg );
            }
            catch ( Exception exc )
            {
                WriteCatchToFile( "EmailNotification", exc );
            }
        }

        static void SetMailToAddress( XmlNode emailnode, MailMessage mailmsg )
        {
            var addressNodes = emailnode.SelectSingleNode( "Address" ).InnerText;
            var addresses = addressNodes.Split( ';' );
            foreach ( string address in addresses )
            {
                if ( address.Trim() != string.Empty )
                {
                    mailmsg.To.Add( address );
                }
            }
        }

        /// <summary>
        /// Same semicolon rule as SetMailToAddress, applied to the CC node; an empty CC element
        /// adds no one, but a missing one throws to EmailNotification.
        /// </summary>
        static void SetMailCcAddress( XmlNode emailnode, MailMessage mailmsg )
        {
            var addressNodes = emailnode.SelectSingleNode( "CC" ).InnerText;
            var addresses = addressNodes.Split( ';' );
            foreach ( string address in addresses )
            {
                if ( address.Trim() != string.Empty )
                {
                    mailmsg.CC.Add( address );
                }
            }
        }

        /// <summary>
        /// Same semicolon rule for the BCC node; an empty element adds no one, a missing one throws
        /// to EmailNotification.
        /// </summary>
        static void SetMailBccAddress( XmlNode emailnode, MailMessage mailmsg )
        {
            var addressNodes = emailnode.SelectSingleNode( "BCC" ).InnerText;
            string[] addresses = addressNodes.Split( ';' );
            foreach ( var address in addresses )
            {
                if ( address.Trim() != string.Empty )
                {
                    mailmsg.Bcc.Add( address );
                }
            }
        }

        /// <summary>
        /// Builds the body from every Jobs/Job in the whole message, not only those under
        /// emailNode, because the XPath starts with //. Type picks HTML when it equals "HTML" in
        /// any letter case and plain text otherwise; a missing Type node throws into the catch
        /// below.
        /// </summary>
        static void SetMailBody( XmlNode emailnode, MailMessage mailmsg )
        {
            try
            {
                string mailtype = emailnode.SelectSingleNode( "Type" ).InnerText;
                if ( String.Compare( mailtype, "HTML", true ) == 0 )
                {
                    mailmsg.IsBodyHtml = true;
                }
                else
                {
                    mailmsg.IsBodyHtml = false;
                }

                // HTML bodies are wrapped in a body element set to Arial 10pt; plain-text bodies
                // start empty.
                var body = mailmsg.IsBodyHtml ? "<html><body style=\"font-family:Arial;font-size:10pt\">" : string.Empty;
                var jobNodes = emailnode.SelectNodes( "//Jobs/Job" );
                foreach ( XmlNode jobNode in jobNodes )
                {
                    // Jobs without a PluginInfo/OutputFile under their Result add nothing to the
                    // body.
                    var publishResultNode = jobNode.SelectSingleNode( ".//Result/DBPublishResult/PluginInfo/OutputFile" );
                    if ( publishResultNode == null )
                    {
                        continue;
                    }

                    foreach ( XmlNode resultNode in publishResultNode.ChildNodes )
                    {
                        // A ZipLink child becomes a "Download zip" anchor; in plain-text mode the
                        // same anchor markup is kept and only a newline is added after it.
                        if ( resultNode.Name.CompareTo( "ZipLink" ) == 0 )
                        {
                            var link = string.Format( "<A href=\"{0}\">{1}</A><BR/><BR/>", resultNode.InnerText, "Download zip" );
                            body += mailmsg.IsBodyHtml ? link : link + "\n";
                        }
                        else if ( resultNode.Name.CompareTo( "Link" ) == 0 )
                        {
                            var pos = resultNode.InnerText.LastIndexOf( "." );
                            var extension = string.Empty;

                            if ( pos > 0 )
                            {
                                extension = " "
                                            + resultNode.InnerText.Substring( pos + 1 );
                            }

                            var link = string.Format( "<A href=\"{0}\">{1}</A><BR/><BR/>", resultNode.InnerText, "Download" + extension );
                            body += mailmsg.IsBodyHtml ? link : link + "\n";
                        }
                        else
                        {
                            // Any other child is copied in. In HTML mode, a CDATA node, or an
                            // element whose first child is CDATA, adds its raw text, so HTML
                            // stored inside it reaches the body as markup; other elements add
                            // their inner XML. Plain-text mode adds InnerText plus a newline.
                            if ( mailmsg.IsBodyHtml )
                            {
                                if ( resultNode.NodeType == XmlNodeType.CDATA )
                                {
                                    body += resultNode.InnerText;
                                }
                                else if ( resultNode.HasChildNodes && resultNode.ChildNodes[ 0 ].NodeType == XmlNodeType.CDATA )
                                {
                                    body += ( ( XmlCDataSection )resultNode.ChildNodes[ 0 ] ).Data;
                                }
                                else
                                {
                                    body += resultNode.InnerXml;
                                }
                            }
                            else
                            {
                                body += resultNode.InnerText + "\n";
                            }
                        }
                    }
                }

                body += mailmsg.IsBodyHtml ? "</body></html>" : string.Empty;
                mailmsg.Body = body;
            }
            catch ( Exception exc )
            {
                WriteCatchToFile( "SetMailBody", exc );
                // On failure the body becomes the exception text wrapped in HTML tags, and
                // EmailNotification goes on to add CC and BCC and send the mail with this content.
                mailmsg.Body = "<html><body><p>"
                               + exc.Message
                               + "<br/>"
                               + exc.StackTrace
                               + "<br/>"
                               + exc.InnerException
                               + "</p></body></html>";
            }
        }

        /// <summary>
        /// Parses an XML string again and writes it back indented by three spaces per level, so the
        /// saved message file is readable; malformed input throws to the caller.
        /// </summary>
        static string OutputXmlLayout( string strSource )
        {
            var retXml = new StringBuilder();
            using ( var strWriter = new StringWriter( retXml ) )
            {
                var writer = new XmlTextWriter( strWriter )
                {
                    Indentation = 3, Formatting = Formatting.Indented,
                };
                var doc = new XmlDocument { XmlResolver = null };
                doc.LoadXml( strSource );
                doc.Save( writer );

                writer.Flush();
                writer.Close();
                
            }

            return retXml.ToString();
        }

        /// <summary>
        /// Returns the first child matching elementName whose attribute equals value by exact,
        /// case-sensitive comparison, or null when none does. The Update*Stats methods use it to
        /// find a keyed node before creating one.
        /// </summary>
        static XmlNode FindChildByAttribute( XmlNode parentNode, string elementName, string attributeName, string value )
        {
            foreach ( XmlNode child in parentNode.SelectNodes( elementName ) )
            {
                var attr = child.Attributes != null ? child.Attributes[ attributeName ] : null;
                if ( attr != null && attr.Value == value )
                {
                    return child;
                }
            }

            return null;
        }

        /// <summary>
        /// Removes the characters &lt; &gt; : " / \ | one at a time until none remain, e.g.
        /// "Sales/Q1:A" becomes "SalesQ1A".
        /// </summary>
        static string RemoveInvalidChars( string filename )
        {
            var nPos = filename.IndexOfAny( new[] { '<', '>', ':', '"', '/', '\\', '|' } );
            while ( nPos != -1 )
            {
                filename = filename.Remove( nPos, 1 );
                nPos = filename.IndexOfAny( new[] { '<', '>', ':', '"', '/', '\\', '|' } );
            }

            return filename;
        }

        /// <summary>
        /// Forwards the message to FailedJobs when FailedMsgs is above zero, or when the body has
        /// no FailedMsgs node at all. A value of "0" means nothing is forwarded; text that is not a
        /// number throws and is logged, and nothing is forwarded.
        /// </summary>
        void HandleFailedMessages( Message message )
        {
            try
            {
                var doc = new XmlDocument { XmlResolver = null };
                doc.LoadXml( ( string )message.Body );
                var failMesgs = doc.SelectSingleNode( "//FailedMsgs" );
                var hasFailedMsgs = true;
                if ( failMesgs != null )
                {
                    hasFailedMsgs = Convert.ToInt32( failMesgs.InnerText ) > 0;
                }

                if ( hasFailedMsgs )
                {
                    // The document element's OuterXml is written, so any XML declaration in the
                    // original body is not carried over to FailedJobs.
                    this.msmqFunctions.WriteMessage( "FailedJobs", 0, doc.DocumentElement.OuterXml );
                }
            }
            catch ( Exception exc )
            {
                WriteCatchToFile( "HandleFailedMessages", exc );
            }
        }

        /// <summary>
        /// One polling pass: reads all messages on Scheduled and, for those CheckGroupFinished
        /// accepts, runs the email, file, statistics and failed-job steps, then receives the
        /// message by Id. The steps catch their own errors, so a step that fails does not prevent
        /// the receive. Messages not yet finished are skipped, so a later pass looks at them again.
        /// </summary>
        void LogMessages()
        {
            try
            {
                // An error from the queue calls ends this pass with nothing logged; the loop in
                // StartLogging simply runs the next pass.
                var messageList = this.msmqFunctions.GetAllMessages( "Scheduled" );
                foreach ( Message message in messageList )
                {
                    if ( CheckGroupFinished( message ) )
                    {
                        HandleResponse( message );
                        WriteMessageToFile( message );
                        UpdateStatistics( message );
                        this.HandleFailedMessages( message );
                        this.msmqFunctions.RecieveMessageByID( "Scheduled", message.Id );
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Treats a group as finished once the succeeded and failed counts together reach the
        /// total: TotalMsgs 5, FailedMsgs 1 and SucceededMsgs 4 give 5 &gt;= 5, so true; 2 and 2
        /// give 4, so false. A missing node or a count that is not a number throws, is logged, and
        /// leaves the result false, so that message never passes this check.
        /// </summary>
        bool CheckGroupFinished( Message msg )
        {
            var finished = false;
            try
            {
                var doc = new XmlDocument { XmlResolver = null };
                doc.LoadXml( ( string )msg.Body );
                var totalMsgsNode = doc.SelectSingleNode( "//TotalMsgs" );
                var totalMsgs = Convert.ToInt32( totalMsgsNode.InnerText, 10 );
                var failedMsgsNode = doc.SelectSingleNode( "//FailedMsgs" );
                var failedMsgs = Convert.ToInt32( failedMsgsNode.InnerText, 10 );
                var succeedMsgsNode = doc.SelectSingleNode( "//SucceededMsgs" );
                var succeedMsgs = Convert.ToInt32( succeedMsgsNode.InnerText, 10 );
                if ( ( succeedMsgs + failedMsgs ) >= totalMsgs )
                {
                    finished = true;
                }
            }
            catch ( Exception exc )
            {
                WriteCatchToFile( "CheckGroupFinished", exc );
            }

            return finished;
        }

        /// <summary>
        /// Saves the message, indented, as &lt;Groupname&gt;.xml in the log folder, replacing any
        /// earlier file for the same name; a missing Groupname node throws and is logged.
        /// </summary>
        void WriteMessageToFile( Message msg )
        {
            try
            {
                var doc = new XmlDocument { XmlResolver = null };
                doc.LoadXml( ( string )msg.Body );
                var groupName = doc.SelectSingleNode( "//Groupname" ).InnerText;
                // Because characters are removed rather than replaced, group names such as "A/B"
                // and "AB" map to the same file, and the later message overwrites the earlier one.
                var filename = RemoveInvalidChars( groupName ) + ".xml";

                filename = Path.Combine( LogFolder, filename );
                var messageString = OutputXmlLayout( doc.OuterXml );
                // Encoding.Unicode writes UTF-16 little-endian with a byte order mark; false means
                // an existing file is replaced, not appended to.
                using ( var writer = new StreamWriter( filename, false, System.Text.Encoding.Unicode ) )
                {
                    writer.Write( messageString );
                }
            }
            catch ( Exception exc )
            {
                WriteCatchToFile( "WriteMessageToFile", exc );
            }
        }

        /// <summary>
        /// Loads Statistics.Xml, applies the four per-job updaters to every Jobs/Job in the
        /// message, then saves the file once. Username and Company are required: if either node is
        /// missing, the exception skips all updates and the save for this message.
        /// </summary>
        void UpdateStatistics( Message message )
        {
            try
            {
                var filename = "Statistics.Xml";
                filename = Path.Combine( LogFolder, filename );

                var fileinfo = new FileInfo( filename );
                if ( !fileinfo.Exists )
                {
                    // Writes a standalone declaration and an empty Statistics element, so the Load
                    // below and the //Statistics lookups in the updaters find a root.
                    var genWriter = new XmlTextWriter( filename, Encoding.UTF8 );
                    genWriter.WriteStartDocument( true );
                    genWriter.WriteStartElement( "Statistics" );
                    genWriter.WriteEndElement();
                    genWriter.Close();
                }

                var xmlDoc = new XmlDocument { XmlResolver = null };
                xmlDoc.Load( filename );

                var msgDoc = new XmlDocument { XmlResolver = null };
                msgDoc.LoadXml( ( string )message.Body );
                var userNode = msgDoc.SelectSingleNode( "//Userinfo/Username" );
                var username = userNode.InnerText;
                var companyNode = msgDoc.SelectSingleNode( "//Userinfo/Company" );
                var company = companyNode.InnerText;

                var jobNodeList = msgDoc.SelectNodes( "//Jobs/Job" );
                // Each updater catches its own errors, so a job that breaks one category still
                // updates the others, and the save below still runs.
                foreach ( XmlNode jobNode in jobNodeList )
                {
                    this.UpdatePluginStats( xmlDoc, jobNode );
                    this.UpdateServiceStats( xmlDoc, jobNode );
                    this.UpdateUsersStats( xmlDoc, jobNode, company, username );
                    this.UpdateQueueStats( xmlDoc, jobNode );
                }

                xmlDoc.Save( filename );
            }
            catch ( Exception exc )
            {
                WriteCatchToFile( "UpdateStatistics", exc );
            }
        }

        /// <summary>
        /// Keys plugin statistics by the Value of the job's Param with Type='Method', creating
        /// Plug-Ins and a Plug-In with that Method attribute when they are absent. It then adds
        /// zeroed counters and updates them. A job lacking that Param throws and is logged, and
        /// plugin statistics stay unchanged.
        /// </summary>
        void UpdatePluginStats( XmlDocument xmlDoc, XmlNode jobNode )
        {
            try
            {
                var methodNode = jobNode.SelectSingleNode( "Params/Param[@Type='Method']" );
                var method = methodNode.Attributes[ "Value" ].Value;
                var statisticsNode = xmlDoc.SelectSingleNode( "//Statistics" );
                if ( statisticsNode == null )
                {
                    return;
                }

                var pluginsNode = statisticsNode.SelectSingleNode( "Plug-Ins" );
                if ( pluginsNode == null )
                {
                    var newPlugins = xmlDoc.CreateElement( "Plug-Ins" );
                    pluginsNode = statisticsNode.AppendChild( newPlugins );
                    if ( pluginsNode == null )
                    {
                        return;
                    }
                }

                var methodNode2 = FindChildByAttribute( pluginsNode, "Plug-In", "Method", method );
                if ( methodNode2 == null )
                {
                    var newPlugin = xmlDoc.CreateElement( "Plug-In" );
                    var newAttr = xmlDoc.CreateAttribute( "Method" );
                    newAttr.InnerText = method;
                    newPlugin.Attributes.Append( newAttr );
                    methodNode2 = pluginsNode.AppendChild( newPlugin );
                    if ( methodNode2 == null )
                    {
                        return;
                    }
                }

                // CreateStatisticsElements must run first, because UpdateStatisticsElements reads
                // JobCount and the time nodes without creating them.
                this.CreateStatisticsElements( methodNode2 );
                this.UpdateStatisticsElements( methodNode2, jobNode );
            }
            catch ( Exception exc )
            {
                WriteCatchToFile( "UpdatePluginStats", exc );
            }
        }

        void UpdateServiceStats( XmlDocument xmlDoc, XmlNode jobNode )
        {
            try
            {
                var serviceName = jobNode.SelectSingleNode( "ServiceInfo/Name" ).InnerText;
                var statisticsNode = xmlDoc.SelectSingleNode( "//Statistics" );

                if ( statisticsNode == null )
                {
                    return;
                }

                var servicesNode = statisticsNode.SelectSingleNode( "Services" );
                if ( servicesNode == null )
                {
                    var newServices = xmlDoc.CreateElement( "Services" );
                    servicesNode = statisticsNode.AppendChild( newServices );
                    if ( servicesNode == null )
                    {
                        return;
                    }
                }

                var serviceNode = FindChildByAttribute( servicesNode, "Service", "Name", serviceName );
                if ( serviceNode == null )
                {
                    var newService = xmlDoc.CreateElement( "Service" );
                    var newAttr = xmlDoc.CreateAttribute( "Name" );
                    newAttr.InnerText = serviceName;
                    newService.Attributes.Append( newAttr );
                    serviceNode = servicesNode.AppendChild( newService );
                    if ( serviceNode == null )
                    {
                        return;
                    }
                }

                this.CreateStatisticsElements( serviceNode );
                this.UpdateStatisticsElements( serviceNode, jobNode );
            }
            catch ( Exception exc )
            {
                WriteCatchToFile( "UpdateServiceStats", exc );
            }
        }

        void UpdateUsersStats( XmlDocument xmlDoc, XmlNode jobNode, string company, string username )
        {
            try
            {
                var statisticsNode = xmlDoc.SelectSingleNode( "//Statistics" );
                if ( statisticsNode == null )
                {
                    return;
                }

                //
                // Companies
                //
                var companysNode = statisticsNode.SelectSingleNode( "Companys" );
                if ( companysNode == null )
                {
                    var newCompanys = xmlDoc.CreateElement( "Companys" );
                    companysNode = statisticsNode.AppendChild( newCompanys );
                    if ( companysNode == null )
                    {
                        return;
                    }
                }

                var companyNode = FindChildByAttribute( companysNode, "Company", "Name", company );
                if ( companyNode == null )
                {
                    var newCompany = xmlDoc.CreateElement( "Company" );
                    var newAttr = xmlDoc.CreateAttribute( "Name" );
                    newAttr.InnerText = company;
                    newCompany.Attributes.Append( newAttr );
                    companyNode = companysNode.AppendChild( newCompany );
                    if ( companyNode == null )
                    {
                        return;
                    }
                }

                //
                // Users
                //
                var usersNode = companyNode.SelectSingleNode( "Users" );
                if ( usersNode == null )
                {
                    var newUsers = xmlDoc.CreateElement( "Users" );
                    usersNode = companyNode.AppendChild( newUsers );
                    if ( usersNode == null )
                    {
                        return;
                    }
                }

                var userNode = FindChildByAttribute( usersNode, "User", "Name", username );
                if ( userNode == null )
                {
                    var newUser = xmlDoc.CreateElement( "User" );
                    var newAttr = xmlDoc.CreateAttribute( "Name" );
                    newAttr.InnerText = username;
                    newUser.Attributes.Append( newAttr );
                    userNode = usersNode.AppendChild( newUser );
                    if ( userNode == null )
                    {
                        return;
                    }
                }

                this.CreateStatisticsElements( userNode );
                this.UpdateStatisticsElements( userNode, jobNode );
            }
            catch ( Exception exc )
            {
                WriteCatchToFile( "UpdateUserStats", exc );
            }
        }

        /// <summary>
        /// Counts one job against parentNode. JobCount goes up by one, then NrSucceeded goes up
        /// when DBPublishResult/Message reads "success" in any letter case, otherwise NrFailed
        /// does; a missing Message counts as a failure. The job's duration is then added to
        /// TotalTime and checked against ShortestTime and LongestTime.
        /// </summary>
        void UpdateStatisticsElements( XmlNode parentNode, XmlNode jobNode )
        {
            var converter = new Converter();
            try
            {
                // These trace lines go to the weekday log through WriteCatchToFile with a null
                // exception, so they sit among the logged errors.
                WriteCatchToFile( "<TraceMarker/> UpdateStatisticsElements: 819", null );

                // The leading // searches the whole document that jobNode belongs to, not just
                // jobNode's subtree, and takes the first match in document order.
                var serviceTypeNode = jobNode.SelectSingleNode( "//Params/Param[@Type='ServiceType']/@Value" );
                var imageProcessingService = false;
                if ( serviceTypeNode != null )
                {
                    WriteCatchToFile( "serviceType: " + serviceTypeNode.InnerText, null );
                    imageProcessingService = String.Compare( serviceTypeNode.InnerText, "ImageProcessingService", true ) == 0;
                }

                var succeeded = false;
                WriteCatchToFile( "imageProcessingService: ? " + imageProcessingService.ToString(), null );
                var messageNode = jobNode.SelectSingleNode( ".//Result/DBPublishResult/Message" );
                if ( messageNode != null )
                {
                    succeeded = String.Compare( messageNode.InnerText, "success", true ) == 0;
                }

                WriteCatchToFile( "succeeded: ? " + succeeded.ToString(), null );
                // The duration comes from the plugin's start and end stamps, each passed through
                // Converter.ConvertToUniversalTime before Convert.ToDateTime. If either stamp is
                // missing, the job still counts but adds zero time.
                var startDTNode = jobNode.SelectSingleNode( ".//Result/DBPublishResult/PluginInfo/PluginStart" );
                var endDTNode = jobNode.SelectSingleNode( ".//Result/DBPublishResult/PluginInfo/PluginEnd" );
                var processTime = TimeSpan.Zero;

                if ( startDTNode != null && endDTNode != null )
                {
                    var startDT = Convert.ToDateTime( converter.ConvertToUniversalTime( startDTNode.InnerText ) );
                    var endDT = Convert.ToDateTime( converter.ConvertToUniversalTime( endDTNode.InnerText ) );
                    processTime = endDT.Subtract( startDT );
                }
                else
                {
                    WriteCatchToFile( "UpdateStatisticsElements: startDTNode AND/OR endDTNode is null", null );
                }

                var jobcountNode = parentNode.SelectSingleNode( "JobCount" );

                // JobCount must already exist, which CreateStatisticsElements ensures when it is
                // called first; otherwise the null node throws here before any counter changes.
                WriteCatchToFile( "jobcountNode: " + jobcountNode.InnerText, null );
                var count = Convert.ToInt32( jobcountNode.InnerText ) + 1;
                jobcountNode.InnerText = count.ToString();
                WriteCatchToFile( "jobcountNode: " + jobcountNode.InnerText, null );
                if ( succeeded )
                {
                    var nrsuccessNode = parentNode.SelectSingleNode( "NrSucceeded" );
                    WriteCatchToFile( "nrSuccessNode: " + nrsuccessNode.InnerText, null );
                    var nr = Convert.ToInt32( nrsuccessNode.InnerText ) + 1;
                    nrsuccessNode.InnerText = nr.ToString();
                    WriteCatchToFile( "nrSuccessNode: " + nrsuccessNode.InnerText, null );
                }
                else
                {
                    var nrfailedNode = parentNode.SelectSingleNode( "NrFailed" );
                    var nr = Convert.ToInt32( nrfailedNode.InnerText ) + 1;
                    nrfailedNode.InnerText = nr.ToString();
                }

                var totalTimeNode = parentNode.SelectSingleNode( "TotalTime" );
                var shortestTimeNode = parentNode.SelectSingleNode( "ShortestTime" );
                var longestTimeNode = parentNode.SelectSingleNode( "LongestTime" );

                // Times are stored in TimeSpan's default text form, e.g. "00:00:00" at first and
                // "00:01:30.5000000" after 90.5 seconds are added, and parsed back on the next
                // update.
                var totalTime = TimeSpan.Parse( totalTimeNode.InnerText );
                var shortestTime = TimeSpan.Parse( shortestTimeNode.InnerText );
                var longestTime = TimeSpan.Parse( longestTimeNode.InnerText );

                totalTime = totalTime.Add( processTime );
                totalTimeNode.InnerText = totalTime.ToString();

                // Zero in ShortestTime means no duration has been recorded, so the next job sets
                // it whatever its length. After that, only a shorter non-zero duration replaces
                // it: a stored 00:00:05 and a 3-second job give 00:00:03, while a zero-length job
                // leaves it as it is.
                if ( shortestTime.CompareTo( TimeSpan.Zero ) == 0 )
                {
                    shortestTimeNode.InnerText = processTime.ToString();
                }
                else if ( processTime.CompareTo( shortestTime ) < 0 )
                {
                    if ( processTime.CompareTo( TimeSpan.Zero ) != 0 )
                    {
                        shortestTimeNode.InnerText = processTime.ToString();
                    }
                }

                // LongestTime starts at zero, so any positive duration replaces it on the first
                // job.
                if ( processTime.CompareTo( longestTime ) > 0 )
                {
                    longestTimeNode.InnerText = processTime.ToString();
                }
            }
            catch ( Exception exc )
            {
                WriteCatchToFile( "UpdateStatisticsElements", exc );
            }
        }

        /// <summary>
        /// Adds whichever of JobCount, NrSucceeded and NrFailed ("0") and TotalTime, ShortestTime
        /// and LongestTime ("00:00:00") parentNode lacks, and leaves existing values untouched, so
        /// calls for later jobs change nothing.
        /// </summary>
        void CreateStatisticsElements( XmlNode parentNode )
        {
            try
            {
                const string ZERO = "0";
                const string ZEROTIME = "00:00:00";

                // New elements are created from the node's own document so that they can be
                // appended to it.
                var doc = parentNode.OwnerDocument;

                var jobcountNode = parentNode.SelectSingleNode( "JobCount" );
                if ( jobcountNode == null )
                {
                    var newJobCount = doc.CreateElement( "JobCount" );
                    newJobCount.InnerText = ZERO;
                    parentNode.AppendChild( newJobCount );
                }

                var nrsucceededNode = parentNode.SelectSingleNode( "NrSucceeded" );
                if ( nrsucceededNode == null )
                {
                    var newNrSucceeded = doc.CreateElement( "NrSucceeded" );
                    newNrSucceeded.InnerText = ZERO;
                    parentNode.AppendChild( newNrSucceeded );
                }

                var nrfailedNode = parentNode.SelectSingleNode( "NrFailed" );
                if ( nrfailedNode == null )
                {
                    var newNrFailed = doc.CreateElement( "NrFailed" );
                    newNrFailed.InnerText = ZERO;
                    parentNode.AppendChild( newNrFailed );
                }

                var totalTimeNode = parentNode.SelectSingleNode( "TotalTime" );
                if ( totalTimeNode == null )
                {
                    var newTotalTime = doc.CreateElement( "TotalTime" );
                    newTotalTime.InnerText = ZEROTIME;
                    parentNode.AppendChild( newTotalTime );
                }

                var shortestTimeNode = parentNode.SelectSingleNode( "ShortestTime" );
                if ( shortestTimeNode == null )
                {
                    var newShortestTime = doc.CreateElement( "ShortestTime" );
                    newShortestTime.InnerText = ZEROTIME;
                    parentNode.AppendChild( newShortestTime );
                }

                var longestTimeNode = parentNode.SelectSingleNode( "LongestTime" );
                if ( longestTimeNode == null )
                {
                    var newLongestTime = doc.CreateElement( "LongestTime" );
                    newLongestTime.InnerText = ZEROTIME;
                    parentNode.AppendChild( newLongestTime );
                }
            }
            catch ( Exception exc )
            {
                WriteCatchToFile( "CreateStatisticsElements", exc );
            }
        }

        /// <summary>
        /// Queue statistics are keyed by the Value of the job's ServiceType Param, read relative to
        /// jobNode; a job without that Param throws and is logged.
        /// </summary>
        void UpdateQueueStats( XmlDocument xmlDoc, XmlNode jobNode )
        {
            try
            {
                var queueTypeNode = jobNode.SelectSingleNode( "Params/Param[@Type='ServiceType']" );

                var queueName = queueTypeNode.Attributes[ "Value" ].InnerText;
                var statisticsNode = xmlDoc.SelectSingleNode( "//Statistics" );
                if ( statisticsNode == null )
                {
                    return;
                }

                var queuesNode = statisticsNode.SelectSingleNode( "Queues" );
                if ( queuesNode == null )
                {
                    var newQueues = xmlDoc.CreateElement( "Queues" );
                    queuesNode = statisticsNode.AppendChild( newQueues );
                    if ( queuesNode == null )
                    {
                        return;
                    }
                }

                var queueNode = FindChildByAttribute( queuesNode, "Queue", "Name", queueName );
                if ( queueNode == null )
                {
                    var newQueue = xmlDoc.CreateElement( "Queue" );
                    var newAttr = xmlDoc.CreateAttribute( "Name" );
                    newAttr.InnerText = queueName;
                    newQueue.Attributes.Append( newAttr );
                    queueNode = queuesNode.AppendChild( newQueue );
                    if ( queueNode == null ) return;
                }

                this.CreateStatisticsElements( queueNode );
                // Calls UpdateQueueElements rather than UpdateStatisticsElements, so queue timings
                // come from ServiceInfo Start and End instead of the plugin stamps.
                this.UpdateQueueElements( queueNode, jobNode );
            }
            catch ( Exception exc )
            {
                WriteCatchToFile( "UpdateQueueStats", exc );
            }
        }

        /// <summary>
        /// Same counting and timing rules as UpdateStatisticsElements, but the duration is
        /// ServiceInfo/End minus ServiceInfo/Start, parsed directly with Convert.ToDateTime. Those
        /// nodes are read first, so a job lacking either of them throws before any counter changes.
        /// </summary>
        void UpdateQueueElements( XmlNode queueNode, XmlNode jobNode )
        {
            try
            {
                var serviceinfoNode = jobNode.SelectSingleNode( "ServiceInfo" );
                var startDT = Convert.ToDateTime( serviceinfoNode.SelectSingleNode( "Start" ).InnerText );
                var endDT = Convert.ToDateTime( serviceinfoNode.SelectSingleNode( "End" ).InnerText );
                var processTime = endDT.Subtract( startDT );

                WriteCatchToFile( "<TraceMarker/> UpdateQueueElements: 983", null );
                XmlNode serviceTypeNode = null;
                // As in UpdateStatisticsElements, the leading // searches the whole owning
                // document, not only this job.
                serviceTypeNode = jobNode.SelectSingleNode( "//Params/Param[@Type='ServiceType']/@Value" );
                var imageProcessingService = false;
                if ( serviceTypeNode != null )
                {
                    WriteCatchToFile( "serviceType: " + serviceTypeNode.InnerText, null );
                    imageProcessingService = String.Compare( serviceTypeNode.InnerText, "ImageProcessingService", true ) == 0;
                }

                var succeeded = false;

                var messageNode = jobNode.SelectSingleNode( ".//Result/DBPublishResult/Message" );
                if ( messageNode != null )
                {
                    succeeded = String.Compare( messageNode.InnerText, "success", true ) == 0;
                }

                var jobcountNode = queueNode.SelectSingleNode( "JobCount" );
                var count = Convert.ToInt32( jobcountNode.InnerText ) + 1;
                jobcountNode.InnerText = count.ToString();
                if ( succeeded )
                {
                    var nrsuccessNode = queueNode.SelectSingleNode( "NrSucceeded" );
                    var nr = Convert.ToInt32( nrsuccessNode.InnerText ) + 1;
                    nrsuccessNode.InnerText = nr.ToString();
                }
                else
                {
                    var nrfailedNode = queueNode.SelectSingleNode( "NrFailed" );
                    var nr = Convert.ToInt32( nrfailedNode.InnerText ) + 1;
                    nrfailedNode.InnerText = nr.ToString();
                }

                var totalTimeNode = queueNode.SelectSingleNode( "TotalTime" );
                var shortestTimeNode = queueNode.SelectSingleNode( "ShortestTime" );
                var longestTimeNode = queueNode.SelectSingleNode( "LongestTime" );

                var totalTime = TimeSpan.Parse( totalTimeNode.InnerText );
                var shortestTime = TimeSpan.Parse( shortestTimeNode.InnerText );
                var longestTime = TimeSpan.Parse( longestTimeNode.InnerText );

                totalTime = totalTime.Add( processTime );
                totalTimeNode.InnerText = totalTime.ToString();

                // Same shortest-time rule as UpdateStatisticsElements: zero means no duration yet,
                // and after that only a shorter non-zero duration replaces the stored value.
                if ( shortestTime.CompareTo( TimeSpan.Zero ) == 0 )
                {
                    shortestTimeNode.InnerText = processTime.ToString();
                }
                else if ( processTime.CompareTo( shortestTime ) < 0 )
                {
                    if ( processTime.CompareTo( TimeSpan.Zero ) != 0 )
                    {
                        shortestTimeNode.InnerText = processTime.ToString();
                    }
                }

                if ( processTime.CompareTo( longestTime ) > 0 )
                {
                    longestTimeNode.InnerText = processTime.ToString();
                }
            }
            catch ( Exception exc )
            {
                WriteCatchToFile( "UpdateQueueElements", exc );
            }
        }
    }
}
