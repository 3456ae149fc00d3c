/*
 * Declares the entry points into the native GalaxyInstance library and carries native errors back
 * to managed callers. The static constructor registers SetPendingError with the native side before
 * any entry point is used. The native side calls SetPendingError to record an error in a
 * per-thread slot. After a native call, the wrapper checks Pending and throws what Retrieve
 * returns.
 */
using System;
using System.Runtime.InteropServices;

namespace Galaxy.Api {

internal class GalaxyInstancePINVOKE {

  /// <summary>
  /// An error the native side reported during a call, kept per thread until the wrapper that made
  /// the call retrieves and throws it.
  /// </summary>
  public class SWIGPendingException {
    /// <summary>
    /// Per thread, so an error recorded by a call on one thread is not thrown on another.
    /// </summary>
    [ThreadStatic]
    internal static Exception pendingException;

    public static bool Pending {
      get { return pendingException != null; }
    }

    public static Exception Retrieve() {
      // Returns null when nothing is pending.
      Exception e = pendingException;
      // Clearing the slot keeps one error from being thrown again after a later call.
      pendingException = null;
      return e;
    }
  }

  public delegate void SWIGErrorDelegate(string message);

  /// <summary>
  /// Held in a field so the delegate handed to native code stays reachable.
  /// </summary>
  private static SWIGErrorDelegate swigErrorDelegate = new SWIGErrorDelegate(SetPendingError);

  /// <summary>
  /// The callback is static and marked so that native code can reach it through the delegate.
  /// </summary>
  [MonoPInvokeCallback(typeof(SWIGErrorDelegate))]
  private static void SetPendingError(string message) {
    // This overwrites any error not yet retrieved, so only the latest message is kept.
    SWIGPendingException.pendingException = new Exception(message);
  }

  /// <summary>
  /// Runs once, before the first native call, so that every error the native side reports reaches
  /// SWIGPendingException.
  /// </summary>
  static GalaxyInstancePINVOKE() {
    // The runtime runs this before any static member of the class is used, so the callback is in
    // place before the first extern call.
    SWIGRegisterErrorCallback_GalaxyInstance(swigErrorDelegate);
  }

  [DllImport("GalaxyInstance")]
  private static extern void SWIGRegisterErrorCallback_GalaxyInstance(SWIGErrorDelegate errorCallback);

  [DllImport("GalaxyInstance")]
  public static extern void delete_IGalaxyListener(HandleRef jarg1);

  [DllImport("GalaxyInstance")]
  public static extern IntPtr ListenerRegistrar();

  [DllImport("GalaxyInstance")]
  public static extern void IListenerRegistrar_Register(HandleRef jarg1, uint jarg2, HandleRef jarg3);

  [DllImport("GalaxyInstance")]
  public static extern void IListenerRegistrar_Unregister(HandleRef jarg1, uint jarg2, HandleRef jarg3);

  [DllImport("GalaxyInstance")]
  public static extern IntPtr new_GalaxyTypeAwareListenerStorageSynchronization();

  [DllImport("GalaxyInstance")]
  public static extern void delete_GalaxyTypeAwareListenerStorageSynchronization(HandleRef jarg1);

  [DllImport("GalaxyInstance")]
  public static extern uint GalaxyTypeAwareListenerStorageSynchronization_GetListenerType();

  /// <summary>
  /// The SWIGUpcast entry points turn a native pointer to the derived object into its pointer as
  /// the base class.
  /// </summary>
  [DllImport("GalaxyInstance")]
  public static extern IntPtr GalaxyTypeAwareListenerStorageSynchronization_SWIGUpcast(IntPtr jarg1);

  [DllImport("GalaxyInstance")]
  public static extern IntPtr new_IStorageSynchronizationListener();

  [DllImport("GalaxyInstance")]
  public static extern void delete_IStorageSynchronizationListener(HandleRef jarg1);

  [DllImport("GalaxyInstance")]
  public static extern void IStorageSynchronizationListener_director_connect(HandleRef jarg1, IStorageSynchronizationListener.SwigDelegateIStorageSynchronizationListener_0 delegate0, IStorageSynchronizationListener.SwigDelegateIStorageSynchronizationListener_1 delegate1);

  [DllImport("GalaxyInstance")]
  public static extern IntPtr IStorageSynchronizationListener_SWIGUpcast(IntPtr jarg1);

  [DllImport("GalaxyInstance")]
  public static extern void delete_GlobalStorageSynchronizationListener(HandleRef jarg1);

  [DllImport("GalaxyInstance")]
  public static extern IntPtr GlobalStorageSynchronizationListener_SWIGUpcast(IntPtr jarg1);
}

}
