// Stand-in for Sitecore's workflows (Sitecore.Workflows, Sitecore.Workflows.Simple, Sitecore.Data.DataUri):
// workflows are items of the content (format: Sitecore.Data.Database). A workflow is an item of template
// "Workflow" under /sitecore/system/Workflows with the field "Initial state"; its children of template "State"
// are its states ("Final" = 1 for an approved state); a state's children of template "Command" are its
// commands ("Next state"). Children of a state or a command whose "Type" field names a class are its actions:
// each one's Process(WorkflowPipelineArgs) runs when an item enters the state or the command executes.
// An item is in a workflow through its fields "__Workflow" and "__Workflow state" (or its template's standard
// value "__Default workflow"); its history is kept in memory for the life of the process.
using System;
using System.Collections.Generic;
using System.Linq;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Globalization;
using Sitecore.Security.AccessControl;
using Sitecore.Security.Accounts;
using Sitecore.SecurityModel;
using Sitecore.Workflows.Simple;

namespace Sitecore.Workflows
{
  public interface IWorkflow
  {
    string WorkflowID { get; }

    ItemAppearance Appearance { get; }

    WorkflowState GetState(Item item);

    WorkflowState GetState(string stateID);

    WorkflowState[] GetStates();

    WorkflowCommand[] GetCommands(Item item);

    WorkflowCommand[] GetCommands(string stateID);

    DataUri[] GetItems(string stateID);

    WorkflowEvent[] GetHistory(Item item);

    AccessResult GetAccess(Item item, Account account, AccessRight accessRight);

    bool IsApproved(Item item);

    void Start(Item item);

    WorkflowResult Execute(string commandID, Item item, string comments, bool allowUI, params object[] parameters);
  }

  public class WorkflowState
  {
    internal WorkflowState(string stateID, string displayName, string icon, bool finalState)
    {
      StateID = stateID;
      DisplayName = displayName;
      Icon = icon;
      FinalState = finalState;
    }

    public string StateID { get; private set; }

    public string DisplayName { get; private set; }

    public string Icon { get; private set; }

    public bool FinalState { get; private set; }
  }

  public class WorkflowCommand
  {
    internal WorkflowCommand(string commandID, string displayName, string icon, bool suppressComment)
    {
      CommandID = commandID;
      DisplayName = displayName;
      Icon = icon;
      SuppressComment = suppressComment;
    }

    // Whether the command runs without asking for a comment (its "Suppress Comment" field).
    public bool SuppressComment { get; private set; }

    public string CommandID { get; private set; }

    public string DisplayName { get; private set; }

    public string Icon { get; private set; }
  }

  public class WorkflowEvent
  {
    internal WorkflowEvent(string oldState, string newState, string text, string user, DateTime date)
    {
      OldState = oldState;
      NewState = newState;
      Text = text;
      User = user;
      Date = date;
    }

    public string OldState { get; private set; }

    public string NewState { get; private set; }

    public string Text { get; private set; }

    public string User { get; private set; }

    public DateTime Date { get; private set; }
  }

  public class WorkflowResult
  {
    internal WorkflowResult(bool succeeded, string message, ID nextStateId)
    {
      Succeeded = succeeded;
      Message = message;
      NextStateId = nextStateId;
    }

    public bool Succeeded { get; private set; }

    public string Message { get; private set; }

    // The state the item moved to; null when the command leads to no other state.
    public ID NextStateId { get; private set; }
  }

  public class WorkflowProvider
  {
    private readonly Database database;
    private readonly Dictionary<string, List<WorkflowEvent>> history = new Dictionary<string, List<WorkflowEvent>>();

    internal WorkflowProvider(Database database)
    {
      this.database = database;
    }

    public IWorkflow[] GetWorkflows()
    {
      using (new SecurityDisabler())
      {
        var folder = database.GetItem("/sitecore/system/Workflows");
        return folder == null ? new IWorkflow[0]
          : folder.Children.Where(c => c.TemplateName == "Workflow").Select(c => (IWorkflow)new Workflow(this, c.ID)).ToArray();
      }
    }

    public IWorkflow GetWorkflow(string workflowID)
    {
      var id = ID.TryParse(workflowID);
      var data = database.Find(id);
      return data != null && data.TemplateName == "Workflow" ? new Workflow(this, id) : null;
    }

    // The item's workflow, else its template's default workflow.
    public IWorkflow GetWorkflow(Item item)
    {
      if (item == null)
        return null;
      return GetWorkflow(StringUtil.GetString(item["__Workflow"], item["__Default workflow"]));
    }

    internal Database Database
    {
      get { return database; }
    }

    internal List<WorkflowEvent> History(Item item)
    {
      var key = item.ID + "/" + item.Language.Name + "/" + item.Version;
      lock (history)
      {
        List<WorkflowEvent> events;
        if (!history.TryGetValue(key, out events))
          history[key] = events = new List<WorkflowEvent>();
        return events;
      }
    }
  }

  internal class Workflow : IWorkflow
  {
    private readonly WorkflowProvider provider;
    private readonly ID id;

    public Workflow(WorkflowProvider provider, ID id)
    {
      this.provider = provider;
      this.id = id;
    }

    public string WorkflowID
    {
      get { return id.ToString(); }
    }

    public ItemAppearance Appearance
    {
      get { return Unsecured(id).Appearance; }
    }

    // The item, whatever the context user may read.
    private Item Unsecured(ID itemId)
    {
      var data = provider.Database.Find(itemId);
      return data != null ? new Item(data, Context.Language) : null;
    }

    private IEnumerable<Item> States
    {
      get { return Unsecured(id).Children.Where(c => c.TemplateName == "State"); }
    }

    public WorkflowState GetState(Item item)
    {
      return item != null ? GetState(item["__Workflow state"]) : null;
    }

    public WorkflowState GetState(string stateID)
    {
      using (new SecurityDisabler())
      {
        var state = States.FirstOrDefault(s => s.ID == ID.TryParse(stateID));
        return state != null ? ToState(state) : null;
      }
    }

    public WorkflowState[] GetStates()
    {
      using (new SecurityDisabler())
        return States.Select(ToState).ToArray();
    }

    // The commands of the item's state that the context user may execute.
    public WorkflowCommand[] GetCommands(Item item)
    {
      var state = GetState(item);
      if (state == null)
        return new WorkflowCommand[0];
      var allowed = SecurityDisabler.IsActive;
      var user = Context.User;
      using (new SecurityDisabler())
        return CommandItems(state.StateID).Where(c => allowed || AccessCheck.IsAllowed(c.Data, AccessRight.WorkflowCommandExecute.Name, user))
          .Select(ToCommand).ToArray();
    }

    public WorkflowCommand[] GetCommands(string stateID)
    {
      using (new SecurityDisabler())
        return CommandItems(stateID).Select(ToCommand).ToArray();
    }

    // Every version of every item of the database in the state.
    public DataUri[] GetItems(string stateID)
    {
      var state = ID.TryParse(stateID);
      var uris = new List<DataUri>();
      foreach (var data in provider.Database.AllItems())
      {
        foreach (var language in data.Versions)
        {
          foreach (var version in language.Value.Keys)
          {
            var value = data.GetValue("__Workflow state", Language.Parse(language.Key), version);
            if (state != null && ID.TryParse(value) == state)
              uris.Add(new DataUri(data.ID, Language.Parse(language.Key), new Data.Version(version)));
          }
        }
      }
      return uris.ToArray();
    }

    public WorkflowEvent[] GetHistory(Item item)
    {
      return provider.History(item).ToArray();
    }

    // Whether the account holds the right on the item's current state.
    public AccessResult GetAccess(Item item, Account account, AccessRight accessRight)
    {
      var state = GetState(item);
      var stateData = state != null ? provider.Database.Find(ID.TryParse(state.StateID)) : null;
      return new AccessResult(stateData != null && AccessCheck.IsAllowed(stateData, accessRight.Name, account) ? AccessPermission.Allow : AccessPermission.Deny);
    }

    public bool IsApproved(Item item)
    {
      var state = GetState(item);
      return state == null || state.FinalState;
    }

    // Puts the item into the workflow's initial state.
    public void Start(Item item)
    {
      var initialState = Unsecured(id)["Initial state"];
      item.Fields["__Workflow"].Value = WorkflowID;
      MoveTo(item, initialState, string.Empty);
    }

    public WorkflowResult Execute(string commandID, Item item, string comments, bool allowUI, params object[] parameters)
    {
      var command = GetCommands(item).FirstOrDefault(c => c.CommandID == commandID);
      if (command == null)
        return new WorkflowResult(false, "The command is not among those of the item's state.", null);
      var commandItem = Unsecured(ID.TryParse(commandID));
      RunActions(commandItem, item, comments);
      var nextState = ID.TryParse(commandItem["Next state"]);
      if (nextState == null)
        return new WorkflowResult(true, "OK", null);
      MoveTo(item, nextState.ToString(), comments);
      return new WorkflowResult(true, "OK", nextState);
    }

    private void MoveTo(Item item, string stateID, string comments)
    {
      var oldState = item["__Workflow state"];
      item.Fields["__Workflow state"].Value = stateID;
      provider.History(item).Add(new WorkflowEvent(oldState, stateID, comments, Context.User.Name, DateTime.Now));
      var state = Unsecured(ID.TryParse(stateID));
      if (state != null)
        RunActions(state, item, comments);
    }

    // The children of a state or command whose "Type" names a class with Process(WorkflowPipelineArgs).
    private static void RunActions(Item owner, Item item, string comments)
    {
      List<Item> actions;
      using (new SecurityDisabler())
        actions = owner.Children.Where(c => c["Type"].Length > 0).ToList();
      foreach (var action in actions)
      {
        var args = new WorkflowPipelineArgs(item, comments, new object[0]) { ProcessorItem = new ProcessorItem(action) };
        var processor = Activator.CreateInstance(Type.GetType(action["Type"], true));
        processor.GetType().GetMethod("Process", new[] { typeof(WorkflowPipelineArgs) }).Invoke(processor, new object[] { args });
      }
    }

    private IEnumerable<Item> CommandItems(string stateID)
    {
      var state = States.FirstOrDefault(s => s.ID == ID.TryParse(stateID));
      return state == null ? Enumerable.Empty<Item>() : state.Children.Where(c => c.TemplateName == "Command");
    }

    private static WorkflowState ToState(Item state)
    {
      return new WorkflowState(state.ID.ToString(), state.DisplayName, state.Appearance.Icon, state["Final"] == "1");
    }

    private static WorkflowCommand ToCommand(Item command)
    {
      return new WorkflowCommand(command.ID.ToString(), command.DisplayName, command.Appearance.Icon, command["Suppress Comment"] == "1");
    }
  }
}

namespace Sitecore.Workflows.Simple
{
  public class WorkflowPipelineArgs : Sitecore.Pipelines.PipelineArgs
  {
    public WorkflowPipelineArgs(Item dataItem, string comments, object[] parameters)
    {
      DataItem = dataItem;
      Comments = comments;
      Parameters = parameters;
    }

    public Item DataItem { get; private set; }

    public string Comments { get; private set; }

    public object[] Parameters { get; private set; }

    // The action item being processed.
    public ProcessorItem ProcessorItem { get; set; }
  }
}

namespace Sitecore.Data
{
  // A version of an item: its ID, language and version number.
  public class DataUri
  {
    public DataUri(ID itemID, Language language, Version version)
    {
      ItemID = itemID;
      Language = language;
      Version = version;
    }

    public ID ItemID { get; private set; }

    public Language Language { get; private set; }

    public Version Version { get; private set; }
  }

  public class Version
  {
    public Version(int number)
    {
      Number = number;
    }

    public int Number { get; private set; }
  }
}
