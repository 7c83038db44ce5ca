/*
 * Builds the status window: seventeen fixed rows whose status text comes from the model classes,
 * where activating a row starts the matching tool. ShowStatus runs on load and on every
 * activation, storing each status in statusList and handing it to viewControl for display. The
 * same array feeds the mouse-over tip. The row index is the key everywhere, so GetStatus,
 * RunAction and the item order in InitializeComponent must stay in step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sony.PELVOVAN.Utility.VSM
{
	/// <summary>
	/// The main window: one row per function with its status, and the tool that changes it opened
	/// when the row is activated.
	/// </summary>
	public class ViewerForm : Form
	{
		internal ListViewEx listView;
		private ColumnHeader columnFunction;
		private ColumnHeader columnStatus;
		private ImageList imageList;
		internal PictureBox pictureBoxgray;
		internal PictureBox pictureBoxyellow;
		internal PictureBox pictureBoxgreen;
		private Label labelTip;

		internal ViewCortrol viewControl;
		private ToolTipEx toolTip;
		/// <summary>
		/// This is created with the form, so the model flags are read once per run.
		/// </summary>
		private JudgeTypeModle judgemodle = new JudgeTypeModle();
		private SUDModle sudModle = new SUDModle();
		private RicohModle ricohModle = new RicohModle();
		private VPMModle vpmModle = new VPMModle();
		private BCFModle bcfModle = new BCFModle();
		/// <summary>
		/// Holds the status text per row, indexed like listView.Items, so the tip can show it
		/// without asking the models again.
		/// </summary>
		private string[] statusList;

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new ViewerForm());
		}

		public ViewerForm()
		{
			InitializeComponent();
			// This must follow InitializeComponent, which creates the items whose count sizes this
			// array. viewControl and the tooltip likewise need the controls to exist.
			this.statusList = new string[this.listView.Items.Count];
			this.viewControl = new ViewCortrol(this.listView, this.imageList, this);
			this.viewControl.ViewInit();
			this.toolTip = new ToolTipEx(this, this.labelTip);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.listView = new ListViewEx();
			this.columnFunction = new ColumnHeader();
			this.columnStatus = new ColumnHeader();
			this.imageList = new ImageList();
			this.pictureBoxgray = new PictureBox();
			this.pictureBoxyellow = new PictureBox();
			this.pictureBoxgreen = new PictureBox();
			this.labelTip = new Label();
			this.SuspendLayout();
			//
			// listView
			//
			this.listView.Columns.AddRange(new ColumnHeader[] {
				this.columnFunction,
				this.columnStatus});
			this.listView.FullRowSelect = true;
			this.listView.Items.AddRange(new ListViewItem[] {
				new ListViewItem(new string[] {"Power-on password", ""}),
				new ListViewItem(new string[] {"Hard disk password", ""}),
				new ListViewItem(new string[] {"TPM", ""}),
				new ListViewItem(new string[] {"USB storage write protection", ""}),
				new ListViewItem(new string[] {"i.LINK restriction", ""}),
				new ListViewItem(new string[] {"i.LINK port", ""}),
				new ListViewItem(new string[] {"CD/DVD drive", ""}),
				new ListViewItem(new string[] {"LAN", ""}),
				new ListViewItem(new string[] {"Modem", ""}),
				new ListViewItem(new string[] {"Touch pad", ""}),
				new ListViewItem(new string[] {"Turn off display", ""}),
				new ListViewItem(new string[] {"System standby", ""}),
				new ListViewItem(new string[] {"System hibernation", ""}),
				new ListViewItem(new string[] {"Lid close", ""}),
				new ListViewItem(new string[] {"Power button", ""}),
				new ListViewItem(new string[] {"Lid open", ""}),
				new ListViewItem(new string[] {"Battery care", ""})});
			this.listView.Location = new Point(8, 8);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.Size = new Size(424, 360);
			this.listView.TabIndex = 0;
			this.listView.View = View.Details;
			this.listView.ItemActivate += new EventHandler(this.listView_ItemActivate);
			this.listView.MouseMove += new MouseEventHandler(this.listView_MouseMove);
			//
			// columnFunction
			//
			this.columnFunction.Text = "Function";
			this.columnFunction.Width = 200;
			//
			// columnStatus
			//
			this.columnStatus.Text = "Status";
			this.columnStatus.Width = 200;
			//
			// imageList
			//
			this.imageList.ImageSize = new Size(14, 14);
			this.imageList.Images.Add(Marker(Color.Transparent));
			//
			// pictureBoxgray, pictureBoxyellow, pictureBoxgreen: the status markers. The art is
			// missing, so each is a blank placeholder filled with its colour.
			//
			this.pictureBoxgray.Image = Marker(Color.Gray);
			this.pictureBoxgray.Visible = false;
			this.pictureBoxyellow.Image = Marker(Color.Gold);
			this.pictureBoxyellow.Visible = false;
			this.pictureBoxgreen.Image = Marker(Color.Green);
			this.pictureBoxgreen.Visible = false;
			//
			// labelTip
			//
			this.labelTip.AutoSize = true;
			this.labelTip.BackColor = SystemColors.Info;
			this.labelTip.BorderStyle = BorderStyle.FixedSingle;
			this.labelTip.Name = "labelTip";
			this.labelTip.Visible = false;
			//
			// ViewerForm
			//
			this.ClientSize = new Size(440, 376);
			this.Controls.Add(this.labelTip);
			this.Controls.Add(this.listView);
			this.Controls.Add(this.pictureBoxgray);
			this.Controls.Add(this.pictureBoxyellow);
			this.Controls.Add(this.pictureBoxgreen);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "ViewerForm";
			this.Text = "Security and power status";
			this.Load += new EventHandler(this.ViewerForm_Load);
			this.Activated += new EventHandler(this.ViewerForm_Activated);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Returns a 14x14 bitmap filled with one colour, matching the image list's size.
		/// </summary>
		private static Bitmap Marker(Color color)
		{
			Bitmap marker = new Bitmap(14, 14);
			using (Graphics g = Graphics.FromImage(marker))
			{
				g.Clear(color);
			}
			return marker;
		}

		public string GetUIStringFont()
		{
			return this.Font.Name;
		}

		public float GetUIStringSize()
		{
			return this.Font.Size;
		}

		private void ViewerForm_Load(object sender, EventArgs e)
		{
			ShowStatus(true);
		}

		/// <summary>
		/// Back from a tool or a message, every row is read again.
		/// </summary>
		private void ViewerForm_Activated(object sender, EventArgs e)
		{
			ShowStatus(false);
		}

		/// <summary>
		/// startup is true only for the Load call, and it is passed to ViewChange unchanged.
		/// </summary>
		private void ShowStatus(bool startup)
		{
			for (int i = 0; i < this.statusList.Length; i++)
			{
				this.statusList[i] = GetStatus(i);
				this.viewControl.ViewChange(i, this.statusList[i], startup);
			}
		}

		private string GetStatus(int row)
		{
			// These receive the extra outputs of the iLink calls, which GetStatus discards.
			int iSpInfo = 0, iMS = 0, iSD = 0, iPC = 0, iILink = 0;
			switch (row)
			{
				case 0: return sudModle.GetPowerOnPswStatus();
				// Asama models read the per-drive check for drive 0, and every other model uses
				// the general check.
				case 1: return judgemodle.ModelType == "Asama" ? sudModle.GetHDDPswStatusAsama(0) : sudModle.GetHDDPswStatus();
				case 2: return sudModle.GetTPMStatus();
				case 3: return ricohModle.GetUSBForbidedStatus();
				case 4: return ricohModle.GetiLinkForbidedStatus();
				case 5:
					if (judgemodle.ModelType == "Asama") return vpmModle.GetILinkStatusAsama(ref iMS, ref iSD, ref iILink);
					if (judgemodle.ModelType == "WasabiSR") return vpmModle.GetILinkStatusWasabiSR();
					return vpmModle.GetILinkStatus(ref iSpInfo, ref iMS, ref iSD, ref iPC, ref iILink);
				case 6: return judgemodle.ModelType == "WasabiSR" ? vpmModle.GetCDDriverStatusWasabiSR() : vpmModle.GetCDDriverStatus();
				case 7:
					if (judgemodle.ModelType == "Asama") return vpmModle.GetLANAsamaStatus();
					if (judgemodle.ModelType == "WasabiSR") return vpmModle.GetLANWasabiSRStatus();
					return vpmModle.GetLANStatus();
				case 8: return vpmModle.GetModemStatus();
				case 9: return vpmModle.GetTouchPadStatus();
				case 10: return vpmModle.GetMonitorCutTimeStatus();
				case 11: return vpmModle.GetStandByTimeStatus();
				case 12: return vpmModle.GetHibernationTimeStatus();
				case 13: return vpmModle.GetLDCloseStatus();
				case 14: return vpmModle.GetPowerButtonActionStatus();
				case 15: return vpmModle.GetLDOpenStatus();
				// Row 16, Battery care, and any index past it land here.
				default: return bcfModle.GetBatteryBCFStatus();
			}
		}

		private void RunAction(int row)
		{
			// Rows 10 to 14 (the timeouts, lid close and power button) have no case and open power
			// options through ShellVPM. Rows 3 and 4 share one tool.
			switch (row)
			{
				case 0: sudModle.PowerOnPswSetHelp(); break;
				case 1: sudModle.HDDPswSetHelp(); break;
				case 2: sudModle.TPMSetHelp(); break;
				case 3:
				case 4: ricohModle.ShellRicoh(); break;
				case 5: vpmModle.SetiLinkStatus(); break;
				case 6:
				case 7:
				case 8: vpmModle.SetStatus(); break;
				case 9: vpmModle.SetTouchPadStatus(); break;
				case 15: vpmModle.SetLDOpenStatus(); break;
				case 16: bcfModle.ShellBCF(); break;
				default: vpmModle.ShellVPM(); break;
			}
		}

		private void listView_ItemActivate(object sender, EventArgs e)
		{
			// MultiSelect is off, so activation has a single selected item to take.
			int row = this.listView.SelectedItems[0].Index;
			// A row whose software is reported missing shows a message instead of starting its
			// tool.
			if (this.viewControl.IsUninstall(row) == 1)
			{
				MessageBox.Show(StringTable.NO_SOFTWARE, StringTable.TIP_CLEW, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				RunAction(row);
			}
		}

		private void listView_MouseMove(object sender, MouseEventArgs e)
		{
			ListViewItem item = this.listView.GetItemAt(e.X, e.Y);
			if (item != null)
			{
				// The tip shows the cached status of the row under the pointer, as refreshed by
				// the last ShowStatus.
				this.toolTip.SetTip(this.statusList[item.Index], sender, e);
			}
		}
	}
}
