using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Sony.PELVOVAN.Utility.VSM;
using Xunit;

namespace VSM.Tests
{
    public class ViewerFormTests : MachineTest
    {
        [Fact]
        public void RowsShowTheStatusTheirModelsCompute()
        {
            Support("PowerOnPswSupported");
            Native("VNVS_CallBios_1", 1);
            // GDI+ opens and closes an X connection of its own when it starts. Under Xvfb, a
            // window's connection made right after that close now and then fails to open, so GDI+
            // starts first and the server gets a moment.
            using (new Bitmap(1, 1)) { }
            Thread.Sleep(200);
            using (ViewerForm form = new ViewerForm())
            {
                form.Show();
                Application.DoEvents();
                LabelEx[] labels = form.listView.Controls.OfType<LabelEx>().ToArray();
                Assert.Equal(form.listView.Items.Count, labels.Length);
                Assert.Equal("    " + StringTable.LABLE_EFFECT, labels[0].Text);
                Assert.Equal("    " + StringTable.LABLE_UNINSTALL, labels[3].Text);
                Assert.Equal(form.listView.Items[3].SubItems[1].Bounds, labels[3].Bounds);
                Assert.Equal(0, form.viewControl.IsUninstall(0));
                Assert.Equal(1, form.viewControl.IsUninstall(3));
            }
        }
    }
}
