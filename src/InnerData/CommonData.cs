/*
 * Holds string constants for trade types and interface names, and turns a ChannelType into its
 * channel string.
 */
namespace LordaRo.InnerData
{
    public class CommonData
    {
        public const string TRADETYPE_SALE = "SALE";
        public const string TRADETYPE_QUERY = "SALEQUERY";
        public const string TRADETYPE_REFUND = "REFUND";
        public const string TRADETYPE_REFUNDQUERY = "REFUNDQUERY";

        public const string INTERFACE_GETMEM = "GETMEM";
        public const string INTERFACE_ADDSALERECORD = "ADDSALERECORD";
        public const string INTERFACE_ORDERRETURN = "ORDERRETURN";
        public const string INTERFACE_PROCESSVOUCHER = "PROCESSVOUCHER";

        /// <summary>
        /// Each channel maps to its Description; an undefined value maps to an empty string.
        /// </summary>
        public static string GetChannelType(ChannelType channelType)
        {
            switch (channelType)
            {
                case ChannelType.CT_BANK:
                    return "BANK";
                case ChannelType.CT_WX:
                    return "WECHAT";
                case ChannelType.CT_ZFB:
                    return "ALIPAY";
                case ChannelType.CT_YLEWM:
                    return "YLEWM";
                case ChannelType.CT_OTHERS:
                    return "OTHER";
                // Reached by any value outside the five members, for example (ChannelType)0, which
                // is also the default value of the enum because no member is 0.
                default:
                    return "";
            }

        }
    }
}
