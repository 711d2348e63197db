/*
 * Runs the ValidationAttribute instances placed on each parameter of a decorated method or
 * constructor before its body executes. Each one gets the parameter's name and its argument. The
 * aspect is ordered after Tracing aspects.
 */
using System;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using System.Reflection;
using PostSharp.Aspects.Dependencies;
using System.Linq;

namespace Mobile.CurrencyConverter.Aspects.Validation
{
    [Serializable]
    [MulticastAttributeUsage(MulticastTargets.Method | MulticastTargets.InstanceConstructor,AllowMultiple=true)]
    [ProvideAspectRole("Validation")]
    [AspectRoleDependency(AspectDependencyAction.Order, AspectDependencyPosition.After, "Tracing")]
    public sealed class ParameterValidationAttribute : OnMethodBoundaryAspect
    {

        /// <summary>
        /// Attribute constructor.
        /// </summary>
        public ParameterValidationAttribute()
        {
        }



        public override void OnEntry( MethodExecutionArgs eventArgs)
        {
            // When Method is null, no validation runs.
            if (eventArgs.Method != null)
            {
                ParameterInfo[] parameters = eventArgs.Method.GetParameters();
                for (int i = 0; i < parameters.Length; i++)
                {
                    // Inherited attributes are not looked up (false). A parameter with no
                    // validators adds nothing.
                    object[] attr = parameters[i].GetCustomAttributes(typeof(ValidationAttribute),false);
                    var attribs = attr.Cast<ValidationAttribute>();
                    // Sorts by ascending Order, so Order 0 runs before Order 1. Validators with
                    // equal Order keep the order reflection returned.
                    var validators = from val in attribs orderby val.Order select val;
                    foreach(var item in validators)
                    {
                        item.Validate(parameters[i].Name, eventArgs.Arguments[i]);
                    }
                }

            }
        }


    }
}
