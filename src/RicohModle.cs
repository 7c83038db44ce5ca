/*
 * Finds an external restriction-setting utility through an HKLM registry key, starts it, and
 * reports two restriction states as display labels. Each public method first calls
 * GetRicohInstallPath, which writes m_InstallPath, and goes on only if that file exists. The USB
 * state is read from the WriteProtect value under StorageDevicePolicies. The iLink state comes
 * from the native GetRicohStatus export. Labels come from StringTable, which the constructor
 * loads, and support checks come from a JudgeTypeModle instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using Microsoft.Win32;

namespace Sony.PELVOVAN.Utility.VSM
{
    public class RicohModle
    {     
        /// <summary>
        /// The export is resolved on the first call. If the DLL or the entry point can't be found,
        /// the call throws, and GetiLinkForbidedStatus catches it.
        /// </summary>
        [DllImport("RicohDll.dll", EntryPoint = "GetRicohStatus")]
        private static extern int GetRicohStatus(ref bool bForbided);

        private JudgeTypeModle judgemodle = new JudgeTypeModle();

        /// <summary>
        /// Reads InstallPath into m_InstallPath and returns it. A missing key, a missing value or
        /// an exception leaves the field's earlier value in place, which is empty on a new
        /// instance.
        /// </summary>
        public string GetRicohInstallPath()
        {
            RegistryKey myKey = null;

            try
            {
                myKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Sony Corporation\Peripheral Device & Storage Media Restriction Setting Utility");
                if (null != myKey)
                {
                    m_InstallPath = myKey.GetValue("InstallPath").ToString();
                }
            }
            catch 
            {

            }


            if (null != myKey)
            {
                myKey.Close();
            }
            return m_InstallPath;
        }
        private string m_InstallPath = "";
        public RicohModle()
        {
            StringTable.LoadStringResource();
        }

        public string GetUSBForbidedStatus()
        {
            // This is returned unchanged when USB restriction is unsupported, the utility's file
            // is missing, the policy key is absent, or the read fails.
            string temp_forbided_status = StringTable.LABLE_UNINSTALL;
            string lable_forbided = StringTable.LABLE_EFFECT;
            string lable_no_forbided = StringTable.LABLE_NO_EFFECT;

            RegistryKey myKey = null;           

            string reg_temp = "";

            if (judgemodle.USBForbidedSupported)
            {
                GetRicohInstallPath();
                if (File.Exists(m_InstallPath))
                {
                    try
                    {
                        myKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\StorageDevicePolicies");
                        if (null != myKey)
                        {
                            // A missing WriteProtect value falls back to 0, which gives "0" and
                            // the no-effect label. Any other value, such as 1, gives the effect
                            // label.
                            reg_temp = myKey.GetValue("WriteProtect", 0).ToString();
                            if ("0" != reg_temp)
                            {
                                temp_forbided_status = lable_forbided;
                            }
                            else
                            {
                                temp_forbided_status = lable_no_forbided;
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

            return temp_forbided_status;
        }

        public string GetiLinkForbidedStatus()
        {
            string temp_forbided_status = StringTable.LABLE_UNINSTALL;
            string lable_forbided = StringTable.LABLE_EFFECT;
            string lable_no_forbided = StringTable.LABLE_NO_EFFECT;

            // The native function writes its answer through this reference.
            bool bForbided = false;

            if (judgemodle.ILinkForbidedSupported)
            {
                GetRicohInstallPath();
                if (File.Exists(m_InstallPath))
                {
                    try
                    {
                        // The int return value is ignored; only bForbided decides the label.
                        GetRicohStatus(ref bForbided);

                        if (true == bForbided)
                        {
                            temp_forbided_status = lable_forbided;
                        }
                        else
                        {
                            temp_forbided_status = lable_no_forbided;
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure, such as a missing DLL, is only written to the console, and
                        // the uninstall label is returned.
                        Console.WriteLine("fail in calling sud to get machine info " + e.ToString());
                    }
                }
            }
            return temp_forbided_status;
        }

        public void ShellRicoh()
        {
            GetRicohInstallPath();
            Process ps;
            // A path that is empty or doesn't exist fails this check, so the user sees the
            // no-software message instead of a launch error.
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
    }
}
