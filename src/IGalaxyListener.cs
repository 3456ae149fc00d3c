/*
 * Holds a native listener pointer and frees the native object on dispose only when this wrapper
 * owns it; the finalizer and explicit disposal share the one Dispose path, which is safe to
 * repeat.
 */
using System;
using System.Runtime.InteropServices;

namespace Galaxy.Api {

public class IGalaxyListener : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal IGalaxyListener(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IGalaxyListener obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IGalaxyListener() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Cleared before the delete, so the native object is freed at most once even if Dispose
          // runs again.
          swigCMemOwn = false;
          GalaxyInstancePINVOKE.delete_IGalaxyListener(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

}

}
