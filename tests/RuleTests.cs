/*
 * These tests call into the launcher library inside this process. They set static state such as
 * the PropResource records and InitData.Instance, then run one rule and check its result. Because
 * that state is shared, each test first sets every field its rule reads.
 */
using System.Reflection;
using TelriVikCom.Initialize;
using TelriVikCom.Properties.Resource;
using Xunit;

namespace AppLaunch.Tests
{
    /// <summary>
    /// The rules that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        private static object Call(object target, string method, object[] args)
        {
            // Only non-public instance methods are found. Invoke writes out and ref results back
            // into args, which is how the argument test reads them.
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        private static bool CheckRipPropMatch(string cutterCancelKey)
        {
            ((PropRipCut)PropResource.propRipCut).propCancelKey = cutterCancelKey;
            // Null arguments suit the parameterless CheckRipPropMatch.
            return (bool)Call(new AppInitializer(), "CheckRipPropMatch", null);
        }

        [Theory]
        [InlineData("propAuthDate")]
        [InlineData("propCancelKey")]
        [InlineData("propLocaleID")]
        [InlineData("propPcID")]
        [InlineData("propProductNo")]
        [InlineData("propRipVersion")]
        [InlineData("propSerialKey")]
        public void RecordMatchRefusesAChangedPrinterField(string field)
        {
            // Starting from a fresh printer record and changing any single field is enough to make
            // the match fail, even with cutter key "0".
            PropResource.propRipPrn = new PropRipPrn();
            typeof(PropResource).GetField(field).SetValue(PropResource.propRipPrn, "changed");
            Assert.False(CheckRipPropMatch("0"));
        }

        [Fact]
        public void RecordMatchTakesTheCutterCancelKeyOfTheDefaultOrTheCopyCat()
        {
            PropResource.propRipPrn = new PropRipPrn();
            PropResource.propCopyCat = new PropResource();
            PropResource.propCopyCat.propCancelKey = "77";

            // Both the default record's cancel key and the CopyCat's "77" match, but "78" does
            // not.
            Assert.True(CheckRipPropMatch(PropResource.propResourceDef.propCancelKey));
            Assert.True(CheckRipPropMatch("77"));
            Assert.False(CheckRipPropMatch("78"));
        }

        [Fact]
        public void ArgumentInfoTakesTheSourceOutAndJoinsTheRest()
        {
            // Only args[0] is input. The source is the text after "src=" up to the next space,
            // with any later "=" kept. The other words are joined with a space after each one,
            // which leaves a trailing space.
            object[] args = { "first src=Rip=1.exe last", null, null };
            Call(new LicensedAppLauncher(), "getArgumentInfo", args);

            Assert.Equal("Rip=1.exe", args[1]);
            Assert.Equal("first last ", args[2]);
        }

        [Fact]
        public void RegistryPathsAreLeftOutForTheDefaultKeys()
        {
            InitData.Instance.ArgRegRLP = "RLP";
            InitData.Instance.ArgRegWeb = "Web";
            // The default key names give an empty path. Any other name gives "/rlp:" or "/web:"
            // plus the name, with a trailing space.
            Assert.Equal("", RegistrySettings.Instance.BuildRlpPath());
            Assert.Equal("", RegistrySettings.Instance.BuildWebPath());

            InitData.Instance.ArgRegRLP = "RLP2";
            InitData.Instance.ArgRegWeb = "Web2";
            Assert.Equal("/rlp:RLP2 ", RegistrySettings.Instance.BuildRlpPath());
            Assert.Equal("/web:Web2 ", RegistrySettings.Instance.BuildWebPath());
        }

        [Fact]
        public void ResourceNameHashRotatesEachCharacterIn()
        {
            // The numbers fit a hash that xors each character code in and then rotates the 32-bit
            // value right by one. For example, 'a' (97) gives 2^31 + 48 = 2147483696. Xoring in
            // 'b' (98) gives 2^31 + 82, which rotates to 2^30 + 41 = 1073741865.
            Assert.Equal("2147483696", HashedResourceManager.ComputeNameHash("a"));
            Assert.Equal("1073741865", HashedResourceManager.ComputeNameHash("ab"));
        }
    }
}
