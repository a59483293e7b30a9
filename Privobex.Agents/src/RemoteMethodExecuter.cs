/*
 * Turns a delegate into the method, target and argument array that IRemoteMethodExecuter expects.
 * Each typed overload funnels into the Delegate-based InvokeMethodAsync, which rejects nulls and
 * splits the delegate. The Func overloads then cast the object result back to TResult.
 */
using System;
using System.Threading.Tasks;

namespace Privobex.Agents
{
    /// <summary>
    /// Shorter ways to invoke a delegate's method through an <see cref="IRemoteMethodExecuter"/>.
    /// </summary>
    public static class RemoteMethodExecuter
    {
        public static Task<object> InvokeMethodAsync(this IRemoteMethodExecuter executer, Delegate method, params object[] arguments)
        {
            if (executer == null)
                throw new ArgumentNullException(nameof(executer));
            if (method == null)
                throw new ArgumentNullException(nameof(method));

            // Target is null for a static method, so the call carries no instance. For an instance
            // method it is the object the delegate was bound to.
            return executer.InvokeMethodAsync(method.Method, method.Target, arguments);
        }
        public static Task InvokeActionAsync<T1>(this IRemoteMethodExecuter executer, Action<T1> action, T1 arg1)
        {
            // The Action overloads hand back the same task typed as plain Task, so callers can
            // await completion but do not see the object result.
            return InvokeMethodAsync(executer, action, arg1);
        }
        public static Task InvokeActionAsync<T1, T2>(this IRemoteMethodExecuter executer, Action<T1, T2> action, T1 arg1, T2 arg2)
        {
            return InvokeMethodAsync(executer, action, arg1, arg2);
        }
        public static Task InvokeActionAsync<T1, T2, T3>(this IRemoteMethodExecuter executer, Action<T1, T2, T3> action, T1 arg1, T2 arg2, T3 arg3)
        {
            return InvokeMethodAsync(executer, action, arg1, arg2, arg3);
        }
        public static async Task<TResult> InvokeFuncAsync<T1, TResult>(this IRemoteMethodExecuter executer, Func<T1, TResult> func, T1 arg1)
        {
            // The cast unboxes the object result. A null result with a value-type TResult such as
            // int throws NullReferenceException.
            return (TResult)await InvokeMethodAsync(executer, func, arg1).ConfigureAwait(false);
        }
        public static async Task<TResult> InvokeFuncAsync<T1, T2, TResult>(this IRemoteMethodExecuter executer, Func<T1, T2, TResult> func, T1 arg1, T2 arg2)
        {
            return (TResult)await InvokeMethodAsync(executer, func, arg1, arg2).ConfigureAwait(false);
        }
    }
}
