/*
 * Reports the power-on password, hard disk password and TPM states as display labels, and shows
 * help text for setting each one. Each status method first checks a support flag on its
 * JudgeTypeModle instance. Only if the feature is supported does it call into VnvsDll.dll, mapping
 * a return of 1 to the effect label. Any other return gives the no-effect label, and an
 * unsupported feature keeps the uninstall label.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Sony.PELVOVAN.Utility.VSM
{
	public class SUDModle
	{
		/// <summary>
		/// Supplies the per-feature support flags; it is created once per instance and shared by
		/// every status method.
		/// </summary>
		private JudgeTypeModle judgemodle = new JudgeTypeModle();
		
		/// <summary>
		/// The argument selects the check: this class passes 1 for the power-on password, 0 for the
		/// hard disk password and 2 for the TPM.
		/// </summary>
		[DllImport("VnvsDll.dll")]
		public static extern int CallBios(int checktype);
		
		[DllImport("VnvsDll.dll")]
		public static extern int HDDPswValueAsama(int deviceNum);
	
		[DllImport("VnvsDll.dll")]
		public static extern int CheckTPM();
		
		public SUDModle()
		{
			// Fills the StringTable labels and help texts that every other method reads, so it
			// runs before any of them.
			StringTable.LoadStringResource();
		}

		public string GetPowerOnPswStatus()
		{
			string powerOnPswStatus = StringTable.LABLE_UNINSTALL;
			string noEffect = StringTable.LABLE_NO_EFFECT;
			string effect = StringTable.LABLE_EFFECT;
			
			if(judgemodle.PowerOnPswSupported)
			{
				int result = SUDModle.CallBios(1);
				if(result == 1)
				{
					powerOnPswStatus = effect;
				} 
				else 
				{
				    powerOnPswStatus = noEffect;	
				}									
			}
			return powerOnPswStatus;
		}
		
		public void PowerOnPswSetHelp()
		{
			string caption = StringTable.TIP_HELP;
			string text = StringTable.HELP_POWERONPSW_SET;			
			MessageBox.Show(text,caption,MessageBoxButtons.OK,MessageBoxIcon.Information);	
		}
		
		
		public string GetHDDPswStatus()
		{
			string hddPswStatus = StringTable.LABLE_UNINSTALL;
			string noEffect = StringTable.LABLE_NO_EFFECT;
			string effect = StringTable.LABLE_EFFECT;
			
			if(judgemodle.HDDPswSupported)
			{
				int result = SUDModle.CallBios(0);
				if(result == 1)
				{
					hddPswStatus = effect;
				} 
				else 
				{
				    hddPswStatus = noEffect;	
				}	
			}	
			
			return hddPswStatus;
		}
		
		public string GetHDDPswStatusAsama(int hddID)
		{
			string hddPswStatus = StringTable.LABLE_UNINSTALL;
			string noEffect = StringTable.LABLE_NO_EFFECT;
			string effect = StringTable.LABLE_EFFECT;

			// Here support is an int flag where any nonzero value counts, and hddID goes to the
			// DLL unchanged, so the caller chooses the drive.
			if (judgemodle.HddPswSupportedAsama != 0)
			{
				int result = SUDModle.HDDPswValueAsama(hddID);
				if(result == 1)
				{
					hddPswStatus = effect;
				} 
				else 
				{
					hddPswStatus = noEffect;	
				}	
			}

			return hddPswStatus;
		}
		
		public void HDDPswSetHelp()
		{
			string caption = StringTable.TIP_HELP;
			string text = StringTable.HELP_HDDPSW_SET;			
			MessageBox.Show(text,caption,MessageBoxButtons.OK,MessageBoxIcon.Information);
		}

		public string GetTPMStatus()
		{
			string tpmStatus = StringTable.LABLE_UNINSTALL;
			string noEffect = StringTable.LABLE_NO_EFFECT;
			string effect = StringTable.LABLE_EFFECT;
			
			if(judgemodle.TPMSupported)
			{
				// Only a return of exactly 1 means effect, so 0 or any negative value shows no
				// effect.
				int result = SUDModle.CallBios(2);
				if(result == 1)
				{
					tpmStatus = effect;
				} 
				else 
				{
				    tpmStatus = noEffect;	
				}	
			}	
			
			return tpmStatus;				
		}
		
		
		public void TPMSetHelp()
		{
			string caption = StringTable.TIP_HELP;
			string text = StringTable.HELP_TPM_SET;			
			MessageBox.Show(text,caption,MessageBoxButtons.OK,MessageBoxIcon.Information);	
		}		
	}
}
