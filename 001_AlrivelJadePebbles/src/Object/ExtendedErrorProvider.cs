/*
 * Extends the WinForms ErrorProvider with a check for whether any control on a form, including
 * controls nested inside containers, has an error message set. It can first run the form's
 * validation so that Validating handlers set their errors before the scan.
 */
using System.ComponentModel;
using System.Windows.Forms;

// ReSharper disable InconsistentNaming
namespace Alrivel.Jade.Pebbles.Object
{
    public class ExtendedErrorProvider : ErrorProvider
    {
        public ExtendedErrorProvider()
        {
        }

        public ExtendedErrorProvider(ContainerControl parentControl) : base(parentControl)
        {
        }

        public ExtendedErrorProvider(IContainer container) : base(container)
        {
        }

        public bool HasErrors(Form form, bool validate)
        {
            if (validate)
            {
                // A failed validation counts as an error, and the controls are then not scanned.
                if (!form.Validate()) return true;
                if (!form.ValidateChildren()) return true;
            }
            return HasErrors(form.Controls);
        }

        public bool HasErrors(Control.ControlCollection controls)
        {
            // The collection is copied into an array so that the array overload can do the scan.
            Control[] value = new Control[controls.Count];
            for (int i = 0; i < controls.Count; i++)
                value[i] = controls[i];
            return HasErrors(value);
        }

        public bool HasErrors(Control[] controls)
        {
            foreach (Control control in controls)
            {
                // Recurses depth-first into child controls, so an error on a text box inside a
                // group box is found; returns at the first control with an error.
                if (HasError(control) || (control.HasChildren && HasErrors(control.Controls)))
                    return true;
            }
            return false;
        }

        public bool HasError(Control control)
        {
            return !string.IsNullOrEmpty(GetError(control));
        }
    }
}
