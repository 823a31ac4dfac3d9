/*
 * Plain request holder in which every field is a string reached through a property with no checks,
 * so any value, including null, is stored as given and read back unchanged.
 */
namespace LordaRo.InnerData
{
    public class P_Innner_Request
    {
        private string tradeType;
        private string sktno;
        private string jlbh;
        private string operator1;
        private string outTradeNo;
        /// <summary>
        /// Amounts and counts such as totalFee, num and orderMoney are kept as text; this class
        /// does no parsing or range check on them.
        /// </summary>
        private string totalFee;
        private string buyerCode;
        private string attach;
        private string storeId;
        private string refundNo;
        private string skfs;
        private string telephone;
        private string token;
        private string organId;
        private string projectId;
        private string orderStatus;
        private string shopId;
        private string shopName;
        private string num;
        private string couponCode;
        private string orderMoney;
        private string orderNo;




        /// <summary>
        /// Takes any string; the TRADETYPE_ constants in CommonData are not enforced here.
        /// </summary>
        public string TradeType
        {
            get
            {
                return tradeType;
            }
            set
            {
                tradeType = value;
            }
        }
        public string Sktno
        {
            get
            {
                return sktno;
            }
            set
            {
                sktno = value;
            }
        }
        public string Jlbh
        {
            get
            {
                return jlbh;
            }
            set
            {
                jlbh = value;
            }
        }
        public string Operator1
        {
            get
            {
                return operator1;
            }
            set
            {
                operator1 = value;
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
        public string TotalFee
        {
            get
            {
                return totalFee;
            }
            set
            {
                totalFee = value;
            }
        }
        public string BuyerCode
        {
            get
            {
                return buyerCode;
            }
            set
            {
                buyerCode = value;
            }
        }
        public string Attach
        {
            get
            {
                return attach;
            }
            set
            {
                attach = value;
            }
        }
        public string StoreId
        {
            get
            {
                return storeId;
            }
            set
            {
                storeId = value;
            }
        }
        public string RefundNo
        {
            get
            {
                return refundNo;
            }
            set
            {
                refundNo = value;
            }
        }
        public string Skfs
        {
            get
            {
                return skfs;
            }
            set
            {
                skfs = value;
            }
        }
        public string Telephone
        {
            get
            {
                return telephone;
            }
            set
            {
                telephone = value;
            }
        }
        public string Token
        {
            get
            {
                return token;
            }
            set
            {
                token = value;
            }
        }
        public string OrganId
        {
            get
            {
                return organId;
            }
            set
            {
                organId = value;
            }
        }
        public string ProjectId
        {
            get
            {
                return projectId;
            }
            set
            {
                projectId = value;
            }
        }
        public string OrderStatus
        {
            get
            {
                return orderStatus;
            }
            set
            {
                orderStatus = value;
            }
        }
        public string Num
        {
            get
            {
                return num;
            }
            set
            {
                num = value;
            }
        }
        public string CouponCode
        {
            get
            {
                return couponCode;
            }
            set
            {
                couponCode = value;
            }
        }
        /// <summary>
        /// ShopName and ShopId are set independently; nothing in this class keeps them consistent
        /// with each other.
        /// </summary>
        public string ShopName
        {
            get
            {
                return shopName;
            }
            set
            {
                shopName = value;
            }
        }
        public string ShopId
        {
            get
            {
                return shopId;
            }
            set
            {
                shopId = value;
            }
        }
        public string OrderMoney
        {
            get
            {
                return orderMoney;
            }
            set
            {
                orderMoney = value;
            }
        }

        public string OrderNo
        {
            get
            {
                return orderNo;
            }
            set
            {
                orderNo = value;
            }
        }
    }
}
