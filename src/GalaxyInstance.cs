using System;

namespace Galaxy.Api {

public class GalaxyInstance {

  /// <summary>
  /// The native side's global registrar, or null where it gives none.
  /// </summary>
  public static IListenerRegistrar ListenerRegistrar() {
    IntPtr cPtr = GalaxyInstancePINVOKE.ListenerRegistrar();
    IListenerRegistrar ret = (cPtr == IntPtr.Zero) ? null : new IListenerRegistrar(cPtr);
    if (GalaxyInstancePINVOKE.SWIGPendingException.Pending) throw GalaxyInstancePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
