/*
 * Checks two helpers. CommonData.GetChannelType maps each ChannelType member to its text code and
 * an undefined value to "". PosBussiness.EncodeBase64 encodes text in the named code page and
 * gives the text back unchanged when that name is unknown.
 */
using LordaRo.Bussiness;
using LordaRo.InnerData;
using Xunit;

namespace LordaRo.Tests
{
    public class TextCodeTests
    {
        [Theory]
        [InlineData(ChannelType.CT_WX, "WECHAT")]
        [InlineData(ChannelType.CT_ZFB, "ALIPAY")]
        [InlineData(ChannelType.CT_YLEWM, "YLEWM")]
        [InlineData(ChannelType.CT_BANK, "BANK")]
        [InlineData(ChannelType.CT_OTHERS, "OTHER")]
        [InlineData((ChannelType)99, "")]
        public void GetChannelType_GivesTextCode(ChannelType channelType, string code)
        {
            Assert.Equal(code, CommonData.GetChannelType(channelType));
        }

        [Fact]
        public void EncodeBase64_EncodesUtf8()
        {
            // "发票" in UTF-8 is E5 8F 91 E7 A5 A8.
            Assert.Equal("5Y+R56Wo", PosBussiness.EncodeBase64("UTF-8", "发票"));
        }

        [Fact]
        public void EncodeBase64_UnknownCodePageGivesTextAsItCame()
        {
            Assert.Equal("发票", PosBussiness.EncodeBase64("no-such-code-page", "发票"));
        }
    }
}
