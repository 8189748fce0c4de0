// Stands in for the members of Silverlight's System.Windows.Application that its subclass App uses and WPF's
// Application lacks as instance members or events (RootVisual, UnhandledException), for
// StartupEventArgs.InitParams, ApplicationUnhandledExceptionEventArgs and Deployment (System.Windows.dll).
// Silverlight.targets maps the XAML element Application to Silverlight.Windows.Application, so App.xaml's
// App derives from it. Compile-only: no plug-in starts the application here.
using System;
using System.Collections.Generic;
using System.Windows;

namespace Silverlight.Windows
{
  public class Application : System.Windows.Application
  {
    public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

    public UIElement RootVisual
    {
      get { return ((System.Windows.Application)this).RootVisual; }
      set { ((System.Windows.Application)this).RootVisual = value; }
    }
  }
}

namespace System.Windows
{
  public class ApplicationUnhandledExceptionEventArgs : EventArgs
  {
    public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
    {
      this.ExceptionObject = ex;
      this.Handled = handled;
    }

    public Exception ExceptionObject { get; set; }

    public bool Handled { get; set; }
  }

  public sealed class Deployment : DependencyObject
  {
    public static Deployment Current { get; } = new Deployment();
  }

  public static class StartupEventArgsExtensions
  {
    extension(StartupEventArgs e)
    {
      public IDictionary<string, string> InitParams
      {
        get { return Application.Current.Host.InitParams; }
      }
    }
  }
}
