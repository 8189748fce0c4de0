/*
 * Runs Sitecore workflow actions and builds workflow snapshots for the print web services:
 * starting a workflow on an item, assigning one, executing a command as a given user, and listing
 * the items in a user's workbox. Entry points that take IDs get the database from configuration
 * and the user by name or ID. They then wrap the work in a UserSwitcher so that workflow calls run
 * as that user. Starting and executing also switch the active site to the configured shell site
 * and restore the previous site afterwards. Most workflow lookups read the item's Workflow field,
 * and the results are copied into PrintWorkflow, PrintWorkflowState and PrintWorkflowCommand
 * models, in several places with display names taken from the definition items' DisplayName field.
 * Most exceptions are logged and turned into false, null or skipped entries rather than rethrown.
 */
using Sitecore.Workflows;

namespace Sitecore.PriveVo.WebServices.Workflows
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using Sitecore.Configuration;
  using Sitecore.Data;
  using Sitecore.Data.Items;
  using Sitecore.Globalization;
  using Sitecore.PriveVo.Configuration;
  using Sitecore.PriveVo.Models.UI;
  using Sitecore.PriveVo.Models.Workflows;
  using Sitecore.PriveVo.PublishingEngine;
  using Sitecore.PriveVo.WebServices.Configuration;
  using Sitecore.PriveVo.WebServices.Helpers;
  using Sitecore.PriveVo.WebServices.Logging;
  using Sitecore.Security.AccessControl;
  using Sitecore.Security.Accounts;
  using Sitecore.SecurityModel;

  /// <summary>
  /// Workflow operations
  /// </summary>
  public class WorkflowOperations
  {
    /// <summary>
    /// Sets the flow identifier.
    /// </summary>
    /// <param name="itemID">The item identifier.</param>
    /// <param name="userName">Name of the user.</param>
    /// <param name="contentLanguage">The content language.</param>
    public static void StartWorkfow(Guid itemID, string userName, string contentLanguage)
    {
      // The database name comes from the web service configuration, and the item is loaded in the
      // language resolved from contentLanguage.
      Database db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
      Item item = db.GetItem(new ID(itemID), LanguageHelper.GetLanguage(contentLanguage, false));

      // An item with no versions in that language is treated like a missing one, and nothing is
      // started.
      if (item == null || item.Versions.Count == 0)
      {
        return;
      }

      // An unknown user name ends the call silently, without logging.
      User user = UserHelper.GetUser(userName);
      if (user == null)
      {
        return;
      }

      // The workflow start runs as the given user, and the using block restores the previous user
      // even when StartWorkflow throws.
      using (new UserSwitcher(user))
      {
        try
        {
          StartWorkflow(item);
        }
        catch (Exception exc)
        {
          LoggingManager.DesktopLogger.LogMessage(exc.Message, exc, log4net.spi.Level.ERROR);
        }
      }
    }

    /// <summary>
    /// Starts the workflow.
    /// </summary>
    /// <param name="mediaItem">The media item.</param>
    public static void StartWorkflow(Item mediaItem)
    {
      // The current site name is saved so it can be restored; if none is active (null or empty),
      // the finally block leaves the shell site active.
      string siteName = Context.GetSiteName();

      try
      {
        // Workflow calls run under the shell site named in the Silverlight configuration rather
        // than under the site the request started in.
        Context.SetActiveSite(SilverlightConfigHandler.CommonSettings.Shell);

        // The workflow comes from the item's Workflow field; when that field is empty there is no
        // workflow, and the call does nothing.
        IWorkflow workflow = GetItemWorkflow(mediaItem);
        if (workflow != null)
        {
          workflow.Start(mediaItem);
        }
      }
      catch (Exception exc)
      {
        LoggingManager.DesktopLogger.LogMessage(exc.Message, exc, log4net.spi.Level.ERROR);
      }
      finally
      {
        if (!string.IsNullOrEmpty(siteName))
        {
          Context.SetActiveSite(siteName);
        }
      }
    }

    /// <summary>
    /// Sets the workflow.
    /// </summary>
    /// <param name="mediaItem">The media item.</param>
    /// <param name="workflowID">The workflow identifier.</param>
    public static void SetWorkflow(Item mediaItem, Guid workflowID)
    {
      try
      {
        // EndEdit must commit the field write before GetItemWorkflow runs, because that helper
        // reads the workflow ID back from this same field.
        mediaItem.Editing.BeginEdit();
        // Guid.ToString() gives the default hyphenated form without braces, and GetItemWorkflow
        // later passes that string to the workflow provider.
        mediaItem.Fields[FieldIDs.Workflow].Value = workflowID.ToString();
        mediaItem.Editing.EndEdit();

        IWorkflow workflow = GetItemWorkflow(mediaItem);
        if (workflow != null)
        {
          // Unlike StartWorkflow, this does not switch to the shell site, so the start runs under
          // whatever site is currently active.
          workflow.Start(mediaItem);
        }
      }
      catch (Exception exc)
      {
        LoggingManager.DesktopLogger.LogMessage(exc.Message, exc, log4net.spi.Level.ERROR);
      }
    }

    /// <summary>
    /// Executes the command.
    /// </summary>
    /// <param name="itemID">The item identifier.</param>
    /// <param name="commandID">The command identifier.</param>
    /// <param name="comment">The comment.</param>
    /// <param name="userID">The user identifier.</param>
    /// <param name="contentLanguage">The content language.</param>
    /// <returns>
    /// returns true if the item is in the final state
    /// </returns>
    public static bool ExecuteCommand(Guid itemID, string commandID, string comment, string userID, string contentLanguage)
    {
      try
      {
        // Every failure path, including unknown users, missing items, missing workflows and
        // unmatched commands, ends at the final return false.
        Database db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

        // Both UserExist and GetUser are checked before switching users; the item is loaded inside
        // the switch, so it is read with that user's access.
        if (UserHelper.UserExist(userID))
        {
          User user = UserHelper.GetUser(userID);
          if (user != null)
          {
            using (new UserSwitcher(user))
            {
              Item item = db.GetItem(new ID(itemID), LanguageHelper.GetLanguage(contentLanguage, false));
              if (item != null && item.Versions.Count != 0)
              {
                IWorkflow workflow = GetItemWorkflow(item);

                if (workflow == null)
                {
                  return false;
                }

                try
                {
                  WorkflowState workflowState = workflow.GetState(item);
                  WorkflowCommand[] workflowCommands = workflow.GetCommands(item);
                  // Only commands returned for the item's current state can match; both IDs are
                  // upper-cased, so a request ID that differs only in letter case still finds the
                  // command.
                  WorkflowCommand workflowCommand = workflowCommands.FirstOrDefault(c => c.CommandID.ToUpper() == commandID.ToUpper());
                    
                  if (workflowCommand != null)
                  {
                    // Security checks are turned off for the execution itself, after the command
                    // has been matched among those returned for the current state.
                    using (new SecurityDisabler())
                    {
                      string siteName = Context.GetSiteName();

                      try
                      {
                        Context.SetActiveSite(SilverlightConfigHandler.CommonSettings.Shell);
                        var result = workflow.Execute(workflowCommand.CommandID, item, comment, false, new object[] { });
                        // A failed execution is logged at INFO level only; the return value still
                        // comes from NextStateId below.
                        if (!result.Succeeded)
                        {
                          LoggingManager.DesktopLogger.LogMessage("Succeeded: " + result.Succeeded + " Message: " + result.Message, log4net.spi.Level.INFO);
                        }

                        // Returns true whenever the result carries a non-empty NextStateId,
                        // whether or not that state is final; a null or empty NextStateId gives
                        // false.
                        return !ID.IsNullOrEmpty(result.NextStateId);
                      }
                      catch (Exception exc)
                      {
                        LoggingManager.DesktopLogger.LogMessage(exc.Message, exc, log4net.spi.Level.ERROR);
                      }
                      finally
                      {
                        // The site is restored before the SecurityDisabler and UserSwitcher scopes
                        // close, because this finally block runs inside both using blocks.
                        if (!string.IsNullOrEmpty(siteName))
                        {
                          Context.SetActiveSite(siteName);
                        }
                      }
                    }
                  }
                }
                catch (Exception exc)
                {
                  // Errors while reading the state or the commands end the call here with false
                  // instead of reaching the outer handler.
                  LoggingManager.DesktopLogger.LogMessage(exc.Message, exc, log4net.spi.Level.ERROR);
                     // Could be there are no valid workflows, item state is ready, therefore no state, with that there will be also no commands
                     return false;
                }
              }
            }
          }   
        }
      }
      catch (Exception exc)
      {
        LoggingManager.DesktopLogger.LogMessage(exc.Message, exc, log4net.spi.Level.ERROR);
      }

      return false;
    }

    /// <summary>
    /// Inits the workflow.
    /// </summary>
    /// <param name="treeNode">The node.</param>
    /// <param name="item">The source item.</param>
    /// <param name="userItem">The user item.</param>
    public static void InitWorkflow<T>(T treeNode, Item item, User userItem) where T : PriveVo.Models.Common.BasePrintItem
    {
      // Starts as false so that, if GetItemWorkflow throws before it assigns its out parameter,
      // the node is reported as not approved.
      bool approved = false;
      try
      {
        // The private overload builds the full workflow model with every state and its commands,
        // and it sets approved to true when the item has no workflow.
        treeNode.Workflow = GetItemWorkflow(item, userItem, out approved);
        if (treeNode.Workflow != null)
        {
          treeNode.WorkflowName = treeNode.Workflow.Name;
        }

        // The current state is looked up separately; it stays null when the item has no workflow
        // or no current state, and WorkflowStateName is then left unset.
        treeNode.WorkflowState = GetItemWorkflowState(item, userItem);
        if (treeNode.WorkflowState != null)
        {
          treeNode.WorkflowStateName = treeNode.WorkflowState.Name;
        }
      }
      catch (Exception exc)
      {
        LoggingManager.DesktopLogger.LogMessage(exc.Message, exc, log4net.spi.Level.ERROR);
        treeNode.Approved = true;
      }

      // This runs after the try/catch, so Approved always ends up as the value held in approved,
      // including when the catch block ran.
      treeNode.Approved = approved;
    }
      
    /// <summary>
    /// Sets the item workflow and state.
    /// </summary>
    /// <param name="currentUser">The current user.</param>
    /// <param name="language">The language.</param>
    /// <param name="workflow">The workflow.</param>
    /// <param name="workflowState">State of the workflow.</param>
    /// <param name="nodeWorkflow">The node workflow.</param>
    /// <param name="nodeWorkflowState">State of the node workflow.</param>
    public static void SetItemWorkflowAndState(User currentUser, Language language, IWorkflow workflow, WorkflowState workflowState, out PrintWorkflow nodeWorkflow, out PrintWorkflowState nodeWorkflowState)
    {
      // The definition item lookups below run under currentUser; when a lookup returns null, the
      // name falls back to the workflow's own display name.
      using (new UserSwitcher(currentUser))
      {
        // Both out models are always created; when workflow or workflowState is null they keep
        // their default ID and Name.
        nodeWorkflow = new PrintWorkflow();
        if (workflow != null)
        {
          nodeWorkflow.ID = workflow.WorkflowID;
          var workflowItem = SitecoreHelper.GetItem(new ID(workflow.WorkflowID), language);
          // A non-empty DisplayName on the workflow definition item in the requested language
          // wins; otherwise the workflow's appearance name is used.
          if (workflowItem != null && workflowItem.Fields[FieldIDs.DisplayName] != null && !string.IsNullOrEmpty(workflowItem.Fields[FieldIDs.DisplayName].Value))
          {
            nodeWorkflow.Name = workflowItem.Fields[FieldIDs.DisplayName].Value;
          }
          else
          {
            nodeWorkflow.Name = workflow.Appearance.DisplayName;
          }
        }

        nodeWorkflowState = new PrintWorkflowState();
        if (workflowState != null)
        {
          nodeWorkflowState.ID = workflowState.StateID;
          // The state name follows the same rule, using the state definition item's DisplayName in
          // the requested language.
          var workflowStateItem = SitecoreHelper.GetItem(new ID(workflowState.StateID), language);
          if (workflowStateItem != null && workflowStateItem.Fields[FieldIDs.DisplayName] != null && !string.IsNullOrEmpty(workflowStateItem.Fields[FieldIDs.DisplayName].Value))
          {
            nodeWorkflowState.Name = workflowStateItem.Fields[FieldIDs.DisplayName].Value;
          }
          else
          {
            nodeWorkflowState.Name = workflowState.DisplayName;
          }
        }
      }
    }

    /// <summary>
    /// Gets the workbox.
    /// </summary>
    /// <param name="userID">The user identifier.</param>
    /// <returns>Workbox items</returns>
    public static List<PrintTreeNode> GetItemsInWorkbox(string userID)
    {
      // Returns an empty list, not null, when the user is unknown or no workflows are found.
      var workboxItems = new List<PrintTreeNode>();

      Database db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

      if (UserHelper.UserExist(userID))
      {
        User user = UserHelper.GetUser(userID);
        if (user != null)
        {
          using (new UserSwitcher(user))
          {
            // Every workflow in the configured database is scanned, and each item in each of its
            // non-final states is checked for this user.
            IWorkflow[] workflows = db.WorkflowProvider.GetWorkflows();
            if (workflows != null)
            {
              foreach (IWorkflow wc in workflows)
              {
                #region Workflow

                // All nodes of this workflow share one PrintWorkflow instance, which carries only
                // the ID and the name, with no states or security flags.
                var nodeWorkflow = new PrintWorkflow();
                nodeWorkflow.ID = wc.WorkflowID;
                nodeWorkflow.Name = wc.Appearance.DisplayName;

                #endregion

                var states = wc.GetStates();
                foreach (WorkflowState workflowState in states)
                {
                  // Final states are skipped, so items that have reached a final state never
                  // appear in the workbox.
                  if (workflowState.FinalState)
                  {
                    continue;
                  }

                  DataUri[] items = wc.GetItems(workflowState.StateID);
                  foreach (DataUri dataUri in items)
                  {
                    try
                    {
                      // The DataUri holds a language and a version as well as the ID, so the item
                      // is read in the version that the workflow reported.
                      Item itm = db.GetItem(dataUri);
                      // Items are listed only when the user can both read and write them.
                      if (itm != null && itm.Security.CanRead(user) && itm.Security.CanWrite(user))
                      {
                        var node = new PrintTreeNode();
                        node.ID = itm.ID.Guid;
                        node.Name = itm.Name;
                        node.Workflow = nodeWorkflow;
                        // The state is rebuilt by ID through GetWorkflowState, which reloads the
                        // item without a language and switches to the same user again.
                        node.WorkflowState = GetWorkflowState(itm.ID.Guid, userID);
                        node.Approved = wc.IsApproved(itm);

                        // An item is added only if it is not approved and its current state offers
                        // at least one command; for example, an item in a state with zero commands
                        // is left out even when it is readable and writable.
                        if (!node.Approved && node.WorkflowState.Commands.Count > 0)
                        {
                          workboxItems.Add(node);
                        }
                      }
                    }
                    catch (Exception exc)
                    {
                      // A failure on one item is logged and skipped, so the rest of the workbox is
                      // still returned.
                      LoggingManager.DesktopLogger.LogMessage(exc.Message, exc, log4net.spi.Level.ERROR);
                    }
                  }
                }
              }
            }
          }
        }
      }

      return workboxItems;
    }

    /// <summary>
    /// Determines whether [is in final state] [the specified item].
    /// </summary>
    /// <param name="item">The item.</param>
    /// <returns>returns true if the item is in final state</returns>
    public static bool IsInFinalState(Item item)
    {
      // Unlike the other lookups, the workflow comes from the configured database's provider
      // rather than the item's Workflow field; false is returned when there is no workflow or no
      // current state.
      Database db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
      IWorkflow workflow = db.WorkflowProvider.GetWorkflow(item);
      if (workflow != null)
      {
        WorkflowState workflowState = workflow.GetState(item);
        if (workflowState != null)
        {
          return workflowState.FinalState;
        }
      }
      return false;
    }

    /// <summary>
    /// Gets the item workflow.
    /// </summary>
    /// <param name="itm">The itm.</param>
    /// <param name="currentUser">The current user.</param>
    /// <param name="approved">if set to <c>true</c> [approved].</param>
    private static PrintWorkflow GetItemWorkflow(Item itm, User currentUser, out bool approved)
    {
      // Stays null when the item has no workflow, and InitWorkflow then sets no workflow name.
      PrintWorkflow nodeWorkflow = null;
      using (new UserSwitcher(currentUser))
      {
        IWorkflow wc = GetItemWorkflow(itm);
        if (wc != null)
        {
          nodeWorkflow = new PrintWorkflow();
          nodeWorkflow.ID = wc.WorkflowID;
          // The display name is resolved as in SetItemWorkflowAndState, using the item's own
          // language.
          var workflowItem = SitecoreHelper.GetItem(new ID(wc.WorkflowID),itm.Language);
          if (workflowItem != null && workflowItem.Fields[FieldIDs.DisplayName] != null && !string.IsNullOrEmpty(workflowItem.Fields[FieldIDs.DisplayName].Value))
          {
            nodeWorkflow.Name = workflowItem.Fields[FieldIDs.DisplayName].Value;
          }
          else
          {
            nodeWorkflow.Name = wc.Appearance.DisplayName;
          }

          // The initial state ID is read as a raw field string and later compared by string
          // equality with each state's StateID.
          nodeWorkflow.InitialStateID = InitialStateID(wc);

          // Approval is decided before the states are read, so an exception while building the
          // states still leaves approved set.
          approved = wc.IsApproved(itm);

          // The three access flags depend only on the item and the user, so the workflow and every
          // state copy below receive the same values.
          AssignWorkflowSecurity(itm, currentUser, nodeWorkflow, wc);

          nodeWorkflow.States = new List<PrintWorkflowState>();
          try
          {
            WorkflowState[] states = wc.GetStates();
            if (states != null)
            {
              foreach (WorkflowState workflowState in states)
              {
                var state = new PrintWorkflowState();
                state.Name = workflowState.DisplayName;
                state.Final = workflowState.FinalState;
                state.ID = workflowState.StateID;
                state.IsInitial = workflowState.StateID == nodeWorkflow.InitialStateID;
                state.Commands = new List<PrintWorkflowCommand>();

                AssignWorkflowSecurity(itm, currentUser, state, wc);

                WorkflowCommand[] commands = wc.GetCommands(workflowState.StateID);
                foreach (WorkflowCommand wfc in commands)
                {
                  var commandNode = new PrintWorkflowCommand();
                  commandNode.ID = wfc.CommandID;
                  // Command names here are the raw display names; only GetItemWorkflowState
                  // localises command names from their definition items.
                  commandNode.Name = wfc.DisplayName;
                  commandNode.Icon = ItemHelper.GetIconPath(wfc.Icon);
                  commandNode.SuppressComment = wfc.SuppressComment;
                  // IsAutoSave loads each command item from the configured database, which adds
                  // one item read per command in each state.
                  commandNode.Auto = IsAutoSave(wfc);
                  state.Commands.Add(commandNode);
                }

                nodeWorkflow.States.Add(state);
              }
            }
          }
          catch (Exception exc)
          {
            // A failure while building the states is logged to the print logger, and States keeps
            // whatever states were added before it.
            LoggingManager.PrintLogger.LogMessage(exc.Message, exc, log4net.spi.Level.ERROR);
          }
        }
        else
        {
          // An item outside any workflow counts as approved.
          approved = true;
        }
      }

      return nodeWorkflow;
    }

    /// <summary>
    /// Gets the item workflow.
    /// </summary>
    /// <param name="itm">The itm.</param>
    /// <param name="currentUser">The current user.</param>
    private static PrintWorkflowState GetItemWorkflowState(Item itm, User currentUser)
    {
      PrintWorkflowState state = null;
      using (new UserSwitcher(currentUser))
      {
        IWorkflow wc = GetItemWorkflow(itm);
        if (wc != null)
        {
          // This PrintWorkflow only holds the initial state ID for the IsInitial check and is not
          // returned.
          var workflow = new PrintWorkflow();
          workflow.ID = wc.WorkflowID;
          workflow.InitialStateID = InitialStateID(wc);

          // The result stays null when the item has a workflow but no current state.
          WorkflowState itemWorkflowState = wc.GetState(itm);
          if (itemWorkflowState != null)
          {
            state = new PrintWorkflowState();
            var workflowStateItem = SitecoreHelper.GetItem(new ID(itemWorkflowState.StateID), itm.Language);
            if (workflowStateItem != null && workflowStateItem.Fields[FieldIDs.DisplayName] != null && !string.IsNullOrEmpty(workflowStateItem.Fields[FieldIDs.DisplayName].Value))
            {
              state.Name = workflowStateItem.Fields[FieldIDs.DisplayName].Value;
            }
            else
            {
              state.Name = itemWorkflowState.DisplayName;
            }

            state.Final = itemWorkflowState.FinalState;
            state.ID = itemWorkflowState.StateID;
            state.IsInitial = itemWorkflowState.StateID == workflow.InitialStateID;

            state.Commands = new List<PrintWorkflowCommand>();
            AssignWorkflowSecurity(itm, currentUser, state, wc);

            WorkflowCommand[] commands = wc.GetCommands(itemWorkflowState.StateID);
            foreach (WorkflowCommand wfc in commands)
            {
              var commandNode = new PrintWorkflowCommand();
              commandNode.ID = wfc.CommandID;
              // Command names are localised from the command definition item in the item's
              // language, falling back to the command's display name.
              var commandItem = SitecoreHelper.GetItem(new ID(commandNode.ID), itm.Language);
              if (commandItem != null && commandItem.Fields[FieldIDs.DisplayName] != null && !string.IsNullOrEmpty(commandItem.Fields[FieldIDs.DisplayName].Value))
              {
                commandNode.Name = commandItem.Fields[FieldIDs.DisplayName].Value;
              }
              else
              {
                commandNode.Name = wfc.DisplayName;
              }
              commandNode.Icon = ItemHelper.GetIconPath(wfc.Icon);
              commandNode.SuppressComment = wfc.SuppressComment;
              commandNode.Auto = IsAutoSave(wfc);

              state.Commands.Add(commandNode);
            }
          }
        }
      }

      return state;
    }

    /// <summary>
    /// Gets the state of the workflow.
    /// </summary>
    /// <param name="itemID">The item identifier.</param>
    /// <param name="userID">The user identifier.</param>
    /// <returns>PrintWorkflowState</returns>
    private static PrintWorkflowState GetWorkflowState(Guid itemID, string userID)
    {
      // The state object is always returned, but when the user does not exist its fields,
      // including Commands, stay unset.
      var workflowState = new PrintWorkflowState();

      Database db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
      if (UserHelper.UserExist(userID))
      {
        User user = UserHelper.GetUser(userID);
        using (new UserSwitcher(user))
        {
          // The item is loaded without a language, and its workflow comes from the provider. The
          // item, workflow and state are used directly, so an item outside a workflow raises an
          // exception, which GetItemsInWorkbox catches for each item.
          Item itm = db.GetItem(new ID(itemID));
          IWorkflow wc = db.WorkflowProvider.GetWorkflow(itm);
          WorkflowState ws = wc.GetState(itm);
          // Names here are the raw display names, without the DisplayName field lookup that
          // GetItemWorkflowState uses.
          workflowState.Name = ws.DisplayName;
          workflowState.Final = ws.FinalState;
          workflowState.ID = ws.StateID;
          workflowState.Commands = new System.Collections.Generic.List<PrintWorkflowCommand>();
                    
          AssignWorkflowSecurity(itm, user, workflowState, wc);

          WorkflowCommand[] commands = wc.GetCommands(ws.StateID);
          foreach (WorkflowCommand wfc in commands)
          {
            var commandNode = new PrintWorkflowCommand();
            commandNode.ID = wfc.CommandID;
            commandNode.Name = wfc.DisplayName;
            commandNode.Icon = ItemHelper.GetIconPath(wfc.Icon);
            commandNode.SuppressComment = wfc.SuppressComment;
            commandNode.Auto = IsAutoSave(wfc);

            workflowState.Commands.Add(commandNode);
          }
        }
      }

      return workflowState;
    }

    /// <summary>
    /// Assigns the security.
    /// </summary>
    /// <param name="itm">The current item.</param>
    /// <param name="currentUser">The current user.</param>
    /// <param name="nodeWorkflow">The destination.</param>
    /// <param name="wf">The workflow.</param>
    private static void AssignWorkflowSecurity(Item itm, User currentUser, BaseWorkflow nodeWorkflow, IWorkflow wf)
    {
      // Each flag is true only for an explicit Allow; Deny and NotSet both give false.
      AccessResult commandExecute = wf.GetAccess(itm, currentUser, AccessRight.WorkflowCommandExecute);
      nodeWorkflow.CommandExecute = commandExecute.Permission == AccessPermission.Allow;

      AccessResult stateDelete = wf.GetAccess(itm, currentUser, AccessRight.WorkflowStateDelete);
      nodeWorkflow.StateDelete = stateDelete.Permission == AccessPermission.Allow;

      AccessResult stateWrite = wf.GetAccess(itm, currentUser, AccessRight.WorkflowStateWrite);
      nodeWorkflow.StateWrite = stateWrite.Permission == AccessPermission.Allow;
    }

    /// <summary>
    /// Determines whether this is auto save command.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <returns>
    ///   <c>true</c> if the specified command is auto; otherwise, <c>false</c>.
    /// </returns>
    private static bool IsAutoSave(WorkflowCommand command)
    {
      Database db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);

      Item commandItem = db.GetItem(new ID(command.CommandID));
      // True if any direct child of the command item uses the template named Auto Submit Action;
      // deeper descendants are not checked.
      return commandItem.Children.Any(child => child.TemplateName == "Auto Submit Action");
    }

    /// <summary>
    /// Initials the state ID.
    /// </summary>
    /// <param name="wc">The wc.</param>
    private static string InitialStateID(IWorkflow wc)
    {
      Database db = Factory.GetDatabase(WebConfigHandler.CommonSettings.Database);
      Item workflow = db.GetItem(new ID(wc.WorkflowID));
      // Returns an empty string when the workflow definition item or its Initial state field is
      // missing.
      if (workflow != null && workflow.Fields["Initial state"] != null)
      {
        return workflow.Fields["Initial state"].Value;
      }

      return string.Empty;
    }

    /// <summary>
    /// Gets the item workflow.
    /// </summary>
    /// <param name="item">The item.</param>
    private static IWorkflow GetItemWorkflow(Item item)
    {
      if (item != null)
      {
        // The workflow ID is read straight from the item's Workflow field, so an item whose field
        // is empty is treated as having no workflow.
        string workflowID = item.Fields[FieldIDs.Workflow].Value;
        if (!string.IsNullOrEmpty(workflowID))
        {
          // The workflow is resolved through the item's own database, not the configured one.
          return item.Database.WorkflowProvider.GetWorkflow(workflowID);
        }
      }

      return null;
    }
  }
}
