// Stand-in for the commercial DevExpress spin editor (not available here): only the members the
// configurator calls, handed on to Windows Forms' own NumericUpDown.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class SpinEdit : NumericUpDown
    {
        public SpinEdit()
        {
            Properties = new RepositoryItemSpinEdit(this);
        }

        public RepositoryItemSpinEdit Properties { get; private set; }

        public object EditValue
        {
            get { return Value; }
            set { Value = System.Convert.ToDecimal(value); }
        }
    }

    public class RepositoryItemSpinEdit : System.ComponentModel.ISupportInitialize
    {
        private SpinEdit owner;

        public RepositoryItemSpinEdit(SpinEdit owner)
        {
            this.owner = owner;
            Buttons = new System.Collections.Generic.List<Controls.EditorButton>();
            Mask = new Controls.MaskProperties();
        }

        public System.Collections.Generic.List<Controls.EditorButton> Buttons { get; private set; }

        public Controls.BorderStyles ButtonsStyle { get; set; }

        public bool IsFloatValue
        {
            get { return owner.DecimalPlaces > 0; }
            set { owner.DecimalPlaces = value ? 2 : 0; }
        }

        public Controls.MaskProperties Mask { get; private set; }

        public decimal MaxValue
        {
            get { return owner.Maximum; }
            set { owner.Maximum = value; }
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButton
    {
    }

    public enum BorderStyles
    {
        Default,
        NoBorder,
    }

    public class MaskProperties
    {
        public string EditMask { get; set; }
    }
}
