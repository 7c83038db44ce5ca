using System;
using System.Drawing;
using System.Windows.Forms;
namespace Sony.PELVOVAN.Utility.VSM
{
	/// <summary>
	/// Take charge of the ViewControl，so flexible
	/// </summary>
    
	public class ViewCortrol
	{
		/// <summary>
		/// Holds one label per list view row, sized from the item count when the constructor runs.
		/// Rows added after construction get no label.
		/// </summary>
		private LabelEx[] labelList;
		private ListViewEx listViewCortrol;
		private ImageList imageListCortrol;
		private int top= 2;
		/// <summary>
		/// Seven slots, all set to -1. They are not read anywhere in this class.
		/// </summary>
		private int[] uninstallList = {-1,-1,-1,-1,-1,-1,-1};
		private ViewerForm m_viewForm;
		/// <summary>
		/// The list view must already hold its rows here, because the label array length is fixed
		/// from Items.Count at this point.
		/// </summary>
		public ViewCortrol(ListViewEx listView,ImageList imageList,ViewerForm parentForm)
		{
			    this.m_viewForm = parentForm;
				labelList = new LabelEx[listView.Items.Count];
				listViewCortrol = listView;
				imageListCortrol = imageList;
		}
		/// <summary>
		/// Take charge of the initilaize the ViewControl
		/// </summary>
		public void ViewInit()
		{
					
			for(int i = 0 ; i < listViewCortrol.Items.Count; i ++)
			{
				this.labelList[i] = new LabelEx();
				// Each label sits 19 pixels below the previous one, starting from an offset of 2,
				// so the first label lands at 21 and the third at 59. The chained assignment makes the
				// stored field carry the running position.
				this.labelList[i].Top = this.top=this.top+19;
                // Places each label 74 pixels in from the right edge of the list view as it is
                // sized at init time. A later resize does not move the labels.
                this.labelList[i].Left = this.listViewCortrol.Width - 74;
				//设置背景
				this.labelList[i].Image = this.imageListCortrol.Images[0];
				this.labelList[i].Text = StringTable.LABLE_NO_EFFECT;
				this.labelList[i].Width = 200;
				this.labelList[i].Height = 15;
				this.labelList[i].ForeColor = Color.Black;
				this.labelList[i].TextAlign = ContentAlignment.TopCenter;

				// Keeps the row number as a string so a handler that receives only the label can
				// still find its row.
				this.labelList[i].Tag = i.ToString();
				// Embeds the label in column 1 of row i, so the marker and text follow that row
				// inside the list view.
				this.listViewCortrol.AddEmbeddedControl(this.labelList[i],1,i);
			}
		}
		/// <summary>
		/// According to the status to set current view
		/// </summary>
		/// <param name="index">the index of labelList which to be added</param>
		/// <param name="content">content</param>
		public void ViewChange(int index,string content, bool startup)
		{
            // Font name and size come from the parent form on every call, so a change there
            // reaches the next status update.
            string tmpFont = this.m_viewForm.GetUIStringFont();
            float tmpFontSize = this.m_viewForm.GetUIStringSize();
            
            // A negative index is ignored. An index at or past the row count is not checked and
            // will throw.
            if (index >= 0)
            {
                // The label's own font from an earlier call, disposed once replaced below. The
                // list view's font, which a label shows before it has its own, stays.
                Font oldFont = this.labelList[index].Font;

                // Not-applicable, unusable, unset and "do nothing" texts all get the gray marker
                // in regular weight.
                if (content == StringTable.LABLE_NO_EFFECT || content == StringTable.LABLE_NO_USABLE
                    || content == StringTable.DO_NULL ||
                    content == StringTable.DO_NOT)
                {
                    this.labelList[index].Image = m_viewForm.pictureBoxgray.Image;
                    this.labelList[index].ImageAlign = ContentAlignment.TopCenter;

                    // Charset 134 is passed as the GDI charset byte for every state.
                    this.labelList[index].Font = new Font(tmpFont, tmpFontSize,
                                    FontStyle.Regular, GraphicsUnit.Point, (byte)134);
                    this.labelList[index].TextAlign = ContentAlignment.TopCenter;
                }
                else if (content == StringTable.LABLE_UNINSTALL ||
                    content == StringTable.LABLE_PART_USABLE)
                {
                    this.labelList[index].Image = m_viewForm.pictureBoxyellow.Image;
                    this.labelList[index].ImageAlign = ContentAlignment.TopCenter;
                    this.labelList[index].Font = new Font(tmpFont, tmpFontSize,
                                   FontStyle.Regular, GraphicsUnit.Point, (byte)134);
                    this.labelList[index].TextAlign = ContentAlignment.TopCenter;
                }
                else
                {
                    // Any other text is treated as active and gets the green marker in bold.
                    this.labelList[index].Image = m_viewForm.pictureBoxgreen.Image;
                    this.labelList[index].ImageAlign = ContentAlignment.TopCenter;
                    this.labelList[index].Font = new Font(tmpFont, tmpFontSize,
                                   FontStyle.Bold, GraphicsUnit.Point, (byte)134);
                    this.labelList[index].TextAlign = ContentAlignment.TopCenter;
                }
                // The four leading spaces keep the text clear of the 14-pixel marker that OnPaint
                // draws at the left. IsUninstall trims them back off before comparing.
                this.labelList[index].Text = "    " + content;
                if (oldFont != this.listViewCortrol.Font)
                {
                    oldFont.Dispose();
                }
            }
		}
   		/// <summary>
		/// Determine one labelList whether show the lable is "Uninstall"
		/// </summary>
		/// <param name="index">index of labelList</param>
		/// <returns>1:isUninstall 2:partly usable 0:isusable</returns>
		public int IsUninstall(int index)
		{
			int returnValue = 0;
			// Only the upper bound is checked. A negative index throws.
			if(index < this.labelList.Length)
			{
				if(this.labelList[index].Text.Trim() == StringTable.LABLE_UNINSTALL)
				{
					returnValue = 1;
				}
				else if(this.labelList[index].Text.Trim() == StringTable.LABLE_PART_USABLE)
				{
					returnValue = 2;
				}
			}
			return returnValue;
		}
	}
    /// <summary>
    /// Label Control
    /// </summary>
    public class LabelEx : Label
    {
          /// <summary>
          /// Replaces the base drawing: it clears the client area, draws the image as a 14x14
          /// square at the top left, and draws the text shortened to fit at y=1.
          /// </summary>
          protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
           string text=MeasureString(g,this.Text,this.Font,this.ClientRectangle.Width-5);
           
            // Clears after base.OnPaint so the default label rendering is wiped before the custom
            // marker and text are drawn.
            g.Clear(this.BackColor);

            
           
            Rectangle rect = new Rectangle(0, 0,14,14);
          
           // This assumes Image is set. A LabelEx with no image throws here.
           g.DrawImage(this.Image, rect);
           g.DrawString(text, this.Font, System.Drawing.SystemBrushes.WindowText, 0,1); 

           

        }
        /// <summary>
        /// This can perform string omission, when string bigger than label's area
        /// </summary>
        /// <param name="g">Graphics Data</param>
        /// <param name="text">string</param>
        /// <param name="font">font</param>
        /// <param name="maxwidth">the label's area</param>
        /// <returns>the string display in label</returns>
        private string MeasureString(Graphics g, string text, Font font, int maxwidth) 
        {     
            SizeF size=g.MeasureString(text, font);
            if(size.Width<this.Width)
            {
                // A text that already fits is returned unchanged.
                return text;
            }
            int length=text.Length;
            string str = "";
            System.Text.StringBuilder temp = new System.Text.StringBuilder(64);   
           for( int i=length-1;i>0;i--)
           {
               
               temp.Remove(0,temp.Length);
               temp.Append(text.Substring(0,i));
               temp.Append("...");
               str=temp.ToString();
               // Each candidate is measured before the test, so the loop stops at the first
               // candidate that fits.
               size=g.MeasureString(str,font);
               if(temp.Length<=8 || size.Width<this.Width)
                   break;
           }

            // When the text is one character or empty the loop never runs, and an empty string is
            // returned.
            return str;
        }
    }

    /// <summary>
    /// Tooltip Control
    /// </summary>
    public class ToolTipEx
	{
		/// <summary>
		/// A one-shot timer hides the tip one second after it is last shown. Each SetTip restarts
		/// the count.
		/// </summary>
		private System.Windows.Forms.Timer m_timerOut = new System.Windows.Forms.Timer();
		private Label m_tipPanel;
		private Form m_parentForm;

		public ToolTipEx(Form parentForm,Label tipPanel)
		{
			this.m_tipPanel = tipPanel;
			this.m_parentForm = parentForm;
			this.m_timerOut.Interval = 1000;
			this.m_timerOut.Tick += new EventHandler(tickTimer);
		}
		private void tickTimer(Object obj,EventArgs e)
		{
			this.m_timerOut.Stop();
			this.ClearTip();
		}
		public void SetTip(string tipInfo ,object obj,System.Windows.Forms.MouseEventArgs e)
		{
			this.m_tipPanel.Text = "" + tipInfo;
			// Converts the mouse point from list view coordinates to the parent form, 15 pixels
			// below the cursor, so the tip does not sit under the pointer. The sender must be a
			// ListView or the cast throws.
			this.m_tipPanel.Location = this.m_parentForm.PointToClient(((ListView)obj).PointToScreen(new System.Drawing.Point(e.X,e.Y+15)));
			this.m_tipPanel.Visible = true;
			// Start alone does not reset a running timer, so it is stopped first.
			this.m_timerOut.Stop();
			this.m_timerOut.Start();
		}
		public void ClearTip()
		{
			this.m_tipPanel.Visible = false;
		}
	}
}
