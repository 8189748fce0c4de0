/*
 * View model for moving items between an available list and an ordered selected list. SourceItems
 * holds the available items, SearchResultItems is the filtered subset shown to the user, and
 * SelectedItems keeps the chosen items in order. Add, Remove, MoveUp and MoveDown act on
 * SelectedItemToAdd or SelectedItemToRemove and keep the source and search lists in step.
 * Afterwards they move the selection to a neighbouring item, so the user can repeat the action.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Sitecore.PriveVo.Silverlight.Controls.Common;
using Sitecore.PriveVo.Models.Meta;

namespace Sitecore.PriveVo.Silverlight.Controls.MultilistSelector
{
  public class MultilistSelectorViewModel : ViewModelBase
  {
    #region Data members

    private ObservableCollection<MetaSourceItem> searchResultItems;
    private ObservableCollection<MetaSourceItem> sourceItems;
    private ObservableCollection<MetaSourceItem> selectedItems;
    private MetaSourceItem selectedItemToAdd;
    private MetaSourceItem selectedItemToRemove;

    #endregion

    public MultilistSelectorViewModel(List<MetaSourceItem> sourceItems, List<MetaSourceItem> selectedItems, Dictionary<string, string> localizations)
    {
      this.Localizations = localizations;
      this.sourceItems = new ObservableCollection<MetaSourceItem>(sourceItems);
      this.selectedItems = new ObservableCollection<MetaSourceItem>(selectedItems);
      // The search list starts as its own collection holding the same items as the source, so
      // filtering it never changes SourceItems.
      this.searchResultItems = new ObservableCollection<MetaSourceItem>(sourceItems);

      // Add is enabled only while SelectedItemToAdd is in the search results. Remove, MoveUp and
      // MoveDown are enabled only while SelectedItemToRemove is in the selected list, and it must
      // not be first for MoveUp or last for MoveDown.
      this.AddCommand = new DelegateCommand(this.Add, () => this.SearchResultItems.IndexOf(this.SelectedItemToAdd) != -1);
      this.RemoveCommand = new DelegateCommand(this.Remove, () => this.SelectedItems.IndexOf(this.SelectedItemToRemove) != -1);
      this.MoveUpCommand = new DelegateCommand(this.MoveUp, () => this.SelectedItems.IndexOf(this.SelectedItemToRemove) > 0);
      this.MoveDownCommand = new DelegateCommand(this.MoveDown, () => this.SelectedItems.IndexOf(this.SelectedItemToRemove) >= 0 && this.SelectedItems.IndexOf(this.SelectedItemToRemove) < this.SelectedItems.Count - 1);
      this.SearchCommand = new DelegateCommand<string>(this.Search);
      this.ClearCommand = new DelegateCommand(this.Clear);
    }

    #region Getters & Setters

    public ObservableCollection<MetaSourceItem> SourceItems
    {
      get { return sourceItems; }
      set
      {
        sourceItems = value;
        OnNotifyPropertyChanged("SourceItems");
      }
    }

    public ObservableCollection<MetaSourceItem> SelectedItems
    {
      get { return selectedItems; }
      set
      {
        selectedItems = value;
        OnNotifyPropertyChanged("SelectedItems");
      }
    }

    public ObservableCollection<MetaSourceItem> SearchResultItems
    {
      get { return searchResultItems; }
      set
      {
        searchResultItems = value;
        OnNotifyPropertyChanged("SearchResult");
      }
    }

    public MetaSourceItem SelectedItemToAdd
    {
      get { return selectedItemToAdd; }
      set
      {
        this.selectedItemToAdd = value;
        OnNotifyPropertyChanged("SelectedItemToAdd");
        this.AddCommand.RaiseCanExecuteChanged();
      }
    }

    public MetaSourceItem SelectedItemToRemove
    {
      get { return selectedItemToRemove; }
      set
      {
        this.selectedItemToRemove = value;
        OnNotifyPropertyChanged("SelectedItemToRemove");
        // A new removal selection can change whether it can be removed or moved, so all three
        // dependent commands are re-evaluated.
        this.RemoveCommand.RaiseCanExecuteChanged();
        this.MoveUpCommand.RaiseCanExecuteChanged();
        this.MoveDownCommand.RaiseCanExecuteChanged();
      }
    }

    public Dictionary<string, string> Localizations { get; set; }

    public string ButtonSearchContent
    {
      get { return !this.Localizations.ContainsKey("/Buttons/Search") ? "Search" : this.Localizations["/Buttons/Search"]; }
    }

    public string ButtonClearContent
    {
      get { return !this.Localizations.ContainsKey("/Buttons/Clear") ? "Clear" : this.Localizations["/Buttons/Clear"]; }
    }
    #endregion

    #region Commands

    public DelegateCommand AddCommand { get; set; }
    public DelegateCommand RemoveCommand { get; set; }
    public DelegateCommand MoveUpCommand { get; set; }
    public DelegateCommand MoveDownCommand { get; set; }
    public DelegateCommand<string> SearchCommand { get; set; }
    public DelegateCommand ClearCommand { get; set; }

    #endregion

    #region Private Methods

    private void Clear()
    {
      this.SearchResultItems.Clear();
      // The full source list is refilled into the existing search collection rather than replacing
      // it, so anything bound to it sees the change through collection notifications.
      foreach (var o in this.SourceItems.ToList())
      {
        this.SearchResultItems.Add(o);
      }
    }

    private void Search(string searchTerm)
    {
      this.SearchResultItems.Clear();
      // Keeps source items whose Description contains the term anywhere, ignoring case under
      // invariant-culture rules; "ann" matches "Joanne".
      foreach (var o in this.SourceItems.Where(o => o.Description.IndexOf(searchTerm, StringComparison.InvariantCultureIgnoreCase) != -1))
      {
        this.SearchResultItems.Add(o);
      }
    }

    private void Add()
    {
      var index = this.SearchResultItems.IndexOf(this.SelectedItemToAdd);
      if (index >= 0)
      {
        var item = this.SearchResultItems[index];
        // The item leaves both the source and the filtered list, so a later Clear or Search cannot
        // offer it again while it is selected.
        this.SourceItems.RemoveAt(this.SourceItems.IndexOf(this.SelectedItemToAdd));
        this.SearchResultItems.RemoveAt(index);
        this.SelectedItems.Add(item);
        // The newly added item, now last in SelectedItems, becomes the item to remove.
        this.SelectedItemToRemove = this.SelectedItems[this.SelectedItems.Count - 1];
        // The add selection moves to the previous result: adding C from A, B, C, D selects B.
        // Adding the first item selects the new first one. If no results remain, the selection
        // keeps the added item, which disables AddCommand.
        if (index - 1 >= 0)
        {
          this.SelectedItemToAdd = this.SearchResultItems[index - 1];
        }
        else if (this.SearchResultItems.Count > 0)
        {
          this.SelectedItemToAdd = this.SearchResultItems[0];
        }
      }

      this.AddCommand.RaiseCanExecuteChanged();
    }

    private void Remove()
    {
      var index = this.SelectedItems.IndexOf(this.SelectedItemToRemove);
      if (index >= 0)
      {
        var item = this.SelectedItems[index];
        this.SelectedItems.RemoveAt(index);
        // The removed item is appended to the end of both the search and source lists, whatever
        // the current search term, and becomes the item to add.
        this.SearchResultItems.Add(item);
        this.SourceItems.Add(item);
        this.SelectedItemToAdd = this.SearchResultItems[this.SearchResultItems.Count - 1];
        // The removal selection falls back to the previous selected item, or to the new first one
        // when the first item was removed.
        if (index - 1 >= 0)
        {
          this.SelectedItemToRemove = this.SelectedItems[index - 1];
        }
        else if (this.SelectedItems.Count > 0)
        {
          this.SelectedItemToRemove = this.SelectedItems[0];
        }
      }

      this.RemoveCommand.RaiseCanExecuteChanged();
    }

    private void MoveUp()
    {
      var index = this.SelectedItems.IndexOf(this.SelectedItemToRemove);
      // Removing the item and reinserting it one place earlier swaps it with its predecessor:
      // moving C in A, B, C gives A, C, B, with C still selected.
      if (index >= 1)
      {
        var item = this.SelectedItems[index];
        this.SelectedItems.RemoveAt(index);
        index--;
        this.SelectedItems.Insert(index, item);
        this.SelectedItemToRemove = this.SelectedItems[index];
      }

      this.MoveUpCommand.RaiseCanExecuteChanged();
    }

    private void MoveDown()
    {
      var index = this.SelectedItems.IndexOf(this.SelectedItemToRemove);
      // Count - 2 is the last index that has a successor, so with three items only indexes 0 and 1
      // can move down.
      if (index >= 0 && index <= this.SelectedItems.Count - 2)
      {
        var item = this.SelectedItems[index];
        this.SelectedItems.RemoveAt(index);
        index++;
        this.SelectedItems.Insert(index, item);
        this.SelectedItemToRemove = this.SelectedItems[index];
      }

      this.MoveDownCommand.RaiseCanExecuteChanged();
    }
    #endregion
  }
}
