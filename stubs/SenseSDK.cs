// Stand-in for the StedySoft SenseSDK phone controls: only the members that the program calls,
// each over the real WinForms control that does the work on the desktop.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StedySoft.SenseSDK
{
    public class SenseHeaderControl : Label
    {
    }

    public class SenseLabelControl : Label
    {
    }

    public class SenseTextboxControl : TextBox
    {
    }

    public class SenseButtonControl : Button
    {
    }

    /// <summary>
    /// A drop-down list of Item entries, selected by their values.
    /// </summary>
    public class SenseComboControl : ComboBox
    {
        public SenseComboControl()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// The value of the selected item, or null when none is selected. Setting a value that no
        /// item has leaves the selection as it is.
        /// </summary>
        public new object SelectedValue
        {
            get
            {
                Item item = this.SelectedItem as Item;
                return item == null ? null : item.Value;
            }
            set
            {
                for (int i = 0; i < this.Items.Count; i++)
                {
                    if (object.Equals(((Item)this.Items[i]).Value, value))
                    {
                        this.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        public sealed class Item
        {
            private readonly string text;
            private readonly object value;

            public Item(string text, object value)
            {
                this.text = text;
                this.value = value;
            }

            public object Value
            {
                get { return this.value; }
            }

            public override string ToString()
            {
                return this.text;
            }
        }
    }

    public enum SenseMessageBoxButtons
    {
        OK
    }

    public static class SenseMessageBox
    {
        public static DialogResult Show(string text, string caption, SenseMessageBoxButtons buttons)
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.OK);
        }
    }

    public static class SenseFont
    {
        public static class Control
        {
            public static Font LabelFont
            {
                get { return SystemFonts.DefaultFont; }
            }
        }
    }
}

namespace StedySoft.SenseSDK.DrawingCE
{
    /// <summary>
    /// A control whose paint messages the SDK's paint aspects forward.
    /// </summary>
    public interface IPaintControl
    {
        void InvokePaint(PaintEventArgs args);

        void InvokePaintBackground(PaintEventArgs args);
    }

    public static class SenseColors
    {
        public static Color List_Background
        {
            get { return SystemColors.Window; }
        }
    }

    public static class Resolution
    {
        /// <summary>
        /// False: a desktop display is not the phone's VGA screen, so the non-VGA images are used.
        /// </summary>
        public static bool ScreenIsVGA
        {
            get { return false; }
        }
    }
}

namespace StedySoft.SenseSDK.DrawingCE.SenseAPIs
{
    /// <summary>
    /// The phone's on-screen keyboard, which a desktop does not have.
    /// </summary>
    public static class SIP
    {
        public static void Enable(IntPtr handle)
        {
        }
    }
}
