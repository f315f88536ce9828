/*
 * Evaluates JavaScript text and applies JScript operator semantics to arbitrary values from
 * managed code. On first use, the static constructor tries to create a JScript engine and compiles
 * a JScript class that implements IEval in memory. The static wrappers then forward each operation
 * to that compiled instance. Evaluate tries the engine first and falls back to the compiled class,
 * while the operators use only the compiled class. The undefined value and a shared empty object
 * and array are read once from the instance.
 */
using Microsoft.JScript;
using Microsoft.JScript.Vsa;
using System;
using System.CodeDom.Compiler;
using System.Reflection;

namespace Awesomium.Core
{
    /// <summary>
    /// The operations of the Javascript evaluator compiled at run time by <see cref="JSEvaluator" />
    /// (public, so the compiled JScript class can implement it).
    /// </summary>
    public interface IEval
    {
        /// <summary>
        /// Implemented with JScript eval, so the result is whatever JScript yields, boxed as
        /// object.
        /// </summary>
        object Evaluate(string expression);
        object Plus(object v1, object v2);
        object Minus(object v1, object v2);
        /// <summary>
        /// Multiplication, JScript *.
        /// </summary>
        object Produce(object v1, object v2);
        object Divide(object v1, object v2);
        object BitOr(object v1, object v2);
        object BitAnd(object v1, object v2);
        /// <summary>
        /// Bitwise exclusive or, JScript ^.
        /// </summary>
        object BitExclude(object v1, object v2);
        object Remainder(object v1, object v2);
        object Greater(object v1, object v2);
        object GreaterOrEqual(object v1, object v2);
        object Less(object v1, object v2);
        object LessOrEqual(object v1, object v2);
        /// <summary>
        /// These return fields of the single compiled instance, so callers get the same object and
        /// array every time, not fresh ones.
        /// </summary>
        object GetUndefined();
        object GetJSObject();
        object GetJSArray();
    }

    static class JSEvaluator
    {
        /// <summary>
        /// Instance of the compiled JScript Evaluator class; stays null if compilation reports
        /// errors.
        /// </summary>
        static IEval evaluator;
        static VsaEngine engine;
        /// <summary>
        /// True only when engine creation returned a non-null engine; it decides whether Evaluate
        /// tries the engine path.
        /// </summary>
        static bool hasEngine;

        static JSEvaluator()
        {
            // Any exception here is swallowed and leaves hasEngine false, so Evaluate then relies
            // only on the compiled class.
            try
            {
                engine = VsaEngine.CreateEngine();
                hasEngine = engine != null;
            }
            catch
            {
            }

            // The compiler references this assembly's file so that the JScript source's import of
            // Awesomium.Core can resolve IEval, which is why IEval is public.
            var str = typeof(JSEvaluator).Assembly.Location;
            var p = new string[1];
            p[0] = str;

            var prov = new JScriptCodeProvider();

            var cp = new CompilerParameters(p)
            {
                GenerateInMemory = true,
            };

            // sU is declared without a value, so it holds JScript undefined; sO and sA are one
            // empty object and one empty array per instance. Operators keep JScript coercion: for
            // example, Plus("1", 2) gives "12" and Minus("5", 2) gives 3.
            var result = prov.CompileAssemblyFromSource(cp, @"
import Awesomium.Core;
package JScript
{
    class Evaluator implements IEval
    {
        var sU;
        var sO = {};
        var sA = [];
        public function Evaluate(expression : String) : Object
        {
            return eval(expression);
        }

        public function Plus(v1, v2) : Object
        {
            return v1 + v2;
        }

        public function Minus(v1, v2) : Object
        {
            return v1 - v2;
        }

        public function Produce(v1, v2) : Object
        {
            return v1 * v2;
        }

        public function Divide(v1, v2) : Object
        {
            return v1 / v2;
        }

        public function BitOr(v1, v2) : Object
        {
            return v1 | v2;
        }

        public function BitAnd(v1, v2) : Object
        {
            return v1 & v2;
        }

        public function BitExclude(v1, v2) : Object
        {
            return v1 ^ v2;
        }

        public function Remainder(v1, v2) : Object
        {
            return v1 % v2;
        }

        public function Greater(v1, v2) : Object
        {
            return v1 > v2;
        }

        public function GreaterOrEqual(v1, v2) : Object
        {
            return v1 >= v2;
        }

        public function Less(v1, v2) : Object
        {
            return v1 < v2;
        }

        public function LessOrEqual(v1, v2) : Object
        {
            return v1 <= v2;
        }

        public function GetUndefined() : Object
        {
            return sU;
        }

        public function GetJSObject() : Object
        {
            return sO;
        }

        public function GetJSArray() : Object
        {
            return sA;
        }
    }
}");

            // Only errors are logged, each with its number, text, file and line; warnings are
            // ignored.
            foreach (CompilerError e in result.Errors)
            {
                if (!e.IsWarning)
                    WebCore.Log(e.ErrorNumber + ": " + e.ErrorText, LogSeverity.Error, e.FileName, e.Line);
            }

            // If there are errors, the constructor returns here, so evaluator and the three
            // properties keep their default null.
            if (result == null || result.Errors.HasErrors)
                return;

            var asm = result.CompiledAssembly;
            // The name must match the package JScript and the class Evaluator in the source above.
            var evalType = asm.GetType("JScript.Evaluator");
            evaluator = (IEval)Activator.CreateInstance(evalType);
            Undefined = evaluator.GetUndefined();
            GenericObject = evaluator.GetJSObject();
            GenericArray = evaluator.GetJSArray();
        }

        private static void cInvoke_arrowtypes_slots()
        {
        }

        /// <summary>
        /// Tries the engine first; any exception from it is swallowed, and the same expression is
        /// then passed to eval in the compiled class.
        /// </summary>
        public static object Evaluate(string expression)
        {
            cInvoke_arrowtypes_slots();

            if (hasEngine)
            {
                try
                {
                    return Eval.JScriptEvaluate(expression, engine);
                }
                catch
                {
                }
            }

            return evaluator.Evaluate(expression);
        }
        /// <summary>
        /// Each operator wrapper forwards only to the compiled instance, never to the engine, so it
        /// depends on compilation having succeeded.
        /// </summary>
        public static object Plus(object v1, object v2)
        {
            cInvoke_arrowtypes_slots();
            return evaluator.Plus(v1, v2);
        }
        public static object Minus(object v1, object v2)
        {
            cInvoke_arrowtypes_slots();
            return evaluator.Minus(v1, v2);
        }
        public static object Produce(object v1, object v2)
        {
            cInvoke_arrowtypes_slots();
            return evaluator.Produce(v1, v2);
        }
        public static object Divide(object v1, object v2)
        {
            cInvoke_arrowtypes_slots();
            return evaluator.Divide(v1, v2);
        }
        public static object BitOr(object v1, object v2)
        {
            cInvoke_arrowtypes_slots();
            return evaluator.BitOr(v1, v2);
        }
        public static object BitAnd(object v1, object v2)
        {
            cInvoke_arrowtypes_slots();
            return evaluator.BitAnd(v1, v2);
        }
        public static object BitExclude(object v1, object v2)
        {
            cInvoke_arrowtypes_slots();
            return evaluator.BitExclude(v1, v2);
        }
        public static object Remainder(object v1, object v2)
        {
            cInvoke_arrowtypes_slots();
            return evaluator.Remainder(v1, v2);
        }
        public static object Greater(object v1, object v2)
        {
            cInvoke_arrowtypes_slots();
            return evaluator.Greater(v1, v2);
        }
        public static object GreaterOrEqual(object v1, object v2)
        {
            cInvoke_arrowtypes_slots();
            return evaluator.GreaterOrEqual(v1, v2);
        }
        public static object Less(object v1, object v2)
        {
            cInvoke_arrowtypes_slots();
            return evaluator.Less(v1, v2);
        }
        public static object LessOrEqual(object v1, object v2)
        {
            cInvoke_arrowtypes_slots();
            return evaluator.LessOrEqual(v1, v2);
        }

        /// <summary>
        /// Set once in the static constructor from the compiled instance; null if compilation
        /// failed.
        /// </summary>
        public static object Undefined { get; private set; }
        public static object GenericObject { get; private set; }
        public static object GenericArray { get; private set; }
    }
}
