/*
 * Checks that the password and TPM statuses come from separate native BIOS answers, and that they
 * read not installed when the model lacks support.
 */
using Sony.PELVOVAN.Utility.VSM;
using Xunit;

namespace VSM.Tests
{
    public class SUDModleTests : MachineTest
    {
        [Fact]
        public void EachPasswordCheckAsksTheBiosItsOwnQuestion()
        {
            Support("PowerOnPswSupported", "HDDPswSupported", "TPMSupported");
            // Only answer _1 is 1, so only the power-on check reads in effect. The second phase
            // shows that the HDD and TPM checks read _0 and _2 and ignore _1.
            Native("VNVS_CallBios_1", 1);
            SUDModle sud = new SUDModle();
            Assert.Equal(StringTable.LABLE_EFFECT, sud.GetPowerOnPswStatus());
            Assert.Equal(StringTable.LABLE_NO_EFFECT, sud.GetHDDPswStatus());
            Assert.Equal(StringTable.LABLE_NO_EFFECT, sud.GetTPMStatus());
            Native("VNVS_CallBios_0", 1);
            Native("VNVS_CallBios_1", 0);
            Native("VNVS_CallBios_2", 1);
            Assert.Equal(StringTable.LABLE_NO_EFFECT, sud.GetPowerOnPswStatus());
            Assert.Equal(StringTable.LABLE_EFFECT, sud.GetHDDPswStatus());
            Assert.Equal(StringTable.LABLE_EFFECT, sud.GetTPMStatus());
        }

        [Fact]
        public void AsamaHardDiskPasswordIsReadPerDrive()
        {
            // No HDDPswSupported flag is set, and HddPswSupportedAsama at 2 is enough for the
            // per-drive check here. Drive 1 reads its own answer, so drive 0 stays not in effect.
            Set(VsmKey, "HddPswSupportedAsama", 2);
            Native("VNVS_HDDPswValueAsama_1", 1);
            SUDModle sud = new SUDModle();
            Assert.Equal(StringTable.LABLE_EFFECT, sud.GetHDDPswStatusAsama(1));
            Assert.Equal(StringTable.LABLE_NO_EFFECT, sud.GetHDDPswStatusAsama(0));
        }

        [Fact]
        public void NotInstalledWithoutSupport()
        {
            // Every native answer says in effect, yet with no support values all four statuses,
            // the Asama one included, read not installed.
            Native("VNVS_CallBios_0", 1);
            Native("VNVS_CallBios_1", 1);
            Native("VNVS_CallBios_2", 1);
            Native("VNVS_HDDPswValueAsama_0", 1);
            SUDModle sud = new SUDModle();
            Assert.Equal(StringTable.LABLE_UNINSTALL, sud.GetPowerOnPswStatus());
            Assert.Equal(StringTable.LABLE_UNINSTALL, sud.GetHDDPswStatus());
            Assert.Equal(StringTable.LABLE_UNINSTALL, sud.GetHDDPswStatusAsama(0));
            Assert.Equal(StringTable.LABLE_UNINSTALL, sud.GetTPMStatus());
        }
    }
}
