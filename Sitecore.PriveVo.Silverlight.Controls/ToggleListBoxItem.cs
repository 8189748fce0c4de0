/*
 * A list box item that, when created with its owning ToggleListBox, hands left-button presses to
 * that list and marks them handled.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Sitecore.PriveVo.Silverlight.Controls
{
   public class ToggleListBoxItem : ListBoxItem
   {
       private readonly ToggleListBox toggleListBoxContainer;

       public ToggleListBoxItem()
       {
          
       }


       public ToggleListBoxItem(ToggleListBox customListBox)
       {
           toggleListBoxContainer = customListBox;
       }
       
       protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
       {
           // The default ListBoxItem selection runs only for items created with the parameterless
           // constructor, which have no container.
           if (toggleListBoxContainer!=null)
           {
               toggleListBoxContainer.OnItemClickSelectionChanged(this);
               e.Handled = true;
           }
           else
           {
               base.OnMouseLeftButtonDown(e); 
           }
       }
}
}
