using System;
using System.Threading.Tasks;

namespace Brimeto.Brasatec.DriverCommon
{
    /// <summary>
    /// Runs a method in the Begin/End pattern.
    /// </summary>
    public static class AsyncHelper
    {
        public static IAsyncResult BeginMethod<T>(Func<T> method, AsyncCallback callback, object state)
        {
            var task = Task.Factory.StartNew(_ => method(), state);
            if (callback != null)
            {
                task.ContinueWith(t => callback(t));
            }
            return task;
        }

        /// <summary>
        /// Waits for the method and returns its result, or rethrows the exception it threw.
        /// </summary>
        public static T EndMethod<T>(IAsyncResult asyncResult)
        {
            return ((Task<T>)asyncResult).GetAwaiter().GetResult();
        }
    }
}
