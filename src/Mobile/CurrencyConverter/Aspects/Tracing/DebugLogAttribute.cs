/*
 * Writes debug-level log entries around each decorated method or instance constructor. It logs one
 * entry on entry listing every argument, one on a normal return with the return value, and one
 * when an exception escapes with its type, message and stack trace. RuntimeInitialize builds the
 * qualified name once, and each handler reads it from fullName. The role attributes put this
 * aspect before ExceptionHandling aspects and let it commute with other Tracing aspects.
 */
using System;
using System.Text;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using System.Diagnostics;
using System.Reflection;
using System.Globalization;
using NLog;
using PostSharp.Aspects.Dependencies;

namespace Mobile.CurrencyConverter.Aspects.Tracing
{
    [Serializable]
    [MulticastAttributeUsage(MulticastTargets.Method | MulticastTargets.InstanceConstructor, AllowMultiple = true)]
    [ProvideAspectRole("Tracing")]
    [AspectRoleDependency(AspectDependencyAction.Order, AspectDependencyPosition.Before, "ExceptionHandling")]
    [AspectRoleDependency(AspectDependencyAction.Commute, "Tracing")]
    public sealed class DebugLogAttribute : OnMethodBoundaryAspect
    {
        /// <summary>
        /// Left out of the serialized aspect, so it stays empty until RuntimeInitialize fills it at
        /// run time.
        /// </summary>
        [NonSerialized]
        string fullName;

        /// <summary>
        /// Attribute constructor.
        /// </summary>
        public DebugLogAttribute()
        {
        }

        /// <summary>
        /// Method executed at run time.
        /// Initializes the state of the aspect instance.
        /// </summary>
        public override void RuntimeInitialize(MethodBase methodBase)
        {
            // A constructor reflects with the name ".ctor", which gives for example
            // "Ns.Account..ctor".
            this.fullName = methodBase.DeclaringType.FullName + "." + methodBase.Name;
        }
        
        public override void OnEntry(MethodExecutionArgs eventArgs)
        {
            StringBuilder log = new StringBuilder();
            log.AppendFormat(CultureInfo.InvariantCulture, "-----ENTERING {0}-----", fullName);
            log.AppendLine();
            ParameterInfo[] parameters = eventArgs.Method.GetParameters();
            for (int i = 0; i < parameters.Length; i++)
            {
                // Arguments are matched to parameters by position, and a null argument prints as
                // NULL. The value's own ToString runs under the current culture, because
                // InvariantCulture only governs the surrounding format.
                string value = eventArgs.Arguments[i] != null ? eventArgs.Arguments[i].ToString() : "NULL";
                log.AppendFormat(CultureInfo.InvariantCulture, "PARAM {0} = {1}", parameters[i].Name, value);
                log.AppendLine();
            }
            // For example, Convert(5, null) with parameters amount and from gives a header, "PARAM
            // amount = 5" and "PARAM from = NULL", all in one Debug entry.
            AppLogger.log.Debug(log.ToString());
        }

        public override void OnSuccess(MethodExecutionArgs eventArgs)
        {
            StringBuilder log = new StringBuilder();
            log.AppendFormat(CultureInfo.InvariantCulture, "-----SUCCESS {0}-----", fullName);
            log.AppendLine();
            // A void method also has a null ReturnValue, so it logs RETURN = NULL.
            string returnValue = eventArgs.ReturnValue != null ? eventArgs.ReturnValue.ToString() : "NULL";

            log.AppendFormat(CultureInfo.InvariantCulture, "RETURN = {0}", returnValue);
            log.AppendLine();

            AppLogger.log.Debug(log.ToString());
        }

        public override void OnException(MethodExecutionArgs eventArgs)
        {
            StringBuilder log = new StringBuilder();
            log.AppendFormat(CultureInfo.InvariantCulture, "-----EXCEPTION {0}-----", fullName);
            log.AppendLine();

            Exception ex = eventArgs.Exception;
            log.AppendFormat(CultureInfo.InvariantCulture, "EX TYPE = {0}", ex.GetType().Name);
            log.AppendLine();
            log.AppendFormat(CultureInfo.InvariantCulture, "EX MSG = {0}", ex.Message);
            log.AppendLine();
            log.AppendFormat(CultureInfo.InvariantCulture, "EX STACK = {0}", ex.StackTrace);
            log.AppendLine();

            AppLogger.log.Debug(log.ToString());
        }

    }
}
