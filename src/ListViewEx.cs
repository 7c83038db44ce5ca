using System.Collections;
using System.Windows.Forms;

namespace Sony.PELVOVAN.Utility.VSM
{
    /// <summary>
    /// A ListView that can hold a control in a cell and keeps it over that cell when the view is
    /// laid out again.
    /// </summary>
    public class ListViewEx : ListView
    {
        private ArrayList embeddedControls = new ArrayList();

        private class EmbeddedControl
        {
            public Control Control;
            public int Column;
            public int Row;
        }

        public void AddEmbeddedControl(Control control, int col, int row)
        {
            EmbeddedControl embedded = new EmbeddedControl();
            embedded.Control = control;
            embedded.Column = col;
            embedded.Row = row;
            this.embeddedControls.Add(embedded);
            this.Controls.Add(control);
            control.Bounds = this.Items[row].SubItems[col].Bounds;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            foreach (EmbeddedControl embedded in this.embeddedControls)
            {
                embedded.Control.Bounds = this.Items[embedded.Row].SubItems[embedded.Column].Bounds;
            }
        }
    }
}
