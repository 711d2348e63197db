/*
 * Shows the wait cursor while a decorated method runs and switches back to the default cursor when
 * it finishes, whether it returns or throws.
 */
using System;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using System.Windows.Forms;
using NLog;
using Mobile.CurrencyConverter;

namespace Mobile.CurrencyConverter.Aspects.UI
{
    [Serializable]
    [MulticastAttributeUsage(MulticastTargets.Method, AllowMultiple = true)]
    public sealed class UIProcessAttribute : OnMethodBoundaryAspect
    {
        public override void OnEntry(MethodExecutionArgs eventArgs)
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public override void OnExit(MethodExecutionArgs eventArgs)
        {
            // Sets Default, not whatever cursor was showing before entry.
            Cursor.Current = Cursors.Default;

        }

    }
}
