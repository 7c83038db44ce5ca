/*
 * Reports and launches the machine's power and device settings for a status view. Most Get methods
 * return one StringTable label, and the time methods return text built from StringTable strings.
 * Install paths are read from registry values under LocalMachine into three string fields. The
 * status and launch methods refresh those fields by calling a path getter just before testing
 * File.Exists. Device and power states come from functions of one native library, and three of
 * them fill a shared five-slot int buffer from which the caller then reads one slot. Support flags
 * come from the JudgeTypeModle instance, and the iLink forbid state comes from the RicohModle
 * instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using System.IO;
using System.Diagnostics;
/************************************************************
***********  File Name:VPM_Action.cs  **********************
***********  Abstract:Business Logic *************
************************************************************/
namespace Sony.PELVOVAN.Utility.VSM
{
	/// <summary>
	/// An instance carries the cached install paths and the shared native buffer, so a result can
	/// depend on earlier calls on the same instance; for example, a path field keeps its old value
	/// when a later registry read finds nothing.
	/// </summary>
	public class VPMModle
	{
		/// <summary>
		/// Scratch buffer passed to the native readers, which fill it in place. Slot 0 is read
		/// after GetMonitorCutTime, slots 2 and 3 after GetHardWareInfo, and slot 4 after
		/// GetLDCloseAction, so each slot must be read right after the call that filled it.
		/// </summary>
		private int[] hardwareInfo = new int[5];
		/// <summary>
		/// Supplies the iLink forbid state, the path checked when that state is LABLE_EFFECT, and
		/// the launcher that SetiLinkStatus uses.
		/// </summary>
		private RicohModle ricohModle = new RicohModle();
		/// <summary>
		/// Its Supported flags gate the device and lid-open status queries; a false flag returns
		/// LABLE_UNINSTALL without reading the registry or calling native code.
		/// </summary>
		private JudgeTypeModle judgemodle = new JudgeTypeModle();
         /// <summary>
         /// Path caches, empty until a registry read succeeds; a value found once stays in place
         /// even when a later read finds no key.
         /// </summary>
         private string m_VPMInstallPath = "";
         private string m_TouchPadInstallPath = "";
         private string m_LDOpenInstallPath = "";



        //import DLL and its Function

		[DllImportAttribute("VnvsDll.dll")]
		public static extern void GetHardWareInfo(int [] hardInfo,int num);

		/// <summary>
		/// Fills the array passed in place, like GetHardWareInfo and GetLDCloseAction; every caller
		/// passes hardwareInfo with num 5, its full length.
		/// </summary>
		[DllImportAttribute("VnvsDll.dll")]
		public static extern void GetMonitorCutTime(int [] hardInfo,int num);
        
        [DllImportAttribute("VnvsDll.dll")]
		public static extern void GetLDCloseAction(int [] hardInfo,int num);

		/// <summary>
		/// Returns an action code that GetPowerButtonActionStatus maps; only 0, 2, 3 and 6 have
		/// labels there.
		/// </summary>
		[DllImportAttribute("VnvsDll.dll")]
		public static extern int GetPowerButtonAction();

         /// <summary>
         /// The Check functions return an int that callers compare with 1 for usable; callers of
         /// the CheckILink variants also read 0 as not usable and any other value as partly usable.
         /// </summary>
         [DllImportAttribute("VnvsDll.dll")]
		public static extern int CheckCD();

        [DllImportAttribute("VnvsDll.dll")]
		public static extern int CheckCDWasabiSR();

        /// <summary>
        /// The five ref ints are passed straight through from GetILinkStatus's caller, so whatever
        /// the native side writes reaches that caller's variables.
        /// </summary>
        [DllImportAttribute("VnvsDll.dll")]
		public static extern int CheckILink(ref int iSpInfo,ref int iMS,ref int iSD,ref int iPC,ref int iILink);

        [DllImportAttribute("VnvsDll.dll")]
		public static extern int CheckILinkAsama(ref int iMS,ref int iSD,ref int iILink);

        [DllImportAttribute("VnvsDll.dll")]
		public static extern int CheckLan();

         [DllImportAttribute("VnvsDll.dll")]
		public static extern int CheckLanAsama();

         [DllImportAttribute("VnvsDll.dll")]
		public static extern int CheckTouchPad();

         [DllImportAttribute("VnvsDll.dll")]
		public static extern int CheckModem();

         [DllImportAttribute("VnvsDll.dll")]
		public static extern int CheckILinkWasabiSR();

       
        [DllImportAttribute("VnvsDll.dll")]
		public static extern int CheckLanWasabiSR();

      

    
        /// <summary>
        /// Get PowerManager Install Directory
        /// </summary>
        /// <returns>PowerManager Install Directory</returns>
        public string GetVPMInstallPath()
        {
            // Declared outside the try so that a key opened inside can still be closed after an
            // exception.
            RegistryKey tempkey = null;
            try
            {

                // OpenSubKey returns null when the key is absent; nothing is assigned then, and
                // the field keeps its earlier value, initially empty.
                tempkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Sony Corporation\\SonyPowerCfg");
                if (tempkey != null)
                {
                    // GetValue returns null for a missing value, so ToString throws before the
                    // assignment and the empty catch leaves the field unchanged.
                    this.m_VPMInstallPath = tempkey.GetValue("path").ToString();
                    // Appends the program file name to the folder stored in the value; for
                    // example, a value of C:\Tools gives C:\Tools\SPMgr.exe.
                    this.m_VPMInstallPath = this.m_VPMInstallPath + "\\";
                    this.m_VPMInstallPath = this.m_VPMInstallPath + "SPMgr.exe";
                }
            }
            catch
            {
            }
            // Placed after the catch so the key is closed both on success and after a swallowed
            // exception.
            if (tempkey != null)
            {
                tempkey.Close();
            }
            // Callers in this class ignore the return value and read m_VPMInstallPath directly,
            // which holds the same string.
            return this.m_VPMInstallPath;

        }
        /// <summary>
        /// Get TouchPad Install Directory
        /// </summary>
        /// <returns> TochPad Install Directory</returns>
        public string GetTouchPadInstallPath()
        {
            RegistryKey tempkey = null;
            try
            {
                // OpenSubKey returns null for a missing key, which skips the read and leaves
                // m_TouchPadInstallPath as it was.
                tempkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Sony Corporation\\PELVOVAN Control Center\\PointingDevice");
                if (tempkey != null)
                {
                    // The raw value is stored before trimming, so a later failure leaves the field
                    // holding untrimmed or partly trimmed text.
                    this.m_TouchPadInstallPath = tempkey.GetValue("AppPath").ToString();
                    // Drops the first and last characters; for example, a 10-character value keeps
                    // its middle 8. An empty value makes this Remove throw, and a one-character
                    // value makes the next Remove throw, which in both cases leaves an empty field
                    // after the catch.
                    this.m_TouchPadInstallPath = this.m_TouchPadInstallPath.Remove(0, 1);
                    this.m_TouchPadInstallPath = this.m_TouchPadInstallPath.Remove(this.m_TouchPadInstallPath.Length - 1, 1);
                }
            }
            catch
            {
            }
            if (tempkey != null)
            {
                tempkey.Close();
            }
            return this.m_TouchPadInstallPath;
        }

        /// <summary>
        /// Get SetupLid Install Directory
        /// </summary>
        /// <returns>SetupLid Install Directory</returns>
        private string GetLDOpenInstallPath()
        {
            RegistryKey tempkey = null;
            try
            {
                // Read only by the two lid-open methods, GetLDOpenStatus and SetLDOpenStatus.
                tempkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Sony Corporation\\PELVOVAN Control Center\\LidOpen");
                if (tempkey != null)
                {
                    this.m_LDOpenInstallPath = tempkey.GetValue("AppPath").ToString();
                    // Applies the same one-character trim at each end as the touch pad path, with
                    // the same partial results when a Remove throws.
                    this.m_LDOpenInstallPath = this.m_LDOpenInstallPath.Remove(0, 1);
                    this.m_LDOpenInstallPath = this.m_LDOpenInstallPath.Remove(this.m_LDOpenInstallPath.Length - 1, 1);
                }
            }
            catch
            {
            }
            if (tempkey != null)
            {
                tempkey.Close();
            }
            return this.m_LDOpenInstallPath;
        }
		/// <summary>
		/// Field initializers, which create the buffer and the two helper models, run before this
		/// body, and LoadStringResource runs before any instance method reads a StringTable member.
		/// </summary>
		public VPMModle()
		{
			StringTable.LoadStringResource();
		}
        /// <summary>
        /// Run powercfg.cpl
        /// </summary>
		public void ShellVPM()
		{
		   	// Starts the power options control panel through rundll32 and returns at once; because
		   	// Wait is false, the -1 timeout has no effect.
		   	Interaction.Shell("rundll32 shell32.dll,Control_RunDLL powercfg.cpl,,0",AppWinStyle.NormalFocus,false,-1);
		}
        /// <summary>
        /// Set PowerManager
        /// </summary>
        public void ShellPowerManager()
        {
            // Opens powercfg.cpl from the system folder by shell execution, which lets the shell
            // choose how to open the .cpl file.
            Process p = new Process();
            string cplPath;
            // SystemDirectory has no trailing separator, so a backslash is added before the file
            // name.
            cplPath = System.Environment.SystemDirectory;
            cplPath +="\\powercfg.cpl";
            p.StartInfo.FileName = cplPath;
            p.StartInfo.UseShellExecute = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            p.Start();
        }
        /// <summary>
        ///  Lunch the application Controlling the visible Function for VPM
        /// </summary>
		public void SetStatus()
		{
            // Refreshes m_VPMInstallPath before the existence test. The file found there is not
            // started; it only decides between opening the power options panel and showing the
            // missing-software message.
            GetVPMInstallPath();

            if (System.IO.File.Exists(m_VPMInstallPath))
			{
			    ShellVPM();
			}
			else
			{
                string title = StringTable.TIP_CLEW;
				string strText = StringTable.NO_SOFTWARE;
				MessageBox.Show(strText,title,MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}
        /// <summary>
        ///   Launch TochPad Constrol
        /// </summary>
        public void SetTouchPadStatus()
        {
            // Unlike SetStatus, this starts the file found at the trimmed registry path itself,
            // through shell execution.
            GetTouchPadInstallPath();
            if (System.IO.File.Exists(m_TouchPadInstallPath))
            {
                Process p = new Process();
                p.StartInfo.FileName = m_TouchPadInstallPath;
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                p.Start();
            }
            else
            {
                string title = StringTable.TIP_CLEW;
                string strText = StringTable.NO_SOFTWARE;
                MessageBox.Show(strText,title,MessageBoxButtons.OK,MessageBoxIcon.Information);
            }
        }
        /// <summary>
        ///  Launch VPM when ILink is forbided 
        /// </summary>
		public void SetiLinkStatus()
		{  
			string effect = StringTable.LABLE_EFFECT;
			// Compared by string value with LABLE_EFFECT; any other forbid state, including
			// LABLE_NO_EFFECT and LABLE_UNINSTALL, takes the SetStatus path.
			string forbidStatus = ricohModle.GetiLinkForbidedStatus(); 
			if( forbidStatus == effect)
			{
				ricohModle.ShellRicoh();
			}
			else
			{
				SetStatus();
			}
		}
        /// <summary>
        /// Get Current CD Status
        /// </summary>
        /// <returns> uninstall,USABLE and NOUSABLE </returns>
		public string GetCDDriverStatus()
		{
			// Starts as LABLE_UNINSTALL and stays there unless CD support is flagged and the
			// program file exists; only then is the native check called, with 1 meaning usable and
			// any other value not usable.
			string cdStatus = StringTable.LABLE_UNINSTALL;
			string usable = StringTable.LABLE_USABLE;
			string notUsable = StringTable.LABLE_NO_USABLE;
			if(judgemodle.CDSupported == true)
			{
				GetVPMInstallPath();
                if (System.IO.File.Exists(m_VPMInstallPath))
                {
                        int tmpFlag = VPMModle.CheckCD();

                        if (tmpFlag == 1)
                        {
                            cdStatus = usable;
                        }
                        else
                        {
                            cdStatus = notUsable;
                        }
                   
                }

			}
			return cdStatus;
		}
        /// <summary>
        /// Get Current CD Status(Wasabi-SR environment)
        /// </summary>
        /// <returns> uninstall,USABLE and NOUSABLE </returns>
        public string GetCDDriverStatusWasabiSR()
        {
            // Same flow as GetCDDriverStatus, calling CheckCDWasabiSR instead of CheckCD.
            string cdStatus = StringTable.LABLE_UNINSTALL;
            string usable = StringTable.LABLE_USABLE;
            string notUsable = StringTable.LABLE_NO_USABLE;
            if (judgemodle.CDSupported == true)
            {
                GetVPMInstallPath();
                if (System.IO.File.Exists(m_VPMInstallPath))
                {
                    int tmpFlag = VPMModle.CheckCDWasabiSR();

                    if (tmpFlag == 1)
                    {
                        cdStatus = usable;
                    }
                    else
                    {
                        cdStatus = notUsable;
                    }

                }

            }
            return cdStatus;
        }

        /// <summary>
        /// GetiLinkStatus
        /// </summary>
        /// <returns></returns>
        public string GetILinkStatus(ref int iSpInfo, ref int iMS, ref int iSD, ref int iPC, ref int iILink)
        {
            // Stays LABLE_UNINSTALL when iLink is unsupported, when the program file is absent, or
            // when the forbid state matches none of the three labels tested below.
            string iLinkStatus = StringTable.LABLE_UNINSTALL;
            string usable = StringTable.LABLE_USABLE;
            string notUsable = StringTable.LABLE_NO_USABLE;
            string partlyUsable = StringTable.LABLE_PART_USABLE;
            string noEffect = StringTable.LABLE_NO_EFFECT;
            if (judgemodle.ILinkSupported == true)
            {
                // Fetched once and compared with three labels; the LABLE_NO_EFFECT and
                // LABLE_UNINSTALL branches run the same native check, so only LABLE_EFFECT behaves
                // differently.
                string forbidStatus = ricohModle.GetiLinkForbidedStatus();

                if (forbidStatus == noEffect)
                {
                    GetVPMInstallPath();
                    if (System.IO.File.Exists(m_VPMInstallPath))
                    {
                        // A return of 1 maps to usable, 0 to not usable and any other value, such
                        // as 2, to partly usable. The ref arguments are written only in the two
                        // branches that make this call; otherwise they keep their incoming values.
                        int tmpFlag = VPMModle.CheckILink(ref iSpInfo, ref iMS, ref iSD, ref iPC, ref iILink);
                        if (tmpFlag == 1)
                        {
                            iLinkStatus = usable;
                        }
                        else if (tmpFlag == 0)
                        {
                            iLinkStatus = notUsable;
                        }
                        else
                        {
                            iLinkStatus = partlyUsable;
                        }
                    }
                }
                else if (forbidStatus == StringTable.LABLE_EFFECT)
                {
                    // The native check is skipped here. The result is not usable if the path from
                    // ricohModle names an existing file, and otherwise stays LABLE_UNINSTALL;
                    // File.Exists gives false for a null or empty path.
                    string tempRicohPath = ricohModle.GetRicohInstallPath();
                    if (System.IO.File.Exists(tempRicohPath))
                    {
                        iLinkStatus = notUsable;
                    }
                }
                else if (forbidStatus == StringTable.LABLE_UNINSTALL)
                {
                    GetVPMInstallPath();
                    if (System.IO.File.Exists(m_VPMInstallPath))
                    {
                        int tmpFlag = VPMModle.CheckILink(ref iSpInfo, ref iMS, ref iSD, ref iPC, ref iILink);
                        if (tmpFlag == 1)
                        {
                            iLinkStatus = usable;
                        }
                        else if (tmpFlag == 0)
                        {
                            iLinkStatus = notUsable;
                        }
                        else
                        {
                            iLinkStatus = partlyUsable;
                        }
                    }
                }

            }

            return iLinkStatus;
        }
        /// <summary>
        /// GetiLinkStatusAsama
        /// </summary>
        /// <returns></returns>
        public string GetILinkStatusAsama(ref int iMS, ref int iSD, ref int iILink)
        {
            // Mirrors GetILinkStatus branch for branch, passing only three ref arguments to the
            // native check.
            string iLinkStatus = StringTable.LABLE_UNINSTALL;
            string usable = StringTable.LABLE_USABLE;
            string notUsable = StringTable.LABLE_NO_USABLE;
            string partlyUsable = StringTable.LABLE_PART_USABLE;
            string noEffect = StringTable.LABLE_NO_EFFECT;
            if (judgemodle.ILinkSupported == true)
            {
                string forbidStatus = ricohModle.GetiLinkForbidedStatus();

                if (forbidStatus == noEffect)
                {
                    GetVPMInstallPath();
                    if (System.IO.File.Exists(m_VPMInstallPath))
                    {
                        int tmpFlag = VPMModle.CheckILinkAsama(ref iMS, ref iSD, ref iILink);
                        if (tmpFlag == 1)
                        {
                            iLinkStatus = usable;
                        }
                        else if (tmpFlag == 0)
                        {
                            iLinkStatus = notUsable;
                        }
                        else
                        {
                            iLinkStatus = partlyUsable;
                        }
                    }
                }
                else if (forbidStatus == StringTable.LABLE_EFFECT)
                {
                    string tempRicohPath = ricohModle.GetRicohInstallPath();
                    if (System.IO.File.Exists(tempRicohPath))
                    {
                        iLinkStatus = notUsable;
                    }
                }
                else if (forbidStatus == StringTable.LABLE_UNINSTALL)
                {
                    GetVPMInstallPath();
                    if (System.IO.File.Exists(m_VPMInstallPath))
                    {
                        int tmpFlag = VPMModle.CheckILinkAsama(ref iMS, ref iSD, ref iILink);
                        if (tmpFlag == 1)
                        {
                            iLinkStatus = usable;
                        }
                        else if (tmpFlag == 0)
                        {
                            iLinkStatus = notUsable;
                        }
                        else
                        {
                            iLinkStatus = partlyUsable;
                        }
                    }
                }

            }

            return iLinkStatus;
        }

        /// <summary>
        /// GetiLinkStatus(Wasabi-SR environment)
        /// </summary>
        /// <returns></returns>
        public string GetILinkStatusWasabiSR()
        {
            // Skips the forbid state entirely and maps the native result to only two outcomes: 1
            // is usable and anything else is not usable.
            string iLinkStatus = StringTable.LABLE_UNINSTALL;
            string usable = StringTable.LABLE_USABLE;
            string notUsable = StringTable.LABLE_NO_USABLE;
            if (judgemodle.ILinkSupported == true)
            {
                    GetVPMInstallPath();
                    if (System.IO.File.Exists(m_VPMInstallPath))
                    {
                        int tmpFlag = VPMModle.CheckILinkWasabiSR();
                        if (tmpFlag == 1)
                        {
                            iLinkStatus = usable;
                        }
                        else
                        {
                            iLinkStatus = notUsable;
                        }
                    }

            }

            return iLinkStatus;
        }

        /// <summary>
        /// GetLANStatus
        /// </summary>
        /// <returns></returns>
        public string GetLANStatus()
        {
            // The three LAN queries share the support flag and the program-file gate and differ
            // only in which native check they call.
            string lanStatus = StringTable.LABLE_UNINSTALL;
            string usable = StringTable.LABLE_USABLE;
            string notUsable = StringTable.LABLE_NO_USABLE;
            if (judgemodle.LANSupported == true)
            {
                GetVPMInstallPath();
                if (System.IO.File.Exists(m_VPMInstallPath))
                {
                    int tmpFlag = VPMModle.CheckLan();
                    if (tmpFlag == 1)
                    {
                        lanStatus = usable;
                    }
                    else
                    {
                        lanStatus = notUsable;
                    }
                }
            }
            return lanStatus;
        }

        /// <summary>
        /// GetLANStatusAsama
        /// </summary>
        /// <returns></returns>
        public string GetLANAsamaStatus()
        {
            // Same flow as GetLANStatus, calling CheckLanAsama.
            string lanStatus = StringTable.LABLE_UNINSTALL;
            string usable = StringTable.LABLE_USABLE;
            string notUsable = StringTable.LABLE_NO_USABLE;
            if (judgemodle.LANSupported == true)
            {
                GetVPMInstallPath();
                if (System.IO.File.Exists(m_VPMInstallPath))
                {
                    int tmpFlag = VPMModle.CheckLanAsama();
                    if (tmpFlag == 1)
                    {
                        lanStatus = usable;
                    }
                    else
                    {
                        lanStatus = notUsable;
                    }
                }
            }
            return lanStatus;
        }

        /// <summary>
        /// GetLANStatusWasabiSR
        /// </summary>
        /// <returns></returns>
        public string GetLANWasabiSRStatus()
        {
            // Same flow as GetLANStatus, calling CheckLanWasabiSR.
            string lanStatus = StringTable.LABLE_UNINSTALL;
            string usable = StringTable.LABLE_USABLE;
            string notUsable = StringTable.LABLE_NO_USABLE;
            if (judgemodle.LANSupported == true)
            {
                GetVPMInstallPath();
                if (System.IO.File.Exists(m_VPMInstallPath))
                {
                    int tmpFlag = VPMModle.CheckLanWasabiSR();
                    if (tmpFlag == 1)
                    {
                        lanStatus = usable;
                    }
                    else
                    {
                        lanStatus = notUsable;
                    }
                }
            }
            return lanStatus;
        }



        /// <summary>
        /// GetTouchPadStatus
        /// </summary>
        /// <returns></returns>
        public string GetTouchPadStatus()
        {
            string touchPadStatus = StringTable.LABLE_UNINSTALL;
            string usable = StringTable.LABLE_USABLE;
            string notUsable = StringTable.LABLE_NO_USABLE;
            // Gated on the touch pad program path rather than m_VPMInstallPath, so
            // GetTouchPadInstallPath is refreshed first.
            if (judgemodle.TouchPadSupported == true)
            {
                GetTouchPadInstallPath();
                if (System.IO.File.Exists(m_TouchPadInstallPath))
                {
                    int tmpFlag = VPMModle.CheckTouchPad();
                    if (tmpFlag == 1)
                    {
                        touchPadStatus = usable;
                    }
                    else
                    {
                        touchPadStatus = notUsable;
                    }
                }
            }
            return touchPadStatus;
        }

        /// <summary>
        /// GetModemStatus
        /// </summary>
        /// <returns></returns>
        public string GetModemStatus()
        {
            string modemStatus = StringTable.LABLE_UNINSTALL;
            string usable = StringTable.LABLE_USABLE;
            string notUsable = StringTable.LABLE_NO_USABLE;

            // Same support-flag and program-file gate as the LAN queries, with CheckModem deciding
            // usable (1) or not usable.
            if (judgemodle.ModemSupported == true)
            {
                GetVPMInstallPath();
                if (System.IO.File.Exists(m_VPMInstallPath))
                {
                    int tmpFlag = VPMModle.CheckModem();

                    if (tmpFlag == 1)
                    {
                        modemStatus = usable;
                    }
                    else
                    {
                        modemStatus = notUsable;
                    }
                }
            }

            return modemStatus;
        }
        /// <summary>
        /// GetMonitorCutTimeStatus
        /// </summary>
        /// <returns></returns>
        public string GetMonitorCutTimeStatus()
		{
			string tmpStr;
			string tmpStrMinuteSingular = StringTable.SECOND_STATUS_SINGULAR;
			string tmpStrHourSingular = StringTable.HOUR_STATUS_SINGULAR;
			string tmpStrMinute = StringTable.SECOND_STATUS;
			string tmpStrHour = StringTable.HOUR_STATUS;

			// The value returned when the buffer slot is zero.
			tmpStr = StringTable.DO_NULL;

			// Fills the shared buffer; only slot 0 is used here.
			VPMModle.GetMonitorCutTime(hardwareInfo,5);
			if(hardwareInfo[0]==0) return tmpStr;

			// Integer division truncates to whole minutes; for example, 5400 gives 90, 119 gives 1
			// and 59 gives 0.
			int totalMinute = hardwareInfo[0]/60;
			// Below 60 minutes only the minute count is shown. A count of 1 takes the singular
			// suffix, so a nonzero slot value under 60 yields 0 with the plural suffix.
			if(totalMinute < 60)
			{
				tmpStr=Convert.ToString(hardwareInfo[0]/60,10);
				if(tmpStr == "1")
				{
					tmpStr += tmpStrMinuteSingular;
				}else
				{
					tmpStr += tmpStrMinute;
				}
			}
			else
			{
				// From 60 minutes up the count splits into hours and remaining minutes. For
				// example, 90 minutes gives shour 1 and sminute 30, producing 1,
				// HOUR_STATUS_SINGULAR, 30 and SECOND_STATUS joined without separators.
				int shour = totalMinute/60;	
				int sminute = totalMinute%60;
				// Whole hours drop the minute part; for example, 120 minutes gives 2 with
				// HOUR_STATUS.
				if(sminute == 0)
				{
					if(shour == 1)
					{
						tmpStr = shour.ToString()+tmpStrHourSingular;
					}
					else
					{
						tmpStr = shour.ToString()+tmpStrHour;
					}
				}
				else
				{
					// Hour and minute suffixes are chosen independently, so 61 minutes uses both
					// singular forms and 122 minutes uses both plural forms.
					if(shour == 1)
					{
						if(sminute == 1)
						{
							tmpStr = shour.ToString()+tmpStrHourSingular+sminute.ToString()+tmpStrMinuteSingular;
						}
						else
						{
							tmpStr = shour.ToString()+tmpStrHourSingular+sminute.ToString()+tmpStrMinute;
						}
					}
					else
					{
						if(sminute == 1)
						{
							tmpStr = shour.ToString()+tmpStrHour+sminute.ToString()+tmpStrMinuteSingular;
						}
						else
						{
							tmpStr = shour.ToString()+tmpStrHour+sminute.ToString()+tmpStrMinute;
						}
					}
				}
			}

			return tmpStr;
		}
        /// <summary>
        /// GetStandByTimeStatus
        /// </summary>
        /// <returns></returns>
		public string GetStandByTimeStatus()
		{
			// Same formatting as GetMonitorCutTimeStatus, applied to slot 2.
			string tmpStr;
			string tmpStrMinuteSingular = StringTable.SECOND_STATUS_SINGULAR;
			string tmpStrHourSingular = StringTable.HOUR_STATUS_SINGULAR;
			string tmpStrMinute = StringTable.SECOND_STATUS;
			string tmpStrHour = StringTable.HOUR_STATUS;

			tmpStr = StringTable.DO_NULL;
			// Fills the shared buffer afresh; slot 2 is read right away, before any other native
			// call can overwrite it.
			VPMModle.GetHardWareInfo(hardwareInfo,5);
			if(hardwareInfo[2]==0) return tmpStr;

			int totalMinute = hardwareInfo[2]/60;
			if(totalMinute < 60)
			{
				tmpStr=Convert.ToString(hardwareInfo[2]/60,10);
				if(tmpStr == "1")
				{
					tmpStr += tmpStrMinuteSingular;
				}else
				{
					tmpStr += tmpStrMinute;
				}
			}
			else
			{
				int shour = totalMinute/60;	
				int sminute = totalMinute%60;
				if(sminute == 0)
				{
					if(shour == 1)
					{
						tmpStr = shour.ToString()+tmpStrHourSingular;
					}
					else
					{
						tmpStr = shour.ToString()+tmpStrHour;
					}
				}
				else
				{
					if(shour == 1)
					{
						if(sminute == 1)
						{
							tmpStr = shour.ToString()+tmpStrHourSingular+sminute.ToString()+tmpStrMinuteSingular;
						}
						else
						{
							tmpStr = shour.ToString()+tmpStrHourSingular+sminute.ToString()+tmpStrMinute;
						}
					}
					else
					{
						if(sminute == 1)
						{
							tmpStr = shour.ToString()+tmpStrHour+sminute.ToString()+tmpStrMinuteSingular;
						}
						else
						{
							tmpStr = shour.ToString()+tmpStrHour+sminute.ToString()+tmpStrMinute;
						}
					}
				}
			}

			return tmpStr;
		}
        /// <summary>
        /// GetHibernationTimeStatus
        /// </summary>
        /// <returns></returns>
		public string GetHibernationTimeStatus()
		{
			// Same formatting again, applied to slot 3.
			string tmpStr;
			string tmpStrMinuteSingular = StringTable.SECOND_STATUS_SINGULAR;
			string tmpStrHourSingular = StringTable.HOUR_STATUS_SINGULAR;
			string tmpStrMinute = StringTable.SECOND_STATUS;
			string tmpStrHour = StringTable.HOUR_STATUS;

			tmpStr = StringTable.DO_NULL;
			// Calls GetHardWareInfo again rather than relying on a fill left by
			// GetStandByTimeStatus, so slot 3 reflects this call.
			VPMModle.GetHardWareInfo(hardwareInfo,5);
			if(hardwareInfo[3]==0) return tmpStr;

			int totalMinute = hardwareInfo[3]/60;

			if(totalMinute < 60)
			{
				tmpStr=Convert.ToString(hardwareInfo[3]/60,10);
				if(tmpStr == "1")
				{
					tmpStr += tmpStrMinuteSingular;
				}else
				{
					tmpStr += tmpStrMinute;
				}
			}
			else
			{
				int shour = totalMinute/60;	
				int sminute = totalMinute%60;
				if(sminute == 0)
				{
					if(shour == 1)
					{
						tmpStr = shour.ToString()+tmpStrHourSingular;
					}
					else
					{
						tmpStr = shour.ToString()+tmpStrHour;
					}
				}
				else
				{
					if(shour == 1)
					{
						if(sminute == 1)
						{
							tmpStr = shour.ToString()+tmpStrHourSingular+sminute.ToString()+tmpStrMinuteSingular;
						}
						else
						{
							tmpStr = shour.ToString()+tmpStrHourSingular+sminute.ToString()+tmpStrMinute;
						}
					}
					else
					{
						if(sminute == 1)
						{
							tmpStr = shour.ToString()+tmpStrHour+sminute.ToString()+tmpStrMinuteSingular;
						}
						else
						{
							tmpStr = shour.ToString()+tmpStrHour+sminute.ToString()+tmpStrMinute;
						}
					}
				}
			}
			return tmpStr;
		}

        /// <summary>
        /// GetLDOpenStatus
        /// </summary>
        /// <returns></returns>
		public  string GetLDOpenStatus()
		{
            RegistryKey tempkey = null;
            string tmpStr = StringTable.LABLE_UNINSTALL;
            string tmpStrCloseKeep = StringTable.DO_NOT;
            string tmpStrResume = StringTable.DO_RETURN;
			string lidOpenResume = "";

			// Returns LABLE_UNINSTALL unless lid-open support is flagged, the lid-open program
			// file exists and LidOpenResume reads "0" or "1".
			if(judgemodle.LdOpenSupported == true)
			{
				GetLDOpenInstallPath();
                if (System.IO.File.Exists(m_LDOpenInstallPath))
                {
                    try
                    {
                        // The setting is read from the same key as the power manager path, not
                        // from the lid-open key that holds the program path.
                        tempkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Sony Corporation\\SonyPowerCfg");

                        if (tempkey != null)
                        {
                            // A missing value makes ToString throw. The empty catch keeps
                            // LABLE_UNINSTALL, and the key is closed after the catch.
                            lidOpenResume = tempkey.GetValue("LidOpenResume").ToString();

                            // "0" maps to DO_NOT and "1" maps to DO_RETURN.
                            if ("0" == lidOpenResume)
                            {
                                tmpStr = tmpStrCloseKeep;

                            }
                            else if ("1" == lidOpenResume)
                            {
                                tmpStr = tmpStrResume;

                            }
                            else
                            {
                                // This early return skips the Close below, so the key is closed
                                // here.
                                tempkey.Close();
                                return tmpStr;
                            }
                        }
                    }
                    catch
                    {
                    }
                    if (tempkey != null)
                    {
                        tempkey.Close();
                    }
                }
			}
			
			return tmpStr;
		}
        /// <summary>
        /// Launch SetupLid
        /// </summary>
        public void SetLDOpenStatus()
        {
            // Refreshes the trimmed lid-open path, then either starts that program or shows the
            // missing-software message.
            GetLDOpenInstallPath();
            if (System.IO.File.Exists(m_LDOpenInstallPath))
            {
                Process p = new Process();
                p.StartInfo.FileName = m_LDOpenInstallPath;
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                p.Start();
            }
            else
            {
                string title = StringTable.TIP_CLEW;
                string strText = StringTable.NO_SOFTWARE;
                MessageBox.Show(strText, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }



		/// <summary>
		/// Maps the lid-close action from slot 4 of the shared buffer to a DO_ label, or to DO_NULL
		/// for any unlisted code.
		/// </summary>
		public string GetLDCloseStatus()
		{
			string tmpStr;
			string tmpStrCloseKeep = StringTable.DO_NOT;
			string tmpStrStandby = StringTable.DO_STANDBY;
			string tmpStrHibernation = StringTable.DO_HIBERNATION;
			string tmpStrShutdown = StringTable.DO_SHUTDOWN;

			tmpStr = StringTable.DO_NULL;
			string actionCode = "";
			
			// Fills the shared buffer; only slot 4 is read, and it is read at once.
			VPMModle.GetLDCloseAction(hardwareInfo,5);
			// The code is matched through its decimal text; for example, 3 becomes "3" and then
			// DO_HIBERNATION. Codes other than 0, 2, 3 and 6 keep DO_NULL.
			actionCode = Convert.ToString(hardwareInfo[4]);
			switch (actionCode)
			{
				case "0":
					tmpStr = tmpStrCloseKeep;
					break;
				case "2":
					tmpStr = tmpStrStandby;
					break;
				case "3":
					tmpStr = tmpStrHibernation;
					break;
				case "6":
					tmpStr = tmpStrShutdown;
					break;
			}

			return tmpStr;
		}
        /// <summary>
        /// Get Power Button Action
        /// </summary>
        /// <returns></returns>
		public string GetPowerButtonActionStatus()
		{
			string tmpStr;
			string tmpStrCloseKeep = StringTable.DO_NOT;
			string tmpStrStandby = StringTable.DO_STANDBY;
			string tmpStrHibernation = StringTable.DO_HIBERNATION;
			string tmpStrShutdown = StringTable.DO_SHUTDOWN;

			tmpStr = StringTable.DO_NULL;
			// Uses the same four codes and labels as GetLDCloseStatus but switches on the int
			// directly, without the shared buffer; any other code returns DO_NULL.
			int powAction = VPMModle.GetPowerButtonAction();
			switch(powAction)
			{
				case 0:
					tmpStr = tmpStrCloseKeep;
					break;
				case 2:
					tmpStr = tmpStrStandby;
					break;
				case 3:
					tmpStr = tmpStrHibernation;
					break;
				case 6:
					tmpStr = tmpStrShutdown;
					break;
			}

			return tmpStr;
		}
	}
}
