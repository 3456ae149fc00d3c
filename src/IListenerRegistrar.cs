/*
 * Wraps the native registrar without owning it and forwards register and unregister calls by
 * listener pointer, rethrowing after each call any exception the native side left pending.
 */
using System;
using System.Runtime.InteropServices;

namespace Galaxy.Api {

public class IListenerRegistrar {
  private HandleRef swigCPtr;

  internal IListenerRegistrar(IntPtr cPtr) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  public void Register(uint listenerType, IGalaxyListener listener) {
    // A null listener goes to the native side as a zero pointer; the tests expect the native side
    // to reject it with an error that the check below rethrows.
    GalaxyInstancePINVOKE.IListenerRegistrar_Register(swigCPtr, listenerType, IGalaxyListener.getCPtr(listener));
    if (GalaxyInstancePINVOKE.SWIGPendingException.Pending) throw GalaxyInstancePINVOKE.SWIGPendingException.Retrieve();
  }

  public void Unregister(uint listenerType, IGalaxyListener listener) {
    GalaxyInstancePINVOKE.IListenerRegistrar_Unregister(swigCPtr, listenerType, IGalaxyListener.getCPtr(listener));
    if (GalaxyInstancePINVOKE.SWIGPendingException.Pending) throw GalaxyInstancePINVOKE.SWIGPendingException.Retrieve();
  }

}

}
