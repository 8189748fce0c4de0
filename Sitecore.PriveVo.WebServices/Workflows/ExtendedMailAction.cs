namespace Sitecore.PriveVo.WebServices.Workflows
{
    using NVelocity;
    using NVelocity.App;
    using NVelocity.Exception;
    using Sitecore.Data;
    using Sitecore.Data.Items;
    using Sitecore.Data.Managers;
    using Sitecore.Diagnostics;
    using Sitecore.Globalization;
    using Logging;
    using Security.AccessControl;
    using Security.Accounts;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net.Mail;
    using Sitecore.Workflows;
    using Sitecore.Workflows.Simple;

    /// <summary>
    /// The extended mail action.
    /// </summary>
    public class ExtendedMailAction
    {
        #region Fields

        /// <summary>
        /// The velocity context.
        /// </summary>
        private VelocityContext velocityContext;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedMailAction" /> class.
        /// </summary>
        public ExtendedMailAction()
        {
            // Initializes the static NVelocity engine, which must be ready before
            // Velocity.Evaluate runs in ProcessValue. It is called again for every new instance.
            Velocity.Init();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Process the workflow pipeline arguments.
        /// </summary>
        /// <param name="args">
        /// The workflow pipeline arguments.
        /// </param>
        public virtual void Process(WorkflowPipelineArgs args)
        {
            // The context must be built before any field is processed, because the templates in
            // To, From, Subject and Message read from it. It is rebuilt on every call and kept in
            // an instance field.
            this.CreateContext(args);

            Item workflowEvent = args.ProcessorItem.InnerItem;

            var message = new MailMessage();

            // MailAddressCollection.Add accepts several addresses separated by commas. An empty
            // processed value makes Add throw, and the mail is not sent.
            message.To.Add(this.ProcessFieldValue("To", workflowEvent));
            // The MailAddress constructor throws when the processed From value is empty or not a
            // valid address.
            message.From = new MailAddress(this.ProcessFieldValue("From", workflowEvent));
            message.Subject = this.ProcessFieldValue("Subject", workflowEvent);
            message.Body = this.ProcessFieldValue("Message", workflowEvent);

            var client = new SmtpClient(workflowEvent["mail server"]);

            client.Send(message);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the velocity context.
        /// </summary>
        /// <param name="args">
        /// The workflow pipeline arguments.
        /// </param>
        protected virtual void CreateContext(WorkflowPipelineArgs args)
        {
            this.velocityContext = new VelocityContext();

            this.PopulateContext(args);
        }

        /// <summary>
        /// Populates the velocity context with standard items.
        /// </summary>
        /// <param name="args">
        /// The arguments.
        /// </param>
        protected virtual void PopulateContext(WorkflowPipelineArgs args)
        {
            // These keys are the variable names templates use, such as $item or $nextState.
            // Renaming a key breaks templates that refer to it.
            this.velocityContext.Put("args", args);
            this.velocityContext.Put("item", args.DataItem);
            this.velocityContext.Put("processor", args.ProcessorItem);
            this.velocityContext.Put("user", Sitecore.Context.User);
            // history and state are null when the data item or its State is null, so templates
            // must allow for missing values.
            this.velocityContext.Put("history", GetHistory(args));
            this.velocityContext.Put("state", GetState(args));
            this.velocityContext.Put("nextState", this.GetNextState(args));
            this.velocityContext.Put("site", Sitecore.Context.Site);
            // DateTime.Now is the server's local time.
            this.velocityContext.Put("time", DateTime.Now);
            this.velocityContext.Put("comment", args.Comments);
        }

        /// <summary>
        /// Process a value using velocity.
        /// </summary>
        /// <param name="value">
        /// The value for processing.
        /// </param>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns>
        /// The processed value.
        /// </returns>
        protected virtual string ProcessValue(string value, Item item)
        {
            var writer = new StringWriter();

            try
            {
                // "Extended mail action" is only the log tag NVelocity uses in its own messages.
                Velocity.Evaluate(this.velocityContext, writer, "Extended mail action", value);
            }
            catch (ParseErrorException ex)
            {
                // Only parse errors are caught. The text written before the error, which may be
                // empty, is still returned. Other evaluation exceptions reach the caller.
                Log.Error(String.Format("Error parsing template for the {0} item \n {1}", item.Paths.Path, ex), this);
            }

            return writer.GetStringBuilder().ToString();
        }

        /// <summary>
        /// Return the next state from Workflow Command item.
        /// </summary>
        /// <param name="args">
        /// Workflow pipeline arguments.
        /// </param>
        /// <returns>
        /// The next workflow state from the configuration item.
        /// </returns>
        protected string GetNextState(WorkflowPipelineArgs args)
        {
            // The "Next State" field is read from the parent of the processor item. Any missing
            // step yields an empty string rather than null.
            Item item = args.ProcessorItem.InnerItem.Parent;
            if (item != null)
            {
                string status = item["Next State"];
                if (!string.IsNullOrEmpty(status))
                {
                    // ID.Parse throws on text that is not an ID. Nothing here catches that.
                    Item stateItem = args.DataItem.Database.Items[ID.Parse(status)];
                    if (stateItem != null)
                    {
                        return stateItem.Name;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Process value from workflow event item in the Sitecore tree.
        /// </summary>
        /// <param name="fieldName">
        /// A fieldName string.
        /// </param>
        /// <param name="item">
        /// Workflow event item in the Sitecore tree.
        /// </param>
        /// <returns>
        /// Returns a processed value.
        /// </returns>
        protected string ProcessFieldValue(string fieldName, Item item)
        {
            string value = item[fieldName];

            // Empty values skip Velocity and are returned unchanged. The code relies on the
            // indexer never returning null.
            if (value.Length > 0)
            {
                return this.ProcessValue(value, item);
            }

            return value;
        }
        
        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <param name="fieldName">The field name.</param>
        /// <param name="item">The item.</param>
        /// <returns>Returns a messsage.</returns>
        protected string GetMessage(string fieldName, Item item)
        {
            string value = item[fieldName];

            if (value.Length > 0)
            {
                // Uses the current user's content language, or the default language when
                // GetLanguage finds none.
                Language currentLanguage = LanguageManager.GetLanguage(Sitecore.Context.User.Profile.ContentLanguage.Trim())
                                            ?? LanguageManager.DefaultLanguage;

                // The field value is treated as a reference to a message item. When that item or
                // its Message field is missing, the raw field value is returned.
                var messageItem = Sitecore.PriveVo.PublishingEngine.SitecoreHelper.GetItem(item[fieldName], currentLanguage);
                if (messageItem != null && messageItem.Fields["Message"] != null)
                {
                    var message = messageItem.Fields["Message"].Value;
                    return message;
                }
            }

            return value;
        }

        /// <summary>
        /// Get current state notification emails.
        /// </summary>
        /// <param name="args">
        /// Workflow pipeline arguments.
        /// </param>
        /// <returns>
        /// A list of state notification emails.
        /// </returns>
        protected string GetCurrentStateNotificationEmails(WorkflowPipelineArgs args)
        {
            try
            {
                IWorkflow currentWorkflow =
                    args.ProcessorItem.Database.WorkflowProvider.GetWorkflow(args.DataItem);

                // The parent of the processor item is taken as the current state. Its ID is what
                // GetState is given.
                Item itemWithCurrentWorkflowState = args.ProcessorItem.InnerItem.Parent;

                WorkflowState state = currentWorkflow.GetState(itemWithCurrentWorkflowState.ID.ToString());
                if (state == null)
                {
                    return string.Empty;
                }

                List<string> userEmails = new List<string>();
                WorkflowCommand[] commands = currentWorkflow.GetCommands(state.StateID);
                if (commands != null && commands.Length > 0)
                {
                    // Command items are read with mustInherit false. The state item below is read
                    // with mustInherit true, so only Any or Entity rules count there.
                    userEmails.AddRange(
                        GetEmailsFromCommands(commands, args.ProcessorItem.Database, args.DataItem));
                }

                var col = itemWithCurrentWorkflowState.Security.GetAccessRules();
                // Duplicates are removed only within one GetEmailFromRules call. An address found
                // on a command and on the state item appears twice.
                userEmails.AddRange(GetEmailFromRules(col, args.DataItem, true));

                if (userEmails.Count > 0)
                {
                    // For example, two users give "a@x,b@y", the comma-separated form
                    // MailAddressCollection.Add accepts. An empty list returns an empty string.
                    string result = String.Join(",", userEmails.ToArray());
                    
                    return result;
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and turned into an empty string, so the caller gets no
                // addresses instead of an exception.
                LoggingManager.DesktopLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
            }

            return string.Empty;
        }

        /// <summary>
        /// Get next state notification emails.
        /// </summary>
        /// <param name="args">
        /// Workflow pipeline arguments.
        /// </param>
        /// <returns>
        /// A list of state notification emails.
        /// </returns>
        protected string GetNextStateNotificationEmails(WorkflowPipelineArgs args)
        {
            try
            {
                IWorkflow workflow = args.ProcessorItem.Database.WorkflowProvider.GetWorkflow(args.DataItem);
                Item itemWithNextWorkflowState = args.ProcessorItem.InnerItem.Parent;

                string nextStateId = itemWithNextWorkflowState["Next State"];
                // Only an empty string returns here. A null value goes on to GetState.
                if (nextStateId != null && nextStateId.Length == 0)
                {
                    return string.Empty;
                }

                WorkflowState state = workflow.GetState(nextStateId);
                if (state == null)
                {
                    return string.Empty;
                }

                WorkflowCommand[] commands = workflow.GetCommands(nextStateId);
                // With no commands on the next state, the state item's own access rules are never
                // consulted.
                if (commands == null || commands.Length == 0)
                {
                    return string.Empty;
                }

                List<string> stateEmails = new List<string>();

                stateEmails.AddRange(GetEmailsFromCommands(commands, args.ProcessorItem.Database, args.DataItem));

                // new ID throws on text that is not a GUID. This inner catch ignores that, and any
                // failure reading the rules, and keeps the command emails already collected.
                try
                {
                    var nextStateItem = args.ProcessorItem.Database.GetItem(new ID(nextStateId));
                    if (nextStateItem != null)
                    {
                        var col = nextStateItem.Security.GetAccessRules();
                        stateEmails.AddRange(GetEmailFromRules(col, args.DataItem, true));
                    }
                }
                catch
                {
                }

                if (stateEmails.Count > 0)
                {
                    string result = String.Join(",", stateEmails.ToArray());

                    return result;
                }
            }
            catch (Exception ex)
            {
                LoggingManager.DesktopLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets emails of users allowed to execute the given commands.
        /// </summary>
        /// <param name="commands">
        /// The commands.
        /// </param>
        /// <param name="db">
        /// The database.
        /// </param>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <returns>
        /// List of all emails.
        /// </returns>
        private static IEnumerable<string> GetEmailsFromCommands(
            IEnumerable<WorkflowCommand> commands,
                Database db,
                    Item item)
        {
            var emails = new List<string>();

            foreach (WorkflowCommand command in commands)
            {
                // If the command item is missing, the next line throws. Both callers catch that
                // and return an empty string.
                Item commandItem = db.GetItem(command.CommandID);
                var col = commandItem.Security.GetAccessRules();

                emails.AddRange(GetEmailFromRules(col, item, false));
            }

            return emails;
        }

        /// <summary>
        /// Gets emails of users in the access rules collection.
        /// </summary>
        /// <param name="col">
        /// The access rules collection.
        /// </param>
        /// <param name="mustInherit">
        /// Whether propagetion mode of the access rule must be inherit or not.
        /// </param>
        /// <param name="item">
        /// The Sitecore item.
        /// </param>
        /// <returns>
        /// List of all emails.
        /// </returns>
        private static IEnumerable<string> GetEmailFromRules(
            IEnumerable<AccessRule> col,
                Item item,
                    bool mustInherit)
        {
            var emails = new List<string>();

            foreach (AccessRule rule in col)
            {
                // A rule counts only when it allows Workflow Command Execute as a plain access
                // permission.
                if (rule.AccessRight == AccessRight.WorkflowCommandExecute)
                {
                    if (rule.SecurityPermission == SecurityPermission.AllowAccess)
                    {
                        if (rule.PermissionType == PermissionType.Access)
                        {
                            if (!mustInherit ||
                                rule.PropagationType == PropagationType.Any || rule.PropagationType == PropagationType.Entity)
                            {
                                if (rule.Account.AccountType == AccountType.User)
                                {
                                    // The duplicate check is an exact, case-sensitive string match
                                    // and runs before the read check. A user with an empty email
                                    // adds "" once.
                                    if (
                                        !emails.Exists(
                                            s => s == ((User)rule.Account).Profile.Email))
                                    {
                                        // Users who cannot read the data item are left out even
                                        // when they may execute the command.
                                        if (item.Security.CanRead(rule.Account))
                                        {
                                            emails.Add(((User)rule.Account).Profile.Email);
                                        }
                                    }
                                }
                                else
                                {
                                    // Role failures are logged and skip only this rule. Account
                                    // types other than User and Role add nothing.
                                    try
                                    {
                                        // gets role users emails.
                                        if (rule.Account.AccountType == AccountType.Role)
                                        {
                                            // Every user of the role's domain is loaded and tested
                                            // for membership, so cost grows with the domain's
                                            // size, not the role's.
                                            var roleUsers = rule.Account.Domain.GetUsers();

                                            foreach (var roleUser in roleUsers)
                                            {
                                                if (roleUser.IsInRole(rule.Account as Role))
                                                {
                                                    if (!emails.Exists(s => s == roleUser.Profile.Email))
                                                    {
                                                        if (item.Security.CanRead(roleUser))
                                                        {
                                                            emails.Add(roleUser.Profile.Email);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch(Exception ex)
                                    {
                                        LoggingManager.DesktopLogger.LogMessage(ex.Message, ex, log4net.spi.Level.ERROR);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return emails;
        }

        /// <summary>
        /// Get the workflow state from the workflow pipeline arguments.
        /// </summary>
        /// <param name="args">
        /// The workflow state arguments.
        /// </param>
        /// <returns>
        /// The workflow state.
        /// </returns>
        private static WorkflowState GetState(WorkflowPipelineArgs args)
        {
            // Returns null when the item has no workflow state information.
            if (args.DataItem != null && args.DataItem.State != null)
            {
                return args.DataItem.State.GetWorkflowState();
            }

            return null;
        }

        /// <summary>
        /// Gets the workflow events from the workflow pipeline arguments.
        /// </summary>
        /// <param name="args">
        /// Gets the workflow events from the workflow pipeline arguments.
        /// </param>
        /// <returns>
        /// The workflow events.
        /// </returns>
        private static WorkflowEvent[] GetHistory(WorkflowPipelineArgs args)
        {
            if (args.DataItem != null && args.DataItem.State != null)
            {
                IWorkflow workflow = args.DataItem.State.GetWorkflow();
                if (workflow != null)
                {
                    return workflow.GetHistory(args.DataItem);
                }
            }

            // Null when there is no data item, no State, or no workflow.
            return null;
        }

        #endregion
    }
}
