/*
 * Response holder that PosProc.Func_CH returns as resObj. Every member is a plain property with no
 * checks, and Data can hold any object.
 */
namespace LordaRo.InnerData
{
    public class R_Innner_Resp
    {
        private string returnCode;
        private string returnMsg;
        private string status;
        private string outTradeNo;
        private string transactionId;
        private string orderTime;
        private string payTime;
        private string merchantId;
        private string merchantName;
        private string actTotalFee;
        private string couponFee;
        private string couponFee_Shop;
        private string channelTradeNo;
        private string channelType;
        private object data;


        /// <summary>
        /// PosProc.Func_CH sets "00" on success and "01" on failure, and leaves every member other
        /// than ReturnCode and ReturnMsg null.
        /// </summary>
        public string ReturnCode
        {
            get
            {
                return returnCode;
            }
            set
            {
                returnCode = value;
            }
        }
        /// <summary>
        /// Func_CH builds this text around the sheet id, so a null Sheetid gives empty brackets in
        /// the message.
        /// </summary>
        public string ReturnMsg
        {
            get
            {
                return returnMsg;
            }
            set
            {
                returnMsg = value;
            }
        }
        /// <summary>
        /// Status is a string, not a TradeStatus value; this class does no conversion between them.
        /// </summary>
        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }
        public string OutTradeNo
        {
            get
            {
                return outTradeNo;
            }
            set
            {
                outTradeNo = value;
            }
        }

        public string TransactionId
        {
            get
            {
                return transactionId;
            }
            set
            {
                transactionId = value;
            }
        }
        public string OrderTime
        {
            get
            {
                return orderTime;
            }
            set
            {
                orderTime = value;
            }
        }
        public string PayTime
        {
            get
            {
                return payTime;
            }
            set
            {
                payTime = value;
            }
        }
        public string MerchantId
        {
            get
            {
                return merchantId;
            }
            set
            {
                merchantId = value;
            }
        }
        public string MerchantName
        {
            get
            {
                return merchantName;
            }
            set
            {
                merchantName = value;
            }
        }
        public string ActTotalFee
        {
            get
            {
                return actTotalFee;
            }
            set
            {
                actTotalFee = value;
            }
        }
        public string CouponFee
        {
            get
            {
                return couponFee;
            }
            set
            {
                couponFee = value;
            }
        }
        public string CouponFee_Shop
        {
            get
            {
                return couponFee_Shop;
            }
            set
            {
                couponFee_Shop = value;
            }
        }
        public string ChannelTradeNo
        {
            get
            {
                return channelTradeNo;
            }
            set
            {
                channelTradeNo = value;
            }
        }
        /// <summary>
        /// A string, not a ChannelType value; this class does no conversion between them.
        /// </summary>
        public string ChannelType
        {
            get
            {
                return channelType;
            }
            set
            {
                channelType = value;
            }
        }
        public object Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }

    }
}
