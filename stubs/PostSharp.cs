// Stand-in for the PostSharp aspect weaver's types that the program's aspects use. Nothing weaves
// here: an aspect runs where code calls its advice as the weaver would.
using System;
using System.Reflection;

namespace PostSharp.Aspects
{
    public sealed class MethodExecutionArgs
    {
        public MethodBase Method { get; set; }

        /// <summary>
        /// The arguments are a settable object array here, which tests fill directly; in PostSharp
        /// this property has the library's own Arguments type.
        /// </summary>
        public object[] Arguments { get; set; }

        public object ReturnValue { get; set; }

        public Exception Exception { get; set; }
    }

    [Serializable]
    public abstract class OnMethodBoundaryAspect : Attribute
    {
        public virtual void RuntimeInitialize(MethodBase method)
        {
        }

        public virtual void OnEntry(MethodExecutionArgs args)
        {
        }

        public virtual void OnSuccess(MethodExecutionArgs args)
        {
        }

        public virtual void OnException(MethodExecutionArgs args)
        {
        }

        public virtual void OnExit(MethodExecutionArgs args)
        {
        }
    }

    [Serializable]
    public abstract class OnExceptionAspect : Attribute
    {
        public virtual void RuntimeInitialize(MethodBase method)
        {
        }

        public virtual void OnException(MethodExecutionArgs args)
        {
        }
    }
}

namespace PostSharp.Extensibility
{
    [Flags]
    public enum MulticastTargets
    {
        Method = 1,
        InstanceConstructor = 2
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class MulticastAttributeUsageAttribute : Attribute
    {
        /// <summary>
        /// The targets are dropped here, whereas PostSharp uses them to choose which members the
        /// aspect applies to.
        /// </summary>
        public MulticastAttributeUsageAttribute(MulticastTargets targets)
        {
        }

        public bool AllowMultiple { get; set; }
    }
}

namespace PostSharp.Aspects.Dependencies
{
    public enum AspectDependencyAction
    {
        Order,
        Commute
    }

    public enum AspectDependencyPosition
    {
        Before,
        After
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ProvideAspectRoleAttribute : Attribute
    {
        public ProvideAspectRoleAttribute(string role)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class AspectRoleDependencyAttribute : Attribute
    {
        public AspectRoleDependencyAttribute(AspectDependencyAction action, string role)
        {
        }

        public AspectRoleDependencyAttribute(AspectDependencyAction action, AspectDependencyPosition position, string role)
        {
        }
    }
}
