/*
 * Bundles what is needed to run a callback in a JavaScript execution context: a Global
 * environment, a caller-supplied state value of type T, and two routine delegates. One delegate is
 * of the JavascriptExecutionContextMethod<T> form that takes such state, and the other is of the
 * plain form. The constructor fills all four through private setters, so the values never change
 * after creation.
 */
namespace Awesomium.Core
{
    using System;
    using System.Runtime.CompilerServices;

    internal class JavascriptExecutionEventArgs<T> : EventArgs, IJavascriptEventArgs
    {
        private Global environment;
        /// <summary>
        /// Its type T matches the type parameter of RoutineWithState, so this state can be handed
        /// to that delegate without a cast.
        /// </summary>
        private T state;
        private JavascriptExecutionContextMethod<T> routineWithState;
        private JavascriptExecutionContextMethod routine;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal JavascriptExecutionEventArgs(Global global, T state, JavascriptExecutionContextMethod<T> routineWithState, JavascriptExecutionContextMethod routine)
        {
            this.Environment = global;
            this.State = state;
            this.RoutineWithState = routineWithState;
            this.Routine = routine;
        }

        public Global Environment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.environment;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.environment = value;
            }
        }

        public T State
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.state;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.state = value;
            }
        }

        public JavascriptExecutionContextMethod<T> RoutineWithState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.routineWithState;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.routineWithState = value;
            }
        }

        public JavascriptExecutionContextMethod Routine
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.routine;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.routine = value;
            }
        }
    }
}
