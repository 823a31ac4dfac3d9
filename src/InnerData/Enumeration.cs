/*
 * Defines the payment channels, numbered 1 to 5 with Description texts, and four trade outcome
 * states numbered 0 to 3.
 */
namespace LordaRo.InnerData
{
    /// <summary>
    /// 渠道类型
    /// </summary>
    public enum ChannelType
    {
        /// <summary>
        /// These Description strings match GetChannelType.
        /// </summary>
        [System.ComponentModel.Description("WECHAT")]
        CT_WX = 1,
        [System.ComponentModel.Description("ALIPAY")]
        CT_ZFB = 2,
        [System.ComponentModel.Description("YLEWM")]
        CT_YLEWM = 3,
        [System.ComponentModel.Description("BANK")]
        CT_BANK = 4,
        [System.ComponentModel.Description("OTHER")]
        CT_OTHERS = 5,

    }
    /// <summary>
    /// 交易状态
    /// </summary>
    public enum TradeStatus
    {
        /// <summary>
        /// TS_FAILED is 0, so a default TradeStatus reads as failed.
        /// </summary>
        TS_FAILED = 0,
        TS_SUCCESS = 1,
        TS_NEEDQUERY = 2,
        TS_UNKNOWN = 3
    }
}
