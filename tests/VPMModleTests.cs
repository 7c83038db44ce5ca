/*
 * Checks VPMModle's device, timeout, lid and power-button statuses, and which tool each setter
 * starts. Device statuses need both a support flag and the power manager found through the path
 * value under PowerKey. Each model variant reads its own native check. Timeouts and action codes
 * are turned into display text, and the setters choose between a tool and the power options page.
 */
using System.IO;
using Sony.PELVOVAN.Utility.VSM;
using Xunit;

namespace VSM.Tests
{
    public class VPMModleTests : MachineTest
    {
        private const string PowerKey = @"SOFTWARE\Sony Corporation\SonyPowerCfg";
        private const string TouchPadKey = @"SOFTWARE\Sony Corporation\PELVOVAN Control Center\PointingDevice";
        private const string LidOpenKey = @"SOFTWARE\Sony Corporation\PELVOVAN Control Center\LidOpen";
        /// <summary>
        /// These receive the extra outputs of the iLink calls, and the tests check only the
        /// returned text.
        /// </summary>
        private int iSpInfo, iMS, iSD, iPC, iILink;

        /// <summary>
        /// The path value holds the folder that contains SPMgr.exe, not the file itself.
        /// </summary>
        private static void InstallPowerManager()
        {
            Set(PowerKey, "path", Path.GetDirectoryName(Tool("SPMgr.exe")));
        }

        [Fact]
        public void DeviceChecksReadTheirOwnNativeCall()
        {
            Support("CDSupported", "LANSupported", "ModemSupported", "TouchPadSupported", "ILinkSupported");
            InstallPowerManager();
            // AppPath is stored in quotes and must still count as an existing tool.
            Set(TouchPadKey, "AppPath", "\"" + Tool("touchpad") + "\"");
            // Only these five checks answer 1, so a variant reads usable only when its own call
            // was set. Plain CD, Asama LAN, modem, touch pad and WasabiSR iLink read usable, while
            // WasabiSR CD, plain LAN and WasabiSR LAN read not usable.
            Native("VNVS_CheckCD", 1);
            Native("VNVS_CheckLanAsama", 1);
            Native("VNVS_CheckModem", 1);
            Native("VNVS_CheckTouchPad", 1);
            Native("VNVS_CheckILinkWasabiSR", 1);
            VPMModle vpm = new VPMModle();
            Assert.Equal(StringTable.LABLE_USABLE, vpm.GetCDDriverStatus());
            Assert.Equal(StringTable.LABLE_NO_USABLE, vpm.GetCDDriverStatusWasabiSR());
            Assert.Equal(StringTable.LABLE_NO_USABLE, vpm.GetLANStatus());
            Assert.Equal(StringTable.LABLE_USABLE, vpm.GetLANAsamaStatus());
            Assert.Equal(StringTable.LABLE_NO_USABLE, vpm.GetLANWasabiSRStatus());
            Assert.Equal(StringTable.LABLE_USABLE, vpm.GetModemStatus());
            Assert.Equal(StringTable.LABLE_USABLE, vpm.GetTouchPadStatus());
            Assert.Equal(StringTable.LABLE_USABLE, vpm.GetILinkStatusWasabiSR());
        }

        [Fact]
        public void NotInstalledWithoutSupportOrTool()
        {
            // First phase: every tool is present and every check answers 1, but there are no
            // support flags, so all five read not installed.
            InstallPowerManager();
            Set(TouchPadKey, "AppPath", "\"" + Tool("touchpad") + "\"");
            Set(LidOpenKey, "AppPath", "\"" + Tool("lidopen") + "\"");
            Set(PowerKey, "LidOpenResume", 1);
            Native("VNVS_CheckCD", 1);
            Native("VNVS_CheckLan", 1);
            Native("VNVS_CheckTouchPad", 1);
            Native("VNVS_CheckILink", 1);
            VPMModle vpm = new VPMModle();
            Assert.Equal(StringTable.LABLE_UNINSTALL, vpm.GetCDDriverStatus());
            Assert.Equal(StringTable.LABLE_UNINSTALL, vpm.GetLANStatus());
            Assert.Equal(StringTable.LABLE_UNINSTALL, vpm.GetTouchPadStatus());
            Assert.Equal(StringTable.LABLE_UNINSTALL, vpm.GetILinkStatus(ref iSpInfo, ref iMS, ref iSD, ref iPC, ref iILink));
            Assert.Equal(StringTable.LABLE_UNINSTALL, vpm.GetLDOpenStatus());

            // Second phase: the flags are set but every tool path is missing, which again gives
            // not installed.
            Support("CDSupported", "LANSupported", "TouchPadSupported", "ILinkSupported", "LdOpenSupported");
            Set(PowerKey, "path", "/nowhere");
            Set(TouchPadKey, "AppPath", "\"/nowhere/touchpad\"");
            Set(LidOpenKey, "AppPath", "\"/nowhere/lidopen\"");
            vpm = new VPMModle();
            Assert.Equal(StringTable.LABLE_UNINSTALL, vpm.GetCDDriverStatus());
            Assert.Equal(StringTable.LABLE_UNINSTALL, vpm.GetLANStatus());
            Assert.Equal(StringTable.LABLE_UNINSTALL, vpm.GetTouchPadStatus());
            Assert.Equal(StringTable.LABLE_UNINSTALL, vpm.GetILinkStatus(ref iSpInfo, ref iMS, ref iSD, ref iPC, ref iILink));
            Assert.Equal(StringTable.LABLE_UNINSTALL, vpm.GetLDOpenStatus());
        }

        [Fact]
        public void ILinkPortFollowsTheRestriction()
        {
            Support("ILinkSupported", "ILinkForbidedSupported");
            InstallPowerManager();
            Set(RicohKey, "InstallPath", Tool("ricoh"));
            // One instance is reused while the native answers and InstallPath change, so each
            // result shows these are read at every call, not at construction.
            VPMModle vpm = new VPMModle();
            // CheckILink 1, 0 and 2 give usable, not usable and partly usable. Once the
            // restriction reports 1, the port reads not usable whatever the check says.
            Native("VNVS_CheckILink", 1);
            Assert.Equal(StringTable.LABLE_USABLE, vpm.GetILinkStatus(ref iSpInfo, ref iMS, ref iSD, ref iPC, ref iILink));
            Native("VNVS_CheckILink", 0);
            Assert.Equal(StringTable.LABLE_NO_USABLE, vpm.GetILinkStatus(ref iSpInfo, ref iMS, ref iSD, ref iPC, ref iILink));
            Native("VNVS_CheckILink", 2);
            Assert.Equal(StringTable.LABLE_PART_USABLE, vpm.GetILinkStatus(ref iSpInfo, ref iMS, ref iSD, ref iPC, ref iILink));
            Native("RICOH_GetRicohStatus", 1);
            Assert.Equal(StringTable.LABLE_NO_USABLE, vpm.GetILinkStatus(ref iSpInfo, ref iMS, ref iSD, ref iPC, ref iILink));
            // Without the restriction tool the port is read as if nothing restricted it.
            Set(RicohKey, "InstallPath", "/nowhere/ricoh");
            Assert.Equal(StringTable.LABLE_PART_USABLE, vpm.GetILinkStatus(ref iSpInfo, ref iMS, ref iSD, ref iPC, ref iILink));
        }

        [Fact]
        public void AsamaILinkPortFollowsTheRestriction()
        {
            Support("ILinkSupported", "ILinkForbidedSupported");
            InstallPowerManager();
            Set(RicohKey, "InstallPath", Tool("ricoh"));
            VPMModle vpm = new VPMModle();
            // The Asama variant follows the same rule through its own CheckILinkAsama answer. A
            // value of 2 reads partly usable and the port reads not usable while restricted. Once
            // the restriction tool is gone, a value of 1 reads usable.
            Native("VNVS_CheckILinkAsama", 2);
            Assert.Equal(StringTable.LABLE_PART_USABLE, vpm.GetILinkStatusAsama(ref iMS, ref iSD, ref iILink));
            Native("RICOH_GetRicohStatus", 1);
            Assert.Equal(StringTable.LABLE_NO_USABLE, vpm.GetILinkStatusAsama(ref iMS, ref iSD, ref iILink));
            Set(RicohKey, "InstallPath", "/nowhere/ricoh");
            Native("VNVS_CheckILinkAsama", 1);
            Assert.Equal(StringTable.LABLE_USABLE, vpm.GetILinkStatusAsama(ref iMS, ref iSD, ref iILink));
        }

        /// <summary>
        /// Each case gives the same seconds to all three timeouts. For example, 3900 seconds is
        /// 3600 for 1 hour plus 300 for 5 minutes, giving 1 hour 5 minutes. Whole hours keep a
        /// trailing space, and 0 reads Not set.
        /// </summary>
        [Theory]
        [InlineData(0, "Not set")]
        [InlineData(60, "1 minute")]
        [InlineData(300, "5 minutes")]
        [InlineData(3600, "1 hour ")]
        [InlineData(7200, "2 hours ")]
        [InlineData(3660, "1 hour 1 minute")]
        [InlineData(3900, "1 hour 5 minutes")]
        [InlineData(7260, "2 hours 1 minute")]
        [InlineData(7500, "2 hours 5 minutes")]
        public void TimeoutTexts(int seconds, string text)
        {
            Native("VNVS_GetMonitorCutTime_0", seconds);
            Native("VNVS_GetHardWareInfo_2", seconds);
            Native("VNVS_GetHardWareInfo_3", seconds);
            VPMModle vpm = new VPMModle();
            Assert.Equal(text, vpm.GetMonitorCutTimeStatus());
            Assert.Equal(text, vpm.GetStandByTimeStatus());
            Assert.Equal(text, vpm.GetHibernationTimeStatus());
        }

        [Fact]
        public void TimeoutsReadTheirOwnSlots()
        {
            // Distinct values tell the sources apart: monitor off reads GetMonitorCutTime_0,
            // standby reads GetHardWareInfo_2 and hibernation reads GetHardWareInfo_3.
            Native("VNVS_GetMonitorCutTime_0", 60);
            Native("VNVS_GetHardWareInfo_2", 120);
            Native("VNVS_GetHardWareInfo_3", 180);
            VPMModle vpm = new VPMModle();
            Assert.Equal("1 minute", vpm.GetMonitorCutTimeStatus());
            Assert.Equal("2 minutes", vpm.GetStandByTimeStatus());
            Assert.Equal("3 minutes", vpm.GetHibernationTimeStatus());
        }

        /// <summary>
        /// Lid close and power button share one code table, and code 1, not one of the mapped
        /// actions, reads Not set.
        /// </summary>
        [Theory]
        [InlineData(0, "Do nothing")]
        [InlineData(2, "Stand by")]
        [InlineData(3, "Hibernate")]
        [InlineData(6, "Shut down")]
        [InlineData(1, "Not set")]
        public void LidCloseAndPowerButtonCodes(int code, string text)
        {
            Native("VNVS_GetLDCloseAction_4", code);
            Native("VNVS_GetPowerButtonAction", code);
            VPMModle vpm = new VPMModle();
            Assert.Equal(text, vpm.GetLDCloseStatus());
            Assert.Equal(text, vpm.GetPowerButtonActionStatus());
        }

        [Fact]
        public void LidOpenFollowsLidOpenResume()
        {
            Support("LdOpenSupported");
            Set(LidOpenKey, "AppPath", "\"" + Tool("lidopen") + "\"");
            // LidOpenResume 0 and 1 give the two lid-open texts, while 2, with the flag and tool
            // in place, reads not installed.
            Set(PowerKey, "LidOpenResume", 0);
            Assert.Equal(StringTable.DO_NOT, new VPMModle().GetLDOpenStatus());
            Set(PowerKey, "LidOpenResume", 1);
            Assert.Equal(StringTable.DO_RETURN, new VPMModle().GetLDOpenStatus());
            Set(PowerKey, "LidOpenResume", 2);
            Assert.Equal(StringTable.LABLE_UNINSTALL, new VPMModle().GetLDOpenStatus());
        }

        [Fact]
        public void ShellVPMOpensPowerOptions()
        {
            // With no flags or tools set up, ShellVPM still opens power options through rundll32
            // with the control-panel argument shown.
            new VPMModle().ShellVPM();
            Assert.Equal("shell32.dll,Control_RunDLL powercfg.cpl,,0\n", Started("rundll32"));
        }

        [Fact]
        public void SetStatusOpensPowerOptionsWithThePowerManagerInstalled()
        {
            // With the power manager installed, SetStatus opens the same power options page.
            InstallPowerManager();
            new VPMModle().SetStatus();
            Assert.Equal("shell32.dll,Control_RunDLL powercfg.cpl,,0\n", Started("rundll32"));
        }

        [Fact]
        public void SetTouchPadStatusStartsTheTool()
        {
            Set(TouchPadKey, "AppPath", "\"" + Tool("touchpad") + "\"");
            // The quoted AppPath is still used to start the tool.
            new VPMModle().SetTouchPadStatus();
            Assert.Equal("started\n", Started("touchpad"));
        }

        [Fact]
        public void SetLDOpenStatusStartsTheTool()
        {
            Set(LidOpenKey, "AppPath", "\"" + Tool("lidopen") + "\"");
            new VPMModle().SetLDOpenStatus();
            Assert.Equal("started\n", Started("lidopen"));
        }

        [Fact]
        public void SetiLinkStatusOpensTheRestrictionToolWhileRestricted()
        {
            Support("ILinkForbidedSupported");
            InstallPowerManager();
            Set(RicohKey, "InstallPath", Tool("ricoh"));
            // While the restriction reports 1 the restriction tool opens, and at 0 power options
            // open instead.
            Native("RICOH_GetRicohStatus", 1);
            new VPMModle().SetiLinkStatus();
            Assert.Equal("started\n", Started("ricoh"));
            Native("RICOH_GetRicohStatus", 0);
            new VPMModle().SetiLinkStatus();
            Assert.Equal("shell32.dll,Control_RunDLL powercfg.cpl,,0\n", Started("rundll32"));
        }
    }
}
