/*
 * Writes a trace-level line when a decorated method or instance constructor is entered and another
 * when it is left, with no arguments or return values. The qualified name comes from fullName,
 * which RuntimeInitialize sets once.
 */
using System;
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
    public sealed class TraceLogAttribute : OnMethodBoundaryAspect
    {
        /// <summary>
        /// Not serialized; RuntimeInitialize fills it in at run time.
        /// </summary>
        [NonSerialized]
        string fullName;

        /// <summary>
        /// Attribute constructor.
        /// </summary>
        public TraceLogAttribute()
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

        public override void OnEntry(MethodExecutionArgs eventArgs)
        {
            AppLogger.log.Trace(CultureInfo.InvariantCulture, "-----ENTERING {0}-----", fullName);
        }

        /// <summary>
        /// OnExit runs whether the method returns normally or throws, so each ENTERING line gets a
        /// matching EXITING line.
        /// </summary>
        public override void OnExit(MethodExecutionArgs eventArgs)
        {
            AppLogger.log.Trace(CultureInfo.InvariantCulture, "-----EXITING {0}-----", fullName);
        }


    }

}
