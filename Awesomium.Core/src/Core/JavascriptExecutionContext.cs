/*
 * Tracks disposable objects created while a Javascript callback runs, and disposes them when the
 * outermost callback returns. Execute opens a scope by giving the single shared instance a fresh
 * list, runs the handler, and disposes the instance in a finally block. Nested Execute calls see
 * InExecutionContext and simply run the handler inside the scope already open. Add and Remove
 * change the list only while a scope is open, and they hold objects by weak reference so the list
 * does not keep them alive.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Awesomium.Core
{
    internal class JavascriptExecutionContext : IDisposable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        ~JavascriptExecutionContext()
        {
            Dispose(false);
        }

        /// <summary>
        /// Private, so instances come only from MakeDefault; calling SuppressFinalize here means
        /// the finalizer is not run for instances created this way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private JavascriptExecutionContext()
        {
            MaintainList();
            GC.SuppressFinalize(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dispose(Boolean disposing)
        {
            // A null list means the scope is already closed, so a second Dispose does nothing.
            if (_objects == null)
                return;

            if (disposing)
            {
                foreach (var o in _objects)
                {
                    if (o != null && o.IsAlive)
                    {
                        // A failure in one target is logged and swallowed so that the remaining
                        // objects still get disposed.
                        try
                        {
                            ((IDisposable)o.Target).Dispose();
                        }
                        catch (Exception ex)
                        {
                            AweDebug.LogException(ex);
                        }
                    }
                }
            }

            _objects.Clear();
            // Nulling the list is what makes InExecutionContext false and so ends the scope.
            _objects = null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MaintainList()
        {
            _objects = new List<WeakReference>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static JavascriptExecutionContext MakeDefault()
        {
            if (null == _default)
                _default = new JavascriptExecutionContext();

            // Always installs a new empty list, so objects from an earlier scope are not carried
            // over into this one.
            _default.MaintainList();

            return _default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Add(IDisposable o)
        {
            if (false == InExecutionContext)
                return;

            Default.Objects.Add(new WeakReference(o));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Remove(IDisposable o)
        {
            if (false == InExecutionContext)
                return;

            if (Default.Objects.Count > 0)
            {
                // Matches are gathered into a reused scratch list first, because removing from
                // _objects while enumerating it would throw.
                var list = Utilities.GetList(ref Default._cleanupList);

                foreach (var wr in Default._objects)
                {
                    if (wr.IsAlive && ReferenceEquals(wr.Target, o))
                        list.Add(wr);
                }

                foreach (var wr in list)
                {
                    Default.Objects.Remove(wr);
                }

                Utilities.ReleaseList(list, ref Default._cleanupList);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TryApplyEnvironment(IJavascriptEventArgs args)
        {
            if (null == args)
                return;
            var env = args.Environment;
            if (null == env)
                return;
            // The environment is registered only when its explicit Boolean conversion yields true.
            if ((Boolean)env)
                Add(env);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Execute<T>(Action<T> method, T arguments, JIFDelegate jsDelegate)
        {
            // This is a nested call, so the outer Execute owns cleanup and error reporting, and
            // any exception propagates up to it.
            if (InExecutionContext)
            {
                TryApplyEnvironment(arguments as IJavascriptEventArgs);
                method(arguments);
            }
            else
            {
                var executionContext = MakeDefault();
                try
                {
                    TryApplyEnvironment(arguments as IJavascriptEventArgs);
                    method(arguments);
                }
                catch (Exception ex)
                {
                    // Reports the message back to the Javascript side; a failure there is ignored
                    // so that the exception is still logged.
                    try
                    {
                        jsDelegate.ThrowError(ex.Message);
                    }
                    catch { }

                    AweDebug.LogException(ex);
                }
                finally
                {
                    // Runs whether or not the handler threw, disposing every live registered
                    // object and closing the scope.
                    if (null != executionContext)
                        executionContext.Dispose();
                }
            }
        }

        public static Boolean InExecutionContext
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return null != _default && null != (_default._objects); }
        }

        public static JavascriptExecutionContext Default
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _default; }
        }

        public List<WeakReference> Objects
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _objects; }
        }

        private static JavascriptExecutionContext _default;
        private List<WeakReference> _objects;
        private List<WeakReference> _cleanupList;
    }
}
