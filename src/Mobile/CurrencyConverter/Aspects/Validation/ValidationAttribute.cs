/*
 * Base for parameter attributes that ParameterValidationAttribute runs on entry. Subclasses
 * implement Validate, and Order (default 0) sets their sequence, lowest first.
 */
using System;

namespace Mobile.CurrencyConverter.Aspects.Validation
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public abstract class ValidationAttribute : Attribute
    {
        int order;

        public int Order
        {
            get { return order; }
            set { order = value; }
        }

        protected ValidationAttribute()
        {

        }

        public abstract void Validate(string paramName,object paramValue);
    }
}
