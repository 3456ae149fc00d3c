/*
 * Makes a storage-synchronization listener that registers itself under the type id from
 * GalaxyTypeAwareListenerStorageSynchronization. The parameterless constructor uses the global
 * registrar only when one exists, and the other constructor uses the registrar it is given.
 * Dispose unregisters it from the global registrar before any native cleanup and then chains to
 * the base Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace Galaxy.Api {

public abstract class GlobalStorageSynchronizationListener : IStorageSynchronizationListener {
  private HandleRef swigCPtr;

  internal GlobalStorageSynchronizationListener(IntPtr cPtr, bool cMemoryOwn) : base(GalaxyInstancePINVOKE.GlobalStorageSynchronizationListener_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public GlobalStorageSynchronizationListener() {
    // With no global registrar, nothing is registered and the listener receives no callbacks
    // through registration.
    if (GalaxyInstance.ListenerRegistrar() != null) {
      GalaxyInstance.ListenerRegistrar().Register(Galaxy.Api.GalaxyTypeAwareListenerStorageSynchronization.GetListenerType(), this);
    }
  }

  /// <summary>
  /// The registrar must be non-null, because it is dereferenced without a check.
  /// </summary>
  public GlobalStorageSynchronizationListener(ref Galaxy.Api.IListenerRegistrar _registrar) {
    _registrar.Register(Galaxy.Api.GalaxyTypeAwareListenerStorageSynchronization.GetListenerType(), this);
  }

  internal static HandleRef getCPtr(GlobalStorageSynchronizationListener obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~GlobalStorageSynchronizationListener() {
    Dispose();
  }

  public override void Dispose() {
    // Unregistering runs on every Dispose call, including repeats and the one from the finalizer,
    // and runs outside the lock.
    if (GalaxyInstance.ListenerRegistrar() != null) {
      GalaxyInstance.ListenerRegistrar().Unregister(Galaxy.Api.GalaxyTypeAwareListenerStorageSynchronization.GetListenerType(), this);
    }
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GalaxyInstancePINVOKE.delete_GlobalStorageSynchronizationListener(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

}

}
