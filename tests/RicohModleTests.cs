/*
 * Checks the two restriction statuses, which need their support flags and an existing InstallPath,
 * and that ShellRicoh starts the tool.
 */
using Sony.PELVOVAN.Utility.VSM;
using Xunit;

namespace VSM.Tests
{
    public class RicohModleTests : MachineTest
    {
        private const string PolicyKey = @"SYSTEM\CurrentControlSet\Control\StorageDevicePolicies";

        [Fact]
        public void USBStatusFollowsWriteProtect()
        {
            // USB status is taken from WriteProtect under StorageDevicePolicies: 1 reads in effect
            // and 0 reads not in effect.
            Support("USBForbidedSupported");
            Set(RicohKey, "InstallPath", Tool("ricoh"));
            Set(PolicyKey, "WriteProtect", 1);
            Assert.Equal(StringTable.LABLE_EFFECT, new RicohModle().GetUSBForbidedStatus());
            Set(PolicyKey, "WriteProtect", 0);
            Assert.Equal(StringTable.LABLE_NO_EFFECT, new RicohModle().GetUSBForbidedStatus());
        }

        [Fact]
        public void ILinkStatusFollowsTheDriverFlag()
        {
            Support("ILinkForbidedSupported");
            Set(RicohKey, "InstallPath", Tool("ricoh"));
            // The iLink restriction status comes from a native answer, not from the registry.
            Native("RICOH_GetRicohStatus", 1);
            Assert.Equal(StringTable.LABLE_EFFECT, new RicohModle().GetiLinkForbidedStatus());
            Native("RICOH_GetRicohStatus", 0);
            Assert.Equal(StringTable.LABLE_NO_EFFECT, new RicohModle().GetiLinkForbidedStatus());
        }

        [Fact]
        public void NotInstalledWithoutSupportOrTool()
        {
            // WriteProtect is 1 here, so the not-installed result proves that a missing support
            // flag wins over the policy value. The second half proves the same for a missing tool
            // path, for both statuses.
            Set(RicohKey, "InstallPath", Tool("ricoh"));
            Set(PolicyKey, "WriteProtect", 1);
            Assert.Equal(StringTable.LABLE_UNINSTALL, new RicohModle().GetUSBForbidedStatus());
            Support("USBForbidedSupported", "ILinkForbidedSupported");
            Set(RicohKey, "InstallPath", "/nowhere/ricoh");
            Assert.Equal(StringTable.LABLE_UNINSTALL, new RicohModle().GetUSBForbidedStatus());
            Assert.Equal(StringTable.LABLE_UNINSTALL, new RicohModle().GetiLinkForbidedStatus());
        }

        [Fact]
        public void ShellRicohStartsTheTool()
        {
            // No support flag is set, and ShellRicoh starts the tool regardless.
            Set(RicohKey, "InstallPath", Tool("ricoh"));
            new RicohModle().ShellRicoh();
            Assert.Equal("started\n", Started("ricoh"));
        }
    }
}
