namespace Brimeto.Brasatec.DriverProxy.Common.Bridge
{
    /// <summary>
    /// A managed object that wraps a driver proxy object.
    /// </summary>
    public interface IProxyObjectHolder<T>
    {
        T ProxyObject { get; }
    }
}
