/*
 * Finds an external battery-care tool through an HKLM registry key, starts it, and turns that
 * key's numeric SetData value into a display label. ShellBCF and GetBatteryBCFStatus each call
 * GetBCFInstallPath first, and it stores the path in m_InstallPath. Both methods then read that
 * field, so the lookup must run before the file check. Labels and messages come from StringTable,
 * which the constructor loads. Support is decided by a JudgeTypeModle instance.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using Microsoft.Win32;

namespace Sony.PELVOVAN.Utility.VSM
{
    public class BCFModle
    {     
        /// <summary>
        /// GetBatteryBCFStatus checks this first; without support it returns the uninstall label
        /// and reads no registry data.
        /// </summary>
        private JudgeTypeModle judgemodle = new JudgeTypeModle();

        /// <summary>
        /// Reads AppName into m_InstallPath and returns it. The field keeps its earlier value,
        /// which is empty on a new instance, if the key is absent, if the value is missing
        /// (ToString then throws into the empty catch), or if access fails.
        /// </summary>
        public string GetBCFInstallPath()
        {
            RegistryKey myKey = null;

            try
            {
                myKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Sony Corporation\Battery Care Function");
                if (null != myKey)
                {
                    m_InstallPath = myKey.GetValue("AppName").ToString();
                }
            }
            catch 
            {

            }


            // The close sits outside the try, so the key is released even after a failed read.
            if (null != myKey)
            {
                myKey.Close();
            }
            return m_InstallPath;
        }
        /// <summary>
        /// The lookup writes this field, and its callers read it right after the lookup.
        /// </summary>
        private string m_InstallPath = "";
        public BCFModle()
        {
            StringTable.LoadStringResource();
        }

        public void ShellBCF()
        {
            GetBCFInstallPath();
            Process ps;
            // File.Exists is false for an empty path, so a failed lookup shows the message box.
            if (File.Exists(m_InstallPath))
            {
                ps = new Process();
                ps.StartInfo.FileName = m_InstallPath;
                ps.StartInfo.UseShellExecute = true;
                ps.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                ps.Start();
                // Releases this object's handle; the started tool keeps running.
                ps.Dispose();
            }
            else
            {
                string tip_clew = StringTable.TIP_CLEW;
                string no_software = StringTable.NO_SOFTWARE;
                MessageBox.Show(no_software, tip_clew, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public string GetBatteryBCFStatus()
        {
            RegistryKey myKey = null;
            int lv_BCFSetData =0;

            // This default is returned when support is missing, the tool's file is absent, the key
            // can't be read, or SetData matches no case.
            string bcf_status = StringTable.LABLE_UNINSTALL;
            string lable_not = StringTable.LABLE_NO_EFFECT;
            string lable_50 = StringTable.BCF_STATUS50;
            string lable_80 = StringTable.BCF_STATUS80;
            string lable_100 = StringTable.BCF_STATUS100;


            if (judgemodle.BCFSupported)
            {
                GetBCFInstallPath();
                if (File.Exists(m_InstallPath))
                {
                    try
                    {
                        myKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Sony Corporation\Battery Care Function");
                        if (null != myKey)
                        {
                            // Convert.ToInt32 turns a missing value (null) into 0, which gives the
                            // no-effect label. A value that can't be converted throws into the
                            // empty catch.
                            lv_BCFSetData = Convert.ToInt32(myKey.GetValue("SetData"));

                            // For example, 0x51 gives the 80 label, 0xB3 the 50 label and 0x33 the
                            // 100 label. An unlisted value such as 0x12 matches no case and keeps
                            // the uninstall label.
                            switch (lv_BCFSetData)
                            {
                                case 0:
                                case 0x40:
                                case 0x80:
                                case 0xFF:
                                    bcf_status = lable_not;
                                    break;
                                case 0x11:
                                case 0x51:
                                case 0x91:
                                    bcf_status = lable_80;
                                    break;
                                case 0x21:
                                case 0x61:
                                case 0xA1:
                                    bcf_status = lable_50;
                                    break;
                                case 0x73:
                                    bcf_status = lable_80;
                                    break;
                                case 0xB3:
                                    bcf_status = lable_50;
                                    break;
                                case 0x33:
                                    bcf_status = lable_100;
                                    break;
                                                                
                            }
                        }
                    }
                    catch 
                    {

                    }
                    if (null != myKey)
                    {
                        myKey.Close();
                    }
                }
            }
            return bcf_status;
        }
    }
}
