/*
 * Wraps a native listener object and exposes the type id for storage-synchronization listeners
 * through a static call. The instance keeps its own handle to the native pointer and gives an
 * upcast pointer to its base. Dispose frees the native object only when this instance owns it,
 * then passes on to the base Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace Galaxy.Api {

public abstract class GalaxyTypeAwareListenerStorageSynchronization : IGalaxyListener {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base gets the upcast pointer, while swigCPtr keeps the pointer as given for this class's
  /// own native calls.
  /// </summary>
  internal GalaxyTypeAwareListenerStorageSynchronization(IntPtr cPtr, bool cMemoryOwn) : base(GalaxyInstancePINVOKE.GalaxyTypeAwareListenerStorageSynchronization_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public GalaxyTypeAwareListenerStorageSynchronization() : this(GalaxyInstancePINVOKE.new_GalaxyTypeAwareListenerStorageSynchronization(), true) {
    // Native errors are raised as pending exceptions and only surface here, after the native
    // object has been made.
    if (GalaxyInstancePINVOKE.SWIGPendingException.Pending) throw GalaxyInstancePINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(GalaxyTypeAwareListenerStorageSynchronization obj) {
    // A null wrapper maps to a zero handle, so native calls receive a null pointer instead of the
    // call failing in C#.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~GalaxyTypeAwareListenerStorageSynchronization() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        // Ownership is cleared before the delete, so a later Dispose, such as the one from the
        // finalizer, cannot free the object twice.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GalaxyInstancePINVOKE.delete_GalaxyTypeAwareListenerStorageSynchronization(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

public static uint GetListenerType() {
    uint ret = GalaxyInstancePINVOKE.GalaxyTypeAwareListenerStorageSynchronization_GetListenerType();
    if (GalaxyInstancePINVOKE.SWIGPendingException.Pending) throw GalaxyInstancePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
