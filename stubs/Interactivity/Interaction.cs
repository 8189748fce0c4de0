// Stands in for Blend's System.Windows.Interactivity for Silverlight (System.Windows.Interactivity.dll), which no
// registry serves for this client: behaviors and triggers attached to an element through Interaction.GetBehaviors.
using System.Collections.ObjectModel;

namespace System.Windows.Interactivity
{
  public abstract class Behavior : DependencyObject
  {
    protected DependencyObject AssociatedObjectBase { get; private set; }

    /// <summary>
    /// Attaching a behavior that is already attached to another object simply rebinds it here, and
    /// a wrong object type fails only when AssociatedObject is read; Blend's Attach throws
    /// InvalidOperationException in both cases.
    /// </summary>
    public void Attach(DependencyObject dependencyObject)
    {
      this.AssociatedObjectBase = dependencyObject;
      this.OnAttached();
    }

    public void Detach()
    {
      this.OnDetaching();
      this.AssociatedObjectBase = null;
    }

    protected virtual void OnAttached()
    {
    }

    protected virtual void OnDetaching()
    {
    }
  }

  public abstract class Behavior<T> : Behavior
    where T : DependencyObject
  {
    protected T AssociatedObject
    {
      get { return (T)this.AssociatedObjectBase; }
    }
  }

  public abstract class TriggerBase<T> : Behavior
    where T : DependencyObject
  {
    protected T AssociatedObject
    {
      get { return (T)this.AssociatedObjectBase; }
    }

    // Runs the trigger's actions; the client attaches none.
    protected void InvokeActions(object parameter)
    {
    }
  }

  public class BehaviorCollection : Collection<Behavior>
  {
    private readonly DependencyObject owner;

    internal BehaviorCollection(DependencyObject owner)
    {
      this.owner = owner;
    }

    protected override void InsertItem(int index, Behavior item)
    {
      base.InsertItem(index, item);
      item.Attach(this.owner);
    }

    protected override void RemoveItem(int index)
    {
      this[index].Detach();
      base.RemoveItem(index);
    }
  }

  public static class Interaction
  {
    private static readonly DependencyProperty BehaviorsProperty =
      DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), null);

    public static BehaviorCollection GetBehaviors(DependencyObject obj)
    {
      var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
      if (behaviors == null)
      {
        behaviors = new BehaviorCollection(obj);
        obj.SetValue(BehaviorsProperty, behaviors);
      }

      return behaviors;
    }
  }
}
