/*
 * Interactivity trigger that runs its actions when the chosen key is pressed with exactly the
 * chosen modifiers. It listens for KeyDown on the topmost element above the one it is attached to,
 * so the shortcut fires when focus is anywhere inside that root.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Sitecore.PriveVo.Silverlight.Controls.Common
{
	public class KeyTrigger : TriggerBase<FrameworkElement>
	{
		public static readonly DependencyProperty KeyProperty = DependencyProperty.Register(
			"Key", typeof(Key), typeof(KeyTrigger), new PropertyMetadata(default(Key)));

		public static readonly DependencyProperty ModifiersProperty = DependencyProperty.Register(
			"Modifiers", typeof(ModifierKeys), typeof(KeyTrigger), new PropertyMetadata(default(ModifierKeys)));

		private FrameworkElement root;

		public Key Key
		{
			get { return (Key)this.GetValue(KeyProperty); }
			set { this.SetValue(KeyProperty, value); }
		}

		public ModifierKeys Modifiers
		{
			get { return (ModifierKeys)this.GetValue(ModifiersProperty); }
			set { this.SetValue(ModifiersProperty, value); }
		}

		protected override void OnAttached()
		{
			base.OnAttached();

			// The root is resolved once at attach time; OnDetaching unsubscribes from this same
			// stored element, which keeps subscribe and unsubscribe paired.
			this.root = this.FindRoot(this.AssociatedObject);

			this.root.KeyDown += this.HandleHostKeyDown;
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();
			this.root.KeyDown -= this.HandleHostKeyDown;
		}

		/// <summary>
		/// Walks Parent links until the next one is not a FrameworkElement and returns the last
		/// element reached.
		/// </summary>
		private FrameworkElement FindRoot(FrameworkElement element)
		{
			var current = element;
			while (current != null)
			{
				element = current;
				current = element.Parent as FrameworkElement;
			}
			return element;
		}

		private void HandleHostKeyDown(object sender, KeyEventArgs e)
		{
			// Modifiers must match exactly: with Modifiers set to Control, Ctrl+Shift+key does not
			// fire.
			if (e.Key == this.Key && Keyboard.Modifiers == this.Modifiers)
			{
				this.InvokeActions(e);
			}
		}
	}
}
