/*
 * Receives native storage-synchronization callbacks and turns them into calls to the abstract
 * success and failure methods. Construction creates the native object, records the instance in a
 * static map keyed by its native pointer, and then connects delegates. A delegate is connected
 * only for a method that a subclass overrides. The static callback methods look up the instance by
 * that pointer. If no instance is found they do nothing, so callbacks after Dispose are dropped.
 * Dispose unregisters the listener, removes the map entry and then frees the native object it
 * owns.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Galaxy.Api {

public abstract class IStorageSynchronizationListener : GalaxyTypeAwareListenerStorageSynchronization {
  private HandleRef swigCPtr;
  /// <summary>
  /// The delegates are kept in fields so they stay reachable while native code holds their function
  /// pointers.
  /// </summary>
  private SwigDelegateIStorageSynchronizationListener_0 swigDelegate0;
  private SwigDelegateIStorageSynchronizationListener_1 swigDelegate1;

  internal IStorageSynchronizationListener(IntPtr cPtr, bool cMemoryOwn) : base(GalaxyInstancePINVOKE.IStorageSynchronizationListener_SWIGUpcast(cPtr), cMemoryOwn) {
      lock(listeners) {
        // Add throws if the pointer is already mapped, so two live instances can never share one
        // native address.
        listeners.Add(cPtr, this);
      }
      swigCPtr = new HandleRef(this, cPtr);
  }

  public IStorageSynchronizationListener() : this(GalaxyInstancePINVOKE.new_IStorageSynchronizationListener(), true) {
    if (GalaxyInstancePINVOKE.SWIGPendingException.Pending) throw GalaxyInstancePINVOKE.SWIGPendingException.Retrieve();
    // Delegates are connected only once the native object exists and no native exception is
    // pending.
    SwigDirectorConnect();
  }

  internal static HandleRef getCPtr(IStorageSynchronizationListener obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IStorageSynchronizationListener() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if (GalaxyInstance.ListenerRegistrar() != null) {
        GalaxyInstance.ListenerRegistrar().Unregister(Galaxy.Api.GalaxyTypeAwareListenerStorageSynchronization.GetListenerType(), this);
      }
      if (swigCPtr.Handle != IntPtr.Zero) {
        IntPtr tmpPtr = swigCPtr.Handle;
        // Removed from the map before the native object is freed, so a listener that is given the
        // same address next can be mapped, and later native callbacks for this pointer are ignored.
        lock(listeners) {
          if (listeners.ContainsKey(tmpPtr)) listeners.Remove(tmpPtr);
        }
        if (swigCMemOwn) {
          swigCMemOwn = false;
          GalaxyInstancePINVOKE.delete_IStorageSynchronizationListener(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// The values match the integers that native code passes to the failure callback.
  /// </summary>
  public enum FailureReason {
    FAILURE_REASON_UNDEFINED = 0,
    FAILURE_REASON_CONNECTION_FAILURE = 1    
  }

  public delegate void SwigDelegateIStorageSynchronizationListener_0(IntPtr cPtr);
  public delegate void SwigDelegateIStorageSynchronizationListener_1(IntPtr cPtr, int failureReason);

  public abstract void OnStorageSynchronizationSuccess();
  public abstract void OnStorageSynchronizationFailure(FailureReason failureReason);

  private void SwigDirectorConnect() {
    // If a method is not overridden, its delegate stays null and is passed to native code as null.
    if (SwigDerivedClassHasMethod("OnStorageSynchronizationSuccess", swigMethodTypes0))
      swigDelegate0 = new SwigDelegateIStorageSynchronizationListener_0(SwigDirectorOnStorageSynchronizationSuccess);
    if (SwigDerivedClassHasMethod("OnStorageSynchronizationFailure", swigMethodTypes1))
      swigDelegate1 = new SwigDelegateIStorageSynchronizationListener_1(SwigDirectorOnStorageSynchronizationFailure);
    GalaxyInstancePINVOKE.IStorageSynchronizationListener_director_connect(swigCPtr, swigDelegate0, swigDelegate1);
  }

  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    // GetMethod matches the exact parameter types, so an empty array picks the parameterless
    // overload. The method counts as overridden only when a subclass declares it, not when it is
    // declared here.
    MethodInfo methodInfo = this.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, methodTypes, null);
    return methodInfo.DeclaringType.IsSubclassOf(typeof(IStorageSynchronizationListener));
  }

  [MonoPInvokeCallback(typeof(SwigDelegateIStorageSynchronizationListener_0))]
  private static void SwigDirectorOnStorageSynchronizationSuccess(IntPtr cPtr) {
      IStorageSynchronizationListener listener;
      // When the pointer is not mapped, TryGetValue sets listener to null, so the callback ends
      // without any call.
      lock(listeners) listeners.TryGetValue(cPtr, out listener);
      if (listener != null) listener.OnStorageSynchronizationSuccess();
  }

  [MonoPInvokeCallback(typeof(SwigDelegateIStorageSynchronizationListener_1))]
  private static void SwigDirectorOnStorageSynchronizationFailure(IntPtr cPtr, int failureReason) {
      IStorageSynchronizationListener listener;
      lock(listeners) listeners.TryGetValue(cPtr, out listener);
      // The cast does not check the value, so 1 becomes FAILURE_REASON_CONNECTION_FAILURE, while a
      // value such as 5 passes through as an unnamed enum value.
      if (listener != null) listener.OnStorageSynchronizationFailure((Galaxy.Api.IStorageSynchronizationListener.FailureReason) failureReason);
  }
  /// <summary>
  /// Shared by every instance and keyed by native pointer. Every use locks on it, as instances are
  /// made, disposed and finalized on different threads.
  /// </summary>
  private static Dictionary<IntPtr, IStorageSynchronizationListener> listeners = new Dictionary<IntPtr, IStorageSynchronizationListener>();
  /// <summary>
  /// These arrays give the parameter lists that SwigDerivedClassHasMethod looks up for the success
  /// and failure methods.
  /// </summary>
  private static Type[] swigMethodTypes0 = new Type[] { };
  private static Type[] swigMethodTypes1 = new Type[] { typeof(FailureReason) };
}

}
