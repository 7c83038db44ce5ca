/*
 * Reads the model's capability flags once, in the constructor, from DWORDs under the VSM key of
 * HKEY_LOCAL_MACHINE, so that callers such as the form can check plain fields afterwards. Nothing
 * is read again later, so a new instance is needed to see registry changes.
 */
using System;

using Microsoft.Win32;

namespace Sony.PELVOVAN.Utility.VSM
{
    /// <summary>
    /// Tells which functions this machine's model supports. Each member is read from the DWORD of
    /// the same name under the VSM key, nonzero meaning supported; a missing key or value means
    /// not supported.
    /// </summary>
    public class JudgeTypeModle
    {
        public bool BCFSupported;
        public bool USBForbidedSupported;
        public bool ILinkForbidedSupported;
        public bool PowerOnPswSupported;
        public bool HDDPswSupported;
        public bool TPMSupported;
        public bool CDSupported;
        public bool ILinkSupported;
        public bool LANSupported;
        public bool TouchPadSupported;
        public bool ModemSupported;
        public bool LdOpenSupported;
        /// <summary>
        /// This is kept as the raw number rather than as a flag, and an absent value gives 0.
        /// </summary>
        public int HddPswSupportedAsama;
        /// <summary>
        /// "Asama", "WasabiSR", or empty for the other models.
        /// </summary>
        public string ModelType = "";

        public JudgeTypeModle()
        {
            // The key is declared outside the try so that it can be closed after it, whether or
            // not reading threw.
            RegistryKey myKey = null;

            try
            {
                myKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Sony Corporation\VSM");
                if (null != myKey)
                {
                    // GetValue returns null for an absent value and Convert.ToInt32 turns null
                    // into 0, so a missing flag reads false. A value that cannot be converted
                    // throws and ends the reading at that point.
                    BCFSupported = 0 != Convert.ToInt32(myKey.GetValue("BCFSupported"));
                    USBForbidedSupported = 0 != Convert.ToInt32(myKey.GetValue("USBForbidedSupported"));
                    ILinkForbidedSupported = 0 != Convert.ToInt32(myKey.GetValue("ILinkForbidedSupported"));
                    PowerOnPswSupported = 0 != Convert.ToInt32(myKey.GetValue("PowerOnPswSupported"));
                    HDDPswSupported = 0 != Convert.ToInt32(myKey.GetValue("HDDPswSupported"));
                    TPMSupported = 0 != Convert.ToInt32(myKey.GetValue("TPMSupported"));
                    CDSupported = 0 != Convert.ToInt32(myKey.GetValue("CDSupported"));
                    ILinkSupported = 0 != Convert.ToInt32(myKey.GetValue("ILinkSupported"));
                    LANSupported = 0 != Convert.ToInt32(myKey.GetValue("LANSupported"));
                    TouchPadSupported = 0 != Convert.ToInt32(myKey.GetValue("TouchPadSupported"));
                    ModemSupported = 0 != Convert.ToInt32(myKey.GetValue("ModemSupported"));
                    LdOpenSupported = 0 != Convert.ToInt32(myKey.GetValue("LdOpenSupported"));
                    HddPswSupportedAsama = Convert.ToInt32(myKey.GetValue("HddPswSupportedAsama"));
                    // Convert.ToString gives an empty string for an absent value, so ModelType
                    // then matches neither model name.
                    ModelType = Convert.ToString(myKey.GetValue("ModelType"));
                }
            }
            catch
            {

            }

            // Any exception in the try is swallowed. Fields read before it keep their values, and
            // the rest stay false or 0. The key is still closed here.
            if (null != myKey)
            {
                myKey.Close();
            }
        }
    }
}
