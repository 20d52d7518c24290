// Stand-in for Microsoft.JScript (VsaEngine.CreateEngine and Close, Eval.JScriptEvaluate) as Diagnose.cs
// calls it; the script is run by Jint.
using Jint;
using Jint.Native;
using Jint.Runtime;

namespace Microsoft.JScript.Vsa
{
    public class VsaEngine
    {
        internal readonly Engine Engine = new Engine();

        public static VsaEngine CreateEngine()
        {
            return new VsaEngine();
        }

        public void Close()
        {
            Engine.Dispose();
        }
    }
}

namespace Microsoft.JScript
{
    public static class Eval
    {
        /// <summary>
        /// The value of the script's last statement: a number, string or boolean as its .NET
        /// value; an object (an array) as its script string, so an array reads as its elements
        /// joined by commas.
        /// </summary>
        public static object JScriptEvaluate(string source, Vsa.VsaEngine engine)
        {
            JsValue value = engine.Engine.Evaluate(source);
            return value.IsObject() ? TypeConverter.ToString(value) : value.ToObject();
        }
    }
}
