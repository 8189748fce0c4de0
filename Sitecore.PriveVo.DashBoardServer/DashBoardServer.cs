/*
 * Windows service that runs three background workers on their own threads (the task logger, the
 * result handler and the scheduler) and hosts the dashboard web service. OnStart launches each
 * worker thread and opens the host; OnStop sets each worker's stop flag and closes the host
 * without waiting for the threads to end.
 */
using System;
using System.ServiceProcess;
using System.Diagnostics;
using System.Threading;

namespace Sitecore.PriveVo.DashBoardServer
{  
  public class DashBoardServer: ServiceBase
  {
    private System.ComponentModel.IContainer components = null;
    private readonly DashBoardWebServiceManager DashBoardManager; 
    private readonly Scheduled scheduled;
    private readonly TaskLogger tasklogger;
    private readonly ResultHandler resulthandler;
    private Thread taskloggerThread;
    private Thread resulthandlerThread;
    private Thread scheduledThread;

    public DashBoardServer()
    {
      InitializeComponent();

      tasklogger = new TaskLogger();
      resulthandler = new ResultHandler();
      scheduled = new Scheduled();
      DashBoardManager = new DashBoardWebServiceManager();
    }
    
    protected override void OnStart(string[] args)
    {
      try
      {
        // A new thread is made only if none exists or the old one never started or has stopped, so
        // a running worker isn't duplicated.
        if (taskloggerThread == null || (taskloggerThread.ThreadState & (System.Threading.ThreadState.Unstarted | System.Threading.ThreadState.Stopped)) != 0)
        {
          taskloggerThread = new Thread(tasklogger.StartLogging);
          taskloggerThread.Start();
        }

        if (resulthandlerThread == null || (resulthandlerThread.ThreadState & (System.Threading.ThreadState.Unstarted | System.Threading.ThreadState.Stopped)) != 0)
        {
          resulthandlerThread = new Thread(resulthandler.StartLogging);
          resulthandlerThread.Start();
        }

        if (scheduledThread == null || (scheduledThread.ThreadState & (System.Threading.ThreadState.Unstarted | System.Threading.ThreadState.Stopped)) != 0)
        {
          scheduledThread = new Thread(scheduled.Distribute);
          scheduledThread.Start();
        }
        
        // Start logs and swallows its own failures, so they don't reach the catch below.
        DashBoardManager.Start(); 
      }
      catch (Exception ex)
      {
        EventLog log = new EventLog();
        log.Log = "Application";
        log.Source = "OnStart";
        log.WriteEntry(ex.StackTrace);
        log.WriteEntry(ex.Message);
        log.Close();
      }
    }

    protected override void OnStop()
    {
      // Flags are set only for threads still alive; ResultHandler and Scheduled read their flag
      // once per pass, so they end after the current pass and its sleep.
      if (taskloggerThread != null && taskloggerThread.IsAlive) tasklogger.StopRunning();
      if (resulthandlerThread != null && resulthandlerThread.IsAlive) resulthandler.StopRunning();
      if (scheduledThread != null && scheduledThread.IsAlive) scheduled.StopRunning();

      DashBoardManager.Stop();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null) components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      ServiceName = "PriveVo Dashboard Server";
    }
  }
}
