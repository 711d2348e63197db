/*
 * Logs at error level only when an exception leaves a decorated method or instance constructor. It
 * writes one entry with the qualified name and the exception's type name, message and stack trace.
 * RuntimeInitialize sets fullName before OnException reads it. Like the tracing aspects, it orders
 * itself before ExceptionHandling aspects and commutes with other Tracing aspects.
 */
using System;
using System.Linq;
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
    public sealed class ErrorLogAttribute : OnExceptionAspect
    {
        /// <summary>
        /// Built at run time rather than carried in the serialized aspect.
        /// </summary>
        [NonSerialized]
        string fullName;

        /// <summary>
        /// Attribute constructor.
        /// </summary>
        public ErrorLogAttribute()
        {
        }

        /// <summary>
        /// Method executed at run time.
        /// Initializes the state of the aspect instance.
        /// </summary>
        public override void RuntimeInitialize(MethodBase methodBase)
        {
            this.fullName = methodBase.DeclaringType.FullName + "." + methodBase.Name;
        }

        public override void OnException(MethodExecutionArgs eventArgs)
        {
            StringBuilder log = new StringBuilder();
            log.AppendFormat(CultureInfo.InvariantCulture, "-----EXCEPTION {0}-----", fullName);
            log.AppendLine();

            // Only this exception is described; its InnerException chain is not written.
            Exception ex = eventArgs.Exception;
            log.AppendFormat(CultureInfo.InvariantCulture, "EX TYPE = {0}", ex.GetType().Name);
            log.AppendLine();
            log.AppendFormat(CultureInfo.InvariantCulture, "EX MSG = {0}", ex.Message);
            log.AppendLine();
            log.AppendFormat(CultureInfo.InvariantCulture, "EX STACK = {0}", ex.StackTrace);
            log.AppendLine();

            // Sent as one multi-line message, so a log target keeps the header, type, message and
            // stack together.
            AppLogger.log.Error(log.ToString());
        }

    }
}
