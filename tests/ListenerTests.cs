/*
 * Drives the native library's storage synchronization signals and checks which results each
 * listener records: a global listener between construction and disposal, one built with a
 * handed-in registrar, a plain listener only while registered by hand, and raw failure codes and
 * native errors passed through as given.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Galaxy.Api;
using Xunit;

// One class, so that the tests, which share the one native registrar, never run in parallel.
public class ListenerTests {
  [DllImport("GalaxyInstance")]
  private static extern void SignalStorageSynchronizationSuccess();

  [DllImport("GalaxyInstance")]
  private static extern void SignalStorageSynchronizationFailure(int failureReason);

  private class GlobalListener : GlobalStorageSynchronizationListener {
    public List<string> Heard = new List<string>();
    public GlobalListener() {}
    public GlobalListener(ref IListenerRegistrar registrar) : base(ref registrar) {}
    public override void OnStorageSynchronizationSuccess() { Heard.Add("success"); }
    public override void OnStorageSynchronizationFailure(FailureReason failureReason) { Heard.Add(failureReason.ToString()); }
  }

  private class PlainListener : IStorageSynchronizationListener {
    public List<string> Heard = new List<string>();
    public override void OnStorageSynchronizationSuccess() { Heard.Add("success"); }
    public override void OnStorageSynchronizationFailure(FailureReason failureReason) { Heard.Add(failureReason.ToString()); }
  }

  [Fact]
  public void GlobalListenerHearsResultsUntilDisposed() {
    // Listeners made and disposed on many threads at once must leave the shared map whole.
    Parallel.For(0, 1000000, i => new PlainListener().Dispose());
    var listener = new GlobalListener();
    SignalStorageSynchronizationSuccess();
    SignalStorageSynchronizationFailure((int) IStorageSynchronizationListener.FailureReason.FAILURE_REASON_CONNECTION_FAILURE);
    listener.Dispose();
    // A second Dispose must be a no-op rather than an error.
    listener.Dispose();
    // Sent after disposal, this success must not reach the listener, so only two entries are
    // expected.
    SignalStorageSynchronizationSuccess();
    Assert.Equal(new[] { "success", "FAILURE_REASON_CONNECTION_FAILURE" }, listener.Heard);
  }

  [Fact]
  public void ListenerWithHandedInRegistrarHears() {
    IListenerRegistrar registrar = GalaxyInstance.ListenerRegistrar();
    // The using block disposes the listener once the assertion has run.
    using (var listener = new GlobalListener(ref registrar)) {
      SignalStorageSynchronizationSuccess();
      Assert.Equal(new[] { "success" }, listener.Heard);
    }
  }

  [Fact]
  public void ListenerRegisteredByHandHearsOnlyWhileRegistered() {
    uint listenerType = GalaxyTypeAwareListenerStorageSynchronization.GetListenerType();
    using (var listener = new PlainListener()) {
      // Sent before Register, so the plain listener does not record it.
      SignalStorageSynchronizationSuccess();
      GalaxyInstance.ListenerRegistrar().Register(listenerType, listener);
      // Code 0 arrives as FAILURE_REASON_UNDEFINED, the only entry the listener records.
      SignalStorageSynchronizationFailure(0);
      GalaxyInstance.ListenerRegistrar().Unregister(listenerType, listener);
      // After Unregister this success is not recorded.
      SignalStorageSynchronizationSuccess();
      Assert.Equal(new[] { "FAILURE_REASON_UNDEFINED" }, listener.Heard);
    }
  }

  [Fact]
  public void FailureCodesAndNativeErrorsArriveAsGiven() {
    using (var listener = new GlobalListener()) {
      // 7 has no named enum member, so the enum's ToString yields "7".
      SignalStorageSynchronizationFailure(7);
      Assert.Equal(new[] { "7" }, listener.Heard);
    }
    uint listenerType = GalaxyTypeAwareListenerStorageSynchronization.GetListenerType();
    // getCPtr turns the null listener into a zero handle, and the native error comes back through
    // the pending exception that Register rethrows.
    Exception error = Assert.ThrowsAny<Exception>(() => GalaxyInstance.ListenerRegistrar().Register(listenerType, null));
    Assert.Equal("cannot register a null listener", error.Message);
  }
}
