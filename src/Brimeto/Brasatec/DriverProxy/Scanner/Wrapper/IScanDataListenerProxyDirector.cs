using System;
using System.Reflection;

namespace Brimeto.Brasatec.DriverProxy.Scanner.Wrapper {
public partial class IScanDataListenerProxy {
  /// <summary>
  /// True when a subclass overrides the named method with these parameter types.
  /// </summary>
  private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes) {
    MethodInfo methodInfo = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, methodTypes, null);
    return methodInfo != null && methodInfo.DeclaringType.IsSubclassOf(typeof(IScanDataListenerProxy));
  }
}

}
