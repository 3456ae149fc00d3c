/*
 * Runs a listener through one success and one connection failure signalled by the native library,
 * printing each result, and disposes it once both signals are sent.
 */
using System;
using System.Runtime.InteropServices;
using Galaxy.Api;

class PrintingListener : GlobalStorageSynchronizationListener {
  public override void OnStorageSynchronizationSuccess() {
    Console.WriteLine("Storage synchronization succeeded");
  }

  public override void OnStorageSynchronizationFailure(FailureReason failureReason) {
    // An enum value with no named member prints as its number rather than a name.
    Console.WriteLine("Storage synchronization failed: " + failureReason);
  }
}

static class Program {
  // The host's part, done here by the stand-in for the platform's native library.
  [DllImport("GalaxyInstance")]
  static extern void SignalStorageSynchronizationSuccess();

  [DllImport("GalaxyInstance")]
  static extern void SignalStorageSynchronizationFailure(int failureReason);

  static void Main() {
    var listener = new PrintingListener();
    SignalStorageSynchronizationSuccess();
    // The cast is needed because the native signal takes the failure reason as a plain int code.
    SignalStorageSynchronizationFailure((int) IStorageSynchronizationListener.FailureReason.FAILURE_REASON_CONNECTION_FAILURE);
    listener.Dispose();
  }
}
