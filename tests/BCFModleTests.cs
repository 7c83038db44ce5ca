/*
 * Checks how BCFModle turns the battery care registry values into status text, and that it starts
 * its tool.
 */
using Sony.PELVOVAN.Utility.VSM;
using Xunit;

namespace VSM.Tests
{
    public class BCFModleTests : MachineTest
    {
        private const string BcfKey = @"SOFTWARE\Sony Corporation\Battery Care Function";

        /// <summary>
        /// Each SetData code is paired with the text it must produce. The table pins the mapping,
        /// including one code that reads Not installed although the tool is present.
        /// </summary>
        [Theory]
        [InlineData(0x21, "Charge up to 50%")]
        [InlineData(0x40, "Not in effect")]
        [InlineData(0x91, "Charge up to 80%")]
        [InlineData(0xA1, "Charge up to 50%")]
        [InlineData(0x73, "Charge up to 80%")]
        [InlineData(0xB3, "Charge up to 50%")]
        [InlineData(0x33, "Charge up to 100%")]
        [InlineData(0x05, "Not installed")]
        public void SetDataCodes(int setData, string status)
        {
            Support("BCFSupported");
            Set(BcfKey, "AppName", Tool("bcf"));
            Set(BcfKey, "SetData", setData);
            Assert.Equal(status, new BCFModle().GetBatteryBCFStatus());
        }

        [Fact]
        public void NotInstalledWithoutSupportOrTool()
        {
            // Shows that both conditions are needed: the tool alone, and then the support flag
            // with a tool path that does not exist, each give the not-installed label.
            Set(BcfKey, "AppName", Tool("bcf"));
            Assert.Equal(StringTable.LABLE_UNINSTALL, new BCFModle().GetBatteryBCFStatus());
            Support("BCFSupported");
            Set(BcfKey, "AppName", "/nowhere/bcf");
            Assert.Equal(StringTable.LABLE_UNINSTALL, new BCFModle().GetBatteryBCFStatus());
        }

        [Fact]
        public void ShellBCFStartsTheTool()
        {
            // No support flag is set, so starting the tool does not depend on it.
            Set(BcfKey, "AppName", Tool("bcf"));
            new BCFModle().ShellBCF();
            Assert.Equal("started\n", Started("bcf"));
        }
    }
}
