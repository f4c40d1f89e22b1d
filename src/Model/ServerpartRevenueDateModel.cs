/*
 * Holds one daily revenue row per service part: statistics date, data type, revenue day count,
 * service-part id and name, trade, shop id, total revenue with its split into ordinary and holiday
 * amounts, and a holiday name. Every property wraps a private nullable field with the same
 * compare-then-assign setter and plain getter, so values pass through unchanged and unset ones
 * read as null. A DataContractSerializer writes only the DataMember properties. The class has no
 * base type and declares no constructor.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 经营项目每日统计报表
    /// </summary>
    [DataContract]
    public class ServerpartRevenueDateModel
    {

      

        #region Model
        private int? _STATISTICS_DATE;
        /// <summary>
        /// An int? code; the class gives no meaning to its values and accepts any.
        /// </summary>
        private int? _DATA_TYPE;
        private int? _REVENUE_DAY;
        private int? _SERVERPART_ID;
        private string _SERVERPART_NAME;
        private string _BUSINESS_TRADE;
        /// <summary>
        /// A string, unlike the int? SERVERPART_ID, so several ids or non-numeric text fit here
        /// unchecked.
        /// </summary>
        private string _SERVERPARTSHOP_ID;
        /// <summary>
        /// Total, ordinary and holiday revenue are stored independently. REVENUE_AMOUNT is not
        /// computed from REVENUE_AMOUNT_A plus REVENUE_AMOUNT_B, so a caller that sets 300 and 200
        /// in the parts must also set 500 in the total itself.
        /// </summary>
        private double? _REVENUE_AMOUNT;
        private double? _REVENUE_AMOUNT_A;
        private double? _REVENUE_AMOUNT_B;
        private string _HOLIDAY_NAME;
        /// <summary>
        /// 统计时间
        /// </summary>		
        [DataMember]
        public int? STATISTICS_DATE
        {
            set
            {
                // Skips the write when both sides are null or hold the same number; since the
                // setter does nothing else, the result equals a direct assignment.
                if (_STATISTICS_DATE != value)
                {
                    _STATISTICS_DATE = value;
                }
            }
            get { return _STATISTICS_DATE; }
        }
        /// <summary>
        /// 数据类别
        /// </summary>		
        [DataMember]
        public int? DATA_TYPE
        {
            set
            {
                if (_DATA_TYPE != value)
                {
                    _DATA_TYPE = value;
                }
            }
            get { return _DATA_TYPE; }
        }
        /// <summary>
        /// 营收天数
        /// </summary>		
        [DataMember]
        public int? REVENUE_DAY
        {
            set
            {
                if (_REVENUE_DAY != value)
                {
                    _REVENUE_DAY = value;
                }
            }
            get { return _REVENUE_DAY; }
        }
        /// <summary>
        /// 所属经营项目ID
        /// </summary>		
        [DataMember]
        public int? SERVERPART_ID
        {
            set
            {
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;
                }
            }
            get { return _SERVERPART_ID; }
        }
        /// <summary>
        /// 经营项目名称
        /// </summary>		
        [DataMember]
        public string SERVERPART_NAME
        {
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;
                }
            }
            get { return _SERVERPART_NAME; }
        }
        /// <summary>
        /// 所属业态
        /// </summary>		
        [DataMember]
        public string BUSINESS_TRADE
        {
            set
            {
                if (_BUSINESS_TRADE != value)
                {
                    _BUSINESS_TRADE = value;
                }
            }
            get { return _BUSINESS_TRADE; }
        }
        /// <summary>
        /// 商户id
        /// </summary>		
        [DataMember]
        public string SERVERPARTSHOP_ID
        {
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
            get { return _SERVERPARTSHOP_ID; }
        }
        /// <summary>
        /// 营收总计
        /// </summary>		
        [DataMember]
        public double? REVENUE_AMOUNT
        {
            set
            {
                // As a double? comparison, NaN always counts as a change and is written.
                if (_REVENUE_AMOUNT != value)
                {
                    _REVENUE_AMOUNT = value;
                }
            }
            get { return _REVENUE_AMOUNT; }
        }
        /// <summary>
        /// 平时营收总额
        /// </summary>		
        [DataMember]
        public double? REVENUE_AMOUNT_A
        {
            set
            {
                if (_REVENUE_AMOUNT_A != value)
                {
                    _REVENUE_AMOUNT_A = value;
                }
            }
            get { return _REVENUE_AMOUNT_A; }
        }
        /// <summary>
        /// 节假日营收总额
        /// </summary>		
        [DataMember]
        public double? REVENUE_AMOUNT_B
        {
            set
            {
                if (_REVENUE_AMOUNT_B != value)
                {
                    _REVENUE_AMOUNT_B = value;
                }
            }
            get { return _REVENUE_AMOUNT_B; }
        }
        /// <summary>
        /// 节假日名称
        /// </summary>		
        [DataMember]
        public string HOLIDAY_NAME
        {
            set
            {
                if (_HOLIDAY_NAME != value)
                {
                    _HOLIDAY_NAME = value;
                }
            }
            // Returns null until a name is assigned.
            get { return _HOLIDAY_NAME; }
        }
        #endregion Model
    }
}
