using System;

namespace Galaxy.Api {

/// <summary>
/// Marks a static method that native code calls back through a delegate of the given type.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class MonoPInvokeCallbackAttribute : Attribute {
  public MonoPInvokeCallbackAttribute(Type delegateType) {
  }
}

}
