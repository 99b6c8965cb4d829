/*
 * Runs registered cleanup handlers when the application domain unloads or the process exits. The
 * static constructor builds the single Instance, whose constructor subscribes OnUnload to both
 * events. AddHandler pushes handlers under syncLock, and OnUnload calls them under the same lock
 * in stack order, so the last handler added runs first.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;

namespace l
{
  internal class ModuleUninitializer : Stack
  {
    private static object syncLock;
    internal static ModuleUninitializer Instance;

    [SecuritySafeCritical]
    internal void AddHandler(EventHandler handler)
    {
      bool lockTaken = false;
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
        Monitor.Enter(syncLock, ref lockTaken);
        // PrepareDelegate readies the handler ahead of time, so running it during unload needs no
        // further preparation.
        RuntimeHelpers.PrepareDelegate(handler);
        this.Push(handler);
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(syncLock);
        }
      }
    }

    [SecurityCritical]
    static ModuleUninitializer()
    {
      syncLock = new object();
      Instance = new ModuleUninitializer();
    }

    [SecuritySafeCritical]
    private ModuleUninitializer()
    {
      EventHandler handler = new EventHandler(this.OnUnload);
      AppDomain.CurrentDomain.DomainUnload += handler;
      AppDomain.CurrentDomain.ProcessExit += handler;
    }

    [PrePrepareMethod]
    [SecurityCritical]
    private void OnUnload(object sender, EventArgs e)
    {
      bool lockTaken = false;
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
        Monitor.Enter(syncLock, ref lockTaken);
        foreach (EventHandler handler in this)
        {
          handler(sender, e);
        }
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(syncLock);
        }
      }
    }
  }
}
