/*
 * Carries one row of a project revenue-split statistic. The row holds region, service centre,
 * contract, merchant and shop keys, classification codes, and a set of revenue, royalty and ratio
 * figures. Each property wraps a private field whose setter writes only when the new value
 * differs, and nothing is computed, so theoretical royalties, daily differences and counts are
 * whatever the producer assigns. Money and ratio fields use decimal?, where null means not
 * supplied and 0 is a real zero. The class has no [DataContract], so DataContractSerializer treats
 * it as a plain type and serializes all public read/write properties, ProjectCount included,
 * whatever the [DataMember] marks say.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 项目拼接统计模型
    /// </summary>
    public class ProjectSplitSummaryModel
    {
        /// <summary>
        /// 主键
        /// </summary>
        private string _index;
        [DataMember]
        public string index
        {
            get { return _index; }
            // index is a plain string, and nothing here enforces that it is unique across rows or
            // that it is set at all.
            set { if (_index != value) { _index = value; } }
        }

        /// <summary>
        /// 统计日期
        /// </summary>
        private string _STATISTICS_DATE;
        [DataMember]
        public string STATISTICS_DATE
        {
            get { return _STATISTICS_DATE; }
            // The date is free text with no format check, and nothing compares it with Date_Type
            // to confirm whether it names a day or a month.
            set { if (_STATISTICS_DATE != value) { _STATISTICS_DATE = value; } }
        }

        /// <summary>
        /// 区域
        /// </summary>
        private int? _SPREGIONTYPE_ID;
        [DataMember]
        public int? SPREGIONTYPE_ID
        {
            get { return _SPREGIONTYPE_ID; }
            // Lifted != on int? treats a stored null and an assigned null as equal and skips the
            // write, while null against 3 differs and stores 3.
            set { if (_SPREGIONTYPE_ID != value) { _SPREGIONTYPE_ID = value; } }
        }

        /// <summary>
        /// 区域名称
        /// </summary>
        private string _SPREGIONTYPE_NAME;
        [DataMember]
        public string SPREGIONTYPE_NAME
        {
            get { return _SPREGIONTYPE_NAME; }
            set { if (_SPREGIONTYPE_NAME != value) { _SPREGIONTYPE_NAME = value; } }
        }


        /// <summary>
        /// 服务中心
        /// </summary>
        private int? _SERVERPART_ID;
        [DataMember]
        public int? SERVERPART_ID
        {
            get { return _SERVERPART_ID; }
            set { if (_SERVERPART_ID != value) { _SERVERPART_ID = value; } }
        }

        /// <summary>
        /// 服务中心名称
        /// </summary>
        private string _SERVERPART_NAME;
        [DataMember]
        public string SERVERPART_NAME
        {
            get { return _SERVERPART_NAME; }
            set { if (_SERVERPART_NAME != value) { _SERVERPART_NAME = value; } }
        }

        /// <summary>
        /// 定案（合同）
        /// </summary>
        private int? _REGISTERCOMPACT_ID;
        [DataMember]
        public int? REGISTERCOMPACT_ID
        {
            get { return _REGISTERCOMPACT_ID; }
            // The contract key and the business-project key are independent nullable values, and
            // the class does not require either one or check that they agree.
            set { if (_REGISTERCOMPACT_ID != value) { _REGISTERCOMPACT_ID = value; } }
        }

        /// <summary>
        /// 商圈Id
        /// </summary>
        private int? _BUSINESSPROJECT_ID;
        [DataMember]
        public int? BUSINESSPROJECT_ID
        {
            get { return _BUSINESSPROJECT_ID; }
            set { if (_BUSINESSPROJECT_ID != value) { _BUSINESSPROJECT_ID = value; } }
        }

        /// <summary>
        /// 商家
        /// </summary>
        private int? _MERCHANTS_ID;
        [DataMember]
        public int? MERCHANTS_ID
        {
            get { return _MERCHANTS_ID; }
            set { if (_MERCHANTS_ID != value) { _MERCHANTS_ID = value; } }
        }

        /// <summary>
        /// 商家名称｜商圈名称
        /// </summary>
        private string _MERCHANTS_NAME;
        [DataMember]
        public string MERCHANTS_NAME
        {
            get { return _MERCHANTS_NAME; }
            // Only the text is kept, and nothing in the class records which of the two kinds of
            // name it holds.
            set { if (_MERCHANTS_NAME != value) { _MERCHANTS_NAME = value; } }
        }

        /// <summary>
        /// 门点
        /// </summary>
        private string _SERVERPARTSHOP_ID;
        [DataMember]
        public string SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }
            // This key is a string rather than int?, unlike the other identifiers, so no numeric
            // range applies and any text passes through unchanged.
            set { if (_SERVERPARTSHOP_ID != value) { _SERVERPARTSHOP_ID = value; } }
        }

        /// <summary>
        /// 门点名称
        /// </summary>
        private string _SERVERPARTSHOP_NAME;
        [DataMember]
        public string SERVERPARTSHOP_NAME
        {
            get { return _SERVERPARTSHOP_NAME; }
            set { if (_SERVERPARTSHOP_NAME != value) { _SERVERPARTSHOP_NAME = value; } }
        }

        /// <summary>
        /// 合同类型
        /// </summary>
        private int? _COMPACT_TYPE;
        [DataMember]
        public int? COMPACT_TYPE
        {
            get { return _COMPACT_TYPE; }
            // COMPACT_TYPE, BUSINESS_TYPE, BUSINESS_TRADE and SETTLEMENT_MODES are bare int? codes
            // with no range check, so any integer or null is stored.
            set { if (_COMPACT_TYPE != value) { _COMPACT_TYPE = value; } }
        }
        /// <summary>
        /// 商家类型
        /// </summary>
        private int? _BUSINESS_TYPE;
        [DataMember]
        public int? BUSINESS_TYPE
        {
            get { return _BUSINESS_TYPE; }
            set { if (_BUSINESS_TYPE != value) { _BUSINESS_TYPE = value; } }
        }

        /// <summary>
        /// 商家行业
        /// </summary>
        private int? _BUSINESS_TRADE;
        [DataMember]
        public int? BUSINESS_TRADE
        {
            get { return _BUSINESS_TRADE; }
            set { if (_BUSINESS_TRADE != value) { _BUSINESS_TRADE = value; } }
        }

        /// <summary>
        /// 结算方式 
        /// </summary>
        private int? _SETTLEMENT_MODES;
        [DataMember]
        public int? SETTLEMENT_MODES
        {
            get { return _SETTLEMENT_MODES; }
            set { if (_SETTLEMENT_MODES != value) { _SETTLEMENT_MODES = value; } }
        }

        /// <summary>
        /// 月分成金额
        /// </summary>
        private decimal? _MONTHROYALTY_PRICE;
        [DataMember]
        public decimal? MONTHROYALTY_PRICE
        {
            get { return _MONTHROYALTY_PRICE; }
            // decimal != ignores scale. With 100.0m stored, assigning 100.00m is seen as equal and
            // skipped, so the field keeps 100.0m and serializes with one decimal place.
            set { if (_MONTHROYALTY_PRICE != value) { _MONTHROYALTY_PRICE = value; } }
        }

        /// <summary>
        /// 保底费用
        /// </summary>
        private decimal? _ACCOUNT_AMOUNT;
        [DataMember]
        public decimal? ACCOUNT_AMOUNT
        {
            get { return _ACCOUNT_AMOUNT; }
            set { if (_ACCOUNT_AMOUNT != value) { _ACCOUNT_AMOUNT = value; } }
        }

        /// <summary>
        /// 流水分成金额
        /// </summary>
        private decimal? _REVENUE_AMOUNT;
        [DataMember]
        public decimal? REVENUE_AMOUNT
        {
            get { return _REVENUE_AMOUNT; }
            // Nothing here relates this amount to ROYALTY_PRICE or to the payment breakdown, so
            // each figure holds only what was assigned.
            set { if (_REVENUE_AMOUNT != value) { _REVENUE_AMOUNT = value; } }
        }

        /// <summary>
        /// 卷烟流水
        /// </summary>
        private decimal? _CIGARETTE_AMOUNT;
        [DataMember]
        public decimal? CIGARETTE_AMOUNT
        {
            get { return _CIGARETTE_AMOUNT; }
            set { if (_CIGARETTE_AMOUNT != value) { _CIGARETTE_AMOUNT = value; } }
        }

        /// <summary>
        /// 月分成比例
        /// </summary>
        private decimal? _ROYALTY_PRICE;
        [DataMember]
        public decimal? ROYALTY_PRICE
        {
            get { return _ROYALTY_PRICE; }
            // Ratios share the decimal? type with money amounts, and the class does not mark or
            // check whether a value like 0.15 or 15 is meant.
            set { if (_ROYALTY_PRICE != value) { _ROYALTY_PRICE = value; } }
        }

        /// <summary>
        /// 副台分成比例
        /// </summary>
        private decimal? _SUBROYALTY_PRICE;
        [DataMember]
        public decimal? SUBROYALTY_PRICE
        {
            get { return _SUBROYALTY_PRICE; }
            set { if (_SUBROYALTY_PRICE != value) { _SUBROYALTY_PRICE = value; } }
        }

        /// <summary>
        /// 出票费（拼接点位不需传递）
        /// </summary>
        private decimal? _TICKET_FEE;
        [DataMember]
        public decimal? TICKET_FEE
        {
            get { return _TICKET_FEE; }
            // Nullable like the other amounts, so a row that omits it deserializes with null here
            // rather than 0.
            set { if (_TICKET_FEE != value) { _TICKET_FEE = value; } }
        }

        /// <summary>
        /// 支付宝流水
        /// </summary>
        private decimal? _MOBILEPAY_AMOUNT;
        [DataMember]
        public decimal? MOBILEPAY_AMOUNT
        {
            get { return _MOBILEPAY_AMOUNT; }
            set { if (_MOBILEPAY_AMOUNT != value) { _MOBILEPAY_AMOUNT = value; } }
        }

        /// <summary>
        /// 现金支付
        /// </summary>
        private decimal? _CASHPAY_AMOUNT;
        [DataMember]
        public decimal? CASHPAY_AMOUNT
        {
            get { return _CASHPAY_AMOUNT; }
            set { if (_CASHPAY_AMOUNT != value) { _CASHPAY_AMOUNT = value; } }
        }

        /// <summary>
        /// 其他支付
        /// </summary>
        private decimal? _OTHERPAY_AMOUNT;
        [DataMember]
        public decimal? OTHERPAY_AMOUNT
        {
            get { return _OTHERPAY_AMOUNT; }
            // The mobile, cash and other payment figures are stored separately. For example, 30,
            // 50 and 20 set here do not produce 100 in any total field, since no property sums
            // them.
            set { if (_OTHERPAY_AMOUNT != value) { _OTHERPAY_AMOUNT = value; } }
        }

        /// <summary>
        /// 推送流水
        /// </summary>
        private decimal? _PUSHREVENUE_AMOUNT;
        [DataMember]
        public decimal? PUSHREVENUE_AMOUNT
        {
            get { return _PUSHREVENUE_AMOUNT; }
            // Stored independently of the payment breakdown above, so no check confirms that
            // pushed revenue matches their sum.
            set { if (_PUSHREVENUE_AMOUNT != value) { _PUSHREVENUE_AMOUNT = value; } }
        }

        /// <summary>
        /// 统计数据时间类型－0 每天，1 每月
        /// </summary>
        private int? _Date_Type;
        [DataMember]
        public int? Date_Type
        {
            get { return _Date_Type; }
            // Nothing limits Date_Type to 0 or 1, so any other int, or null, is kept as given.
            set { if (_Date_Type != value) { _Date_Type = value; } }
        }

        /// <summary>
        /// 主台理论分成
        /// </summary>
        private decimal? _ROYALTY_THEORY;
        [DataMember]
        public decimal? ROYALTY_THEORY
        {
            get { return _ROYALTY_THEORY; }
            // The theoretical royalty is stored as assigned, and it is not derived here from
            // REVENUE_AMOUNT and ROYALTY_PRICE.
            set { if (_ROYALTY_THEORY != value) { _ROYALTY_THEORY = value; } }
        }

        /// <summary>
        /// 副台理论分成
        /// </summary>
        private decimal? _SUBROYALTY_THEORY;
        [DataMember]
        public decimal? SUBROYALTY_THEORY
        {
            get { return _SUBROYALTY_THEORY; }
            set { if (_SUBROYALTY_THEORY != value) { _SUBROYALTY_THEORY = value; } }
        }

        /// <summary>
        /// 每日主台理论分成
        /// </summary>
        private decimal? _ROYALTYDAILY_THEORY;
        [DataMember]
        public decimal? ROYALTYDAILY_THEORY
        {
            get { return _ROYALTYDAILY_THEORY; }
            // The daily theoretical figures are separate fields. A monthly value of 3000 does not
            // fill a daily value of 100 here; each is set on its own.
            set { if (_ROYALTYDAILY_THEORY != value) { _ROYALTYDAILY_THEORY = value; } }
        }

        /// <summary>
        /// 每日副台理论分成
        /// </summary>
        private decimal? _SUBROYALTYDAILY_THEORY;
        [DataMember]
        public decimal? SUBROYALTYDAILY_THEORY
        {
            get { return _SUBROYALTYDAILY_THEORY; }
            set { if (_SUBROYALTYDAILY_THEORY != value) { _SUBROYALTYDAILY_THEORY = value; } }
        }

        /// <summary>
        /// 每日流水差额（拼接点位不需传递）
        /// </summary>
        private decimal? _DIFDAILY_REVENUE;
        [DataMember]
        public decimal? DIFDAILY_REVENUE
        {
            get { return _DIFDAILY_REVENUE; }
            // decimal? allows negative values, so a difference below zero is stored unchanged.
            set { if (_DIFDAILY_REVENUE != value) { _DIFDAILY_REVENUE = value; } }
        }

        /// <summary>
        /// 统计完成标识
        /// </summary>
        private bool? _COMPLETE_STATE;
        [DataMember]
        public bool? COMPLETE_STATE
        {
            get { return _COMPLETE_STATE; }
            // bool? has three states, true, false and null, so readers must handle null separately
            // from false.
            set { if (_COMPLETE_STATE != value) { _COMPLETE_STATE = value; } }
        }

        /// <summary>
        /// 门点行业 -会计
        /// </summary>
        private int? _SHOPTRADE;
        [DataMember]
        public int? SHOPTRADE
        {
            get { return _SHOPTRADE; }
            set { if (_SHOPTRADE != value) { _SHOPTRADE = value; } }
        }

        /// <summary>
        /// 保底比例
        /// </summary>
        private decimal? _GUARANTEERATIO;
        [DataMember]
        public decimal? GUARANTEERATIO
        {
            get { return _GUARANTEERATIO; }
            // The guarantee ratio and the cigarette ratio are stored as given, with no bounds such
            // as 0 to 1 enforced.
            set { if (_GUARANTEERATIO != value) { _GUARANTEERATIO = value; } }
        }
        /// <summary>
        /// 卷烟比例
        /// </summary>
        private decimal? _SMOKERATIO;
        [DataMember]
        public decimal? SMOKERATIO
        {
            get { return _SMOKERATIO; }
            set { if (_SMOKERATIO != value) { _SMOKERATIO = value; } }
        }

        /// <summary>
        /// 统计次数（拼接点位不需传递）
        /// </summary>
        [DataMember]
        public int ProjectCount { get; set; }
    }
}
