/*
 * Carries one ENDACCOUNT record and its search bounds as a plain data object for WCF-style
 * serialization with DataContractSerializer. Each value sits in a private nullable or string
 * field, exposed through a [DataMember] property whose setter writes the field only when the new
 * value differs from the stored one. The class has no constructor, methods, validation or derived
 * values, so totals, corrections, check counts and state codes stay exactly as callers set them.
 * Groups such as sale, cigarette, promotion, online and correction figures are independent fields
 * that nothing here keeps consistent with one another.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Because the class is a [DataContract], only members marked [DataMember] are serialized. The
    /// backing fields carry no attribute, so the wire names are the property names exactly, and
    /// renaming a property changes the contract for every peer. With no Order given,
    /// DataContractSerializer writes these members in alphabetical order.
    /// </summary>
    [DataContract]
    public class ENDACCOUNTModel
    {
        #region Model
        /// <summary>
        /// No field has an initializer, so a new instance starts with every member null. A
        /// deserialized instance also leaves null any member that is absent from the payload;
        /// nothing here fills defaults.
        /// </summary>
        private int? _ENDACCOUNT_ID;
        private int? _SERVERPART_ID;
        /// <summary>
        /// The plural forms are plain strings. This class never splits them or checks them against
        /// SERVERPART_ID or SERVERPARTCODE, so the single and plural values can both be set and
        /// disagree.
        /// </summary>
        private string _SERVERPART_IDS;
        private string _SERVERPART_NAME;
        private string _SERVERPARTCODE;
        private string _SERVERPARTCODES;
        private string _SHOPCODE;
        private string _SHOPNAME;
        private string _MACHINECODE;
        /// <summary>
        /// ENDACCOUNT_DATE and STATISTICS_DATE are strings, while ENDACCOUNT_STARTDATE is a
        /// DateTime?. Nothing here parses or checks them, so their format is whatever the code that
        /// fills them uses, and an unparsable text is stored as given.
        /// </summary>
        private string _ENDACCOUNT_DATE;
        /// <summary>
        /// The search bounds are independent fields. Nothing checks that a start comes before its
        /// end or relates them to ENDACCOUNT_DATE, and an empty string and null count as different
        /// values in the setters.
        /// </summary>
        private string _SearchStartDate;
        private string _SearchEndDate;
        private DateTime? _ENDACCOUNT_STARTDATE;
        private string _STATISTICS_DATE;
        private string _SearchStatisticsStartDate;
        private string _SearchStatisticsEndDate;
        private int? _PROVINCE_CODE;
        private string _ENDPERSONCODE;
        private string _WORKER_NAME;
        private string _CASHIER_NAME;
        /// <summary>
        /// Counts and money amounts are double?, so they hold binary floating-point values. For
        /// example, a total computed as 0.1 + 0.2 is stored as 0.30000000000000004, and the
        /// setters' exact comparison treats that as different from 0.3.
        /// </summary>
        private double? _TICKETCOUNT;
        private double? _TOTALCOUNT;
        private double? _TOTALSELLAMOUNT;
        private double? _TOTALOFFAMOUNT;
        private double? _CASH;
        private double? _CREDITCARD;
        private double? _TICKETBILL;
        private double? _VIPPERSON;
        private double? _COSTBILL;
        private double? _OTHERPAY;
        private double? _CASHPAY;
        private double? _CASHPAY_DOWNLORD;
        private double? _DIFFERENT_PRICE;
        private string _DIFFERENCE_REASON;
        private string _DESCRIPTION_STAFF;
        private DateTime? _DESCRIPTION_DATE;
        private string _APPROVE_STAFF;
        private DateTime? _APPROVE_DATE;
        private string _APPROVED_INFO;
        /// <summary>
        /// TREATMENT_MARK, VALID and OPERATE_TYPE are raw short? values with no enum behind them.
        /// Any short or null is accepted, including codes outside those a summary lists.
        /// </summary>
        private short? _TREATMENT_MARK;
        private DateTime? _DOWNLOAD_DATE;
        private short? _VALID;
        private string _ENDACCOUNT_DESC;
        private short? _OPERATE_TYPE;
        // 香烟和促销
        // 单号
        private int? _TICKETCODE;
        private double? _SELLCOUNT;
        private double? _FACTAMOUNT;
        // 金额和数量
        private double? _TICKET_COUNT;
        private double? _FACT_AMOUNT;
        // 销售部分
        // 单号
        private int? _TICKETCODE_SALE;
        private double? _SELLCOUNT_SALE;
        private double? _FACTAMOUNT_SALE;
        // 香烟部分
        // 单号
        private int? _TICKETCODE_CIGARETTE;
        private double? _SELLCOUNT_CIGARETTE;
        private double? _FACTAMOUNT_CIGARETTE;

        // 促销部分
        // 促销部分无单号
        private double? _SELLCOUNT_PROMOTION;
        private double? _FACTAMOUNT_PROMOTION;

        // 检查
        private int? _XCCHECK;
        private int? _QYCHECK;
        private int? _GSCHECK;
        private int? _CHECK_COUNT;
        private string _CHECK_INFO;
        // 解决过账后上传的价格可能会变，为了将过账金额和调整金额区分开，新增一列
        private double? _CASH_CORRECT;
        private double? _MOBILE_CORRECT;
        private double? _SALE_CORRECT;
        private double? _CORRECT_AMOUNT;
        // 线上
        private double? _ONLINETICKET;
        private double? _ONLINEAMOUNT;
        // 复核状态
        private short? _REVIEW_STATE;
        private int? _AUDIT_STATE;
        private int? _CIGARETTE_STATE;
        private int? _PROMOTION_STATE;
        private int? _ONLINEBILL_STATE;
        /// <summary>
        /// Every property in this class follows this same pattern: a [DataMember] property with a
        /// guarded setter and a getter that returns the backing field unchanged. A value read back
        /// always equals the last value whose assignment passed the guard.
        /// </summary>
        [DataMember]
        public int? ENDACCOUNT_ID
        {
            set
            {
                // Nullable comparison is lifted. With 5 stored, setting 5 gives 5 != 5, which is
                // false, so nothing is written. Setting 0 over null, or null over 0, gives true
                // and stores the new value. Setting null over null is skipped.
                if (_ENDACCOUNT_ID != value)
                {
                    _ENDACCOUNT_ID = value;
                }
            }
            get { return _ENDACCOUNT_ID; }
        }
        /// <summary>
        /// 服务器部件ID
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
        /// 服务器部件ID集合
        /// </summary>
        [DataMember]
        public string SERVERPART_IDS
        {
            set
            {
                // String != compares by ordinal value and is case sensitive. Storing "A,B" and
                // then setting "a,b" replaces the value, while setting an equal string instance
                // skips the write and keeps the original reference.
                if (_SERVERPART_IDS != value)
                {
                    _SERVERPART_IDS = value;
                }
            }
            get { return _SERVERPART_IDS; }
        }
        /// <summary>
        /// 组合名称（服务器名称_实例名）
        /// </summary>
        [DataMember]
        public string SERVERPART_NAME
        {
            // SERVERPART_NAME is stored as given. Its summary describes a combined name, but
            // nothing here builds it from other fields or splits it.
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
        /// 服务器部件代码
        /// </summary>
        [DataMember]
        public string SERVERPARTCODE
        {
            set
            {
                if (_SERVERPARTCODE != value)
                {
                    _SERVERPARTCODE = value;
                }
            }
            get { return _SERVERPARTCODE; }
        }

        /// <summary>
        /// 服务器部件代码集合
        /// </summary>
        [DataMember]
        public string SERVERPARTCODES
        {
            set
            {
                if (_SERVERPARTCODES != value)
                {
                    _SERVERPARTCODES = value;
                }
            }
            get { return _SERVERPARTCODES; }
        }
        /// <summary>
        /// 门店代号（机构代号）
        /// </summary>
        [DataMember]
        public string SHOPCODE
        {
            set
            {
                if (_SHOPCODE != value)
                {
                    _SHOPCODE = value;
                }
            }
            get { return _SHOPCODE; }
        }
        /// <summary>
        /// 门店名称（机构名称）
        /// </summary>
        [DataMember]
        public string SHOPNAME
        {
            set
            {
                if (_SHOPNAME != value)
                {
                    _SHOPNAME = value;
                }
            }
            get { return _SHOPNAME; }
        }
        /// <summary>
        /// 机器代码
        /// </summary>
        [DataMember]
        public string MACHINECODE
        {
            set
            {
                if (_MACHINECODE != value)
                {
                    _MACHINECODE = value;
                }
            }
            get { return _MACHINECODE; }
        }
        /// <summary>
        /// 日结日期
        /// </summary>
        [DataMember]
        public string ENDACCOUNT_DATE
        {
            set
            {
                if (_ENDACCOUNT_DATE != value)
                {
                    _ENDACCOUNT_DATE = value;
                }
            }
            get { return _ENDACCOUNT_DATE; }
        }
        /// <summary>
        /// The search bounds have no summary, yet they are [DataMember] like the stored columns.
        /// They are written into every serialized record, and into each record of a result list,
        /// even when they only matter for a query.
        /// </summary>
        [DataMember]
        public string SearchStartDate
        {
            set
            {
                if (_SearchStartDate != value)
                {
                    _SearchStartDate = value;
                }
            }
            get { return _SearchStartDate; }
        }
        [DataMember]
        public string SearchEndDate
        {
            set
            {
                if (_SearchEndDate != value)
                {
                    _SearchEndDate = value;
                }
            }
            get { return _SearchEndDate; }
        }
        /// 日结起始时间，班次用到
        [DataMember]
        public DateTime? ENDACCOUNT_STARTDATE
        {
            set
            {
                // DateTime equality compares ticks and ignores Kind. If a Local value is stored
                // and a Utc value with the same ticks is set, the guard sees no change and the
                // stored Kind stays Local.
                if (_ENDACCOUNT_STARTDATE != value)
                {
                    _ENDACCOUNT_STARTDATE = value;
                }
            }
            get { return _ENDACCOUNT_STARTDATE; }
        }
        /// <summary>
        /// 统计日期
        /// </summary>
        [DataMember]
        public string STATISTICS_DATE
        {
            set
            {
                if (_STATISTICS_DATE != value)
                {
                    _STATISTICS_DATE = value;
                }
            }
            get { return _STATISTICS_DATE; }
        }
        /// <summary>
        /// These statistics search bounds are independent of SearchStartDate and SearchEndDate. A
        /// caller can set both pairs, and nothing here decides which one applies.
        /// </summary>
        [DataMember]
        public string SearchStatisticsStartDate
        {
            set
            {
                if (_SearchStatisticsStartDate != value)
                {
                    _SearchStatisticsStartDate = value;
                }
            }
            get { return _SearchStatisticsStartDate; }
        }
        [DataMember]
        public string SearchStatisticsEndDate
        {
            set
            {
                if (_SearchStatisticsEndDate != value)
                {
                    _SearchStatisticsEndDate = value;
                }
            }
            get { return _SearchStatisticsEndDate; }
        }
        /// <summary>
        /// 省代号
        /// </summary>
        [DataMember]
        public int? PROVINCE_CODE
        {
            set
            {
                if (_PROVINCE_CODE != value)
                {
                    _PROVINCE_CODE = value;
                }
            }
            get { return _PROVINCE_CODE; }
        }
        /// <summary>
        /// 日结人员代号
        /// </summary>
        [DataMember]
        public string ENDPERSONCODE
        {
            set
            {
                if (_ENDPERSONCODE != value)
                {
                    _ENDPERSONCODE = value;
                }
            }
            get { return _ENDPERSONCODE; }
        }
        /// <summary>
        /// 营货员姓名
        /// </summary>
        [DataMember]
        public string WORKER_NAME
        {
            set
            {
                if (_WORKER_NAME != value)
                {
                    _WORKER_NAME = value;
                }
            }
            get { return _WORKER_NAME; }
        }
        /// <summary>
        /// 收订员姓名
        /// </summary>
        [DataMember]
        public string CASHIER_NAME
        {
            set
            {
                if (_CASHIER_NAME != value)
                {
                    _CASHIER_NAME = value;
                }
            }
            get { return _CASHIER_NAME; }
        }
        /// <summary>
        /// 小票订数
        /// </summary>
        [DataMember]
        public double? TICKETCOUNT
        {
            set
            {
                // Double comparison has two edge cases. NaN != NaN is true, so setting NaN always
                // writes. Meanwhile 0.0 and -0.0 compare equal, so setting -0.0 over a stored 0.0
                // keeps the positive zero.
                if (_TICKETCOUNT != value)
                {
                    _TICKETCOUNT = value;
                }
            }
            get { return _TICKETCOUNT; }
        }
        /// <summary>
        /// 总计数量
        /// </summary>
        [DataMember]
        public double? TOTALCOUNT
        {
            // TOTALCOUNT, TOTALSELLAMOUNT and TOTALOFFAMOUNT are not derived from the group counts
            // or amounts further down. A record can carry totals that differ from the sum of its
            // parts.
            set
            {
                if (_TOTALCOUNT != value)
                {
                    _TOTALCOUNT = value;
                }
            }
            get { return _TOTALCOUNT; }
        }
        /// <summary>
        /// 总计销售额
        /// </summary>
        [DataMember]
        public double? TOTALSELLAMOUNT
        {
            set
            {
                if (_TOTALSELLAMOUNT != value)
                {
                    _TOTALSELLAMOUNT = value;
                }
            }
            get { return _TOTALSELLAMOUNT; }
        }
        /// <summary>
        /// 总计优惠额
        /// </summary>
        [DataMember]
        public double? TOTALOFFAMOUNT
        {
            set
            {
                if (_TOTALOFFAMOUNT != value)
                {
                    _TOTALOFFAMOUNT = value;
                }
            }
            get { return _TOTALOFFAMOUNT; }
        }
        /// <summary>
        /// 现金
        /// </summary>
        [DataMember]
        public double? CASH
        {
            // The payment breakdown fields are stored separately. No field here is computed as
            // their sum, and none is checked against TOTALSELLAMOUNT.
            set
            {
                if (_CASH != value)
                {
                    _CASH = value;
                }
            }
            get { return _CASH; }
        }
        /// <summary>
        /// 刷卡
        /// </summary>
        [DataMember]
        public double? CREDITCARD
        {
            set
            {
                if (_CREDITCARD != value)
                {
                    _CREDITCARD = value;
                }
            }
            get { return _CREDITCARD; }
        }
        /// <summary>
        /// 代客现金
        /// </summary>
        [DataMember]
        public double? TICKETBILL
        {
            set
            {
                if (_TICKETBILL != value)
                {
                    _TICKETBILL = value;
                }
            }
            get { return _TICKETBILL; }
        }
        /// <summary>
        /// 会员卡
        /// </summary>
        [DataMember]
        public double? VIPPERSON
        {
            set
            {
                if (_VIPPERSON != value)
                {
                    _VIPPERSON = value;
                }
            }
            get { return _VIPPERSON; }
        }
        /// <summary>
        /// 物料流水账
        /// </summary>
        [DataMember]
        public double? COSTBILL
        {
            set
            {
                if (_COSTBILL != value)
                {
                    _COSTBILL = value;
                }
            }
            get { return _COSTBILL; }
        }
        /// <summary>
        /// 其他支付
        /// </summary>
        [DataMember]
        public double? OTHERPAY
        {
            set
            {
                if (_OTHERPAY != value)
                {
                    _OTHERPAY = value;
                }
            }
            get { return _OTHERPAY; }
        }
        /// <summary>
        /// 应交现金
        /// </summary>
        [DataMember]
        public double? CASHPAY
        {
            // CASHPAY is not computed from CASH or any other payment field. It holds only what was
            // assigned, or null.
            set
            {
                if (_CASHPAY != value)
                {
                    _CASHPAY = value;
                }
            }
            get { return _CASHPAY; }
        }
        /// <summary>
        /// 下缴现金
        /// </summary>
        [DataMember]
        public double? CASHPAY_DOWNLORD
        {
            set
            {
                if (_CASHPAY_DOWNLORD != value)
                {
                    _CASHPAY_DOWNLORD = value;
                }
            }
            get { return _CASHPAY_DOWNLORD; }
        }
        /// <summary>
        /// 实盘价格与系统价格差异金额
        /// </summary>
        [DataMember]
        public double? DIFFERENT_PRICE
        {
            // No sign rule is applied, so DIFFERENT_PRICE may be negative, zero or null. A reason
            // text in DIFFERENCE_REASON is not required when a difference is set.
            set
            {
                if (_DIFFERENT_PRICE != value)
                {
                    _DIFFERENT_PRICE = value;
                }
            }
            get { return _DIFFERENT_PRICE; }
        }
        /// <summary>
        /// 盘点调整原因
        /// </summary>
        [DataMember]
        public string DIFFERENCE_REASON
        {
            set
            {
                if (_DIFFERENCE_REASON != value)
                {
                    _DIFFERENCE_REASON = value;
                }
            }
            get { return _DIFFERENCE_REASON; }
        }
        /// <summary>
        /// 确认人
        /// </summary>
        [DataMember]
        public string DESCRIPTION_STAFF
        {
            set
            {
                if (_DESCRIPTION_STAFF != value)
                {
                    _DESCRIPTION_STAFF = value;
                }
            }
            get { return _DESCRIPTION_STAFF; }
        }
        /// <summary>
        /// 确认时间
        /// </summary>
        [DataMember]
        public DateTime? DESCRIPTION_DATE
        {
            // DESCRIPTION_DATE and APPROVE_DATE are independent of their staff fields. A date can
            // be set with no staff name, or the reverse.
            set
            {
                if (_DESCRIPTION_DATE != value)
                {
                    _DESCRIPTION_DATE = value;
                }
            }
            get { return _DESCRIPTION_DATE; }
        }
        /// <summary>
        /// 后台核账人
        /// </summary>
        [DataMember]
        public string APPROVE_STAFF
        {
            set
            {
                if (_APPROVE_STAFF != value)
                {
                    _APPROVE_STAFF = value;
                }
            }
            get { return _APPROVE_STAFF; }
        }
        /// <summary>
        /// 后台核账日期
        /// </summary>
        [DataMember]
        public DateTime? APPROVE_DATE
        {
            set
            {
                if (_APPROVE_DATE != value)
                {
                    _APPROVE_DATE = value;
                }
            }
            get { return _APPROVE_DATE; }
        }
        /// <summary>
        /// 对长款，短款的批示明细
        /// </summary>
        [DataMember]
        public string APPROVED_INFO
        {
            set
            {
                if (_APPROVED_INFO != value)
                {
                    _APPROVED_INFO = value;
                }
            }
            get { return _APPROVED_INFO; }
        }
        /// <summary>
        /// 处理（0：未处理，1：已处理）
        /// </summary>
        [DataMember]
        public short? TREATMENT_MARK
        {
            // Although its summary lists 0 and 1, the setter accepts any short. For example,
            // setting 2 is stored and returned unchanged.
            set
            {
                if (_TREATMENT_MARK != value)
                {
                    _TREATMENT_MARK = value;
                }
            }
            get { return _TREATMENT_MARK; }
        }
        /// <summary>
        /// 服务器数据下载日期
        /// </summary>
        [DataMember]
        public DateTime? DOWNLOAD_DATE
        {
            set
            {
                if (_DOWNLOAD_DATE != value)
                {
                    _DOWNLOAD_DATE = value;
                }
            }
            get { return _DOWNLOAD_DATE; }
        }
        /// <summary>
        /// 数据是否有效
        /// </summary>
        [DataMember]
        public short? VALID
        {
            // VALID is a short? rather than a bool?, so readers must decide how to treat values
            // other than the ones they expect, including null.
            set
            {
                if (_VALID != value)
                {
                    _VALID = value;
                }
            }
            get { return _VALID; }
        }
        [DataMember]
        public string ENDACCOUNT_DESC
        {
            set
            {
                if (_ENDACCOUNT_DESC != value)
                {
                    _ENDACCOUNT_DESC = value;
                }
            }
            get { return _ENDACCOUNT_DESC; }
        }
        [DataMember]
        public short? OPERATE_TYPE
        {
            // OPERATE_TYPE is stored without any mapping. The setter only compares the new short
            // with the stored one before writing.
            set
            {
                if (_OPERATE_TYPE != value)
                {
                    _OPERATE_TYPE = value;
                }
            }
            get { return _OPERATE_TYPE; }
        }

        // 以下是香烟和促销，香烟和促销可能是一个人单独卖出的
        // 单号/明细表中计数小票的最小单号
        [DataMember]
        public int? TICKETCODE
        {
            // For example, setting TICKETCODE to 1001 while 1001 is stored skips the write, and
            // setting 1002 replaces it. No ordering against TICKETCODE_SALE or
            // TICKETCODE_CIGARETTE is enforced.
            set
            {
                if (_TICKETCODE != value)
                {
                    _TICKETCODE = value;
                }
            }
            get { return _TICKETCODE; }
        }
        // 销售数量
        [DataMember]
        public double? SELLCOUNT
        {
            set
            {
                if (_SELLCOUNT != value)
                {
                    _SELLCOUNT = value;
                }
            }
            get { return _SELLCOUNT; }
        }
        // 销售金额
        [DataMember]
        public double? FACTAMOUNT
        {
            set
            {
                if (_FACTAMOUNT != value)
                {
                    _FACTAMOUNT = value;
                }
            }
            get { return _FACTAMOUNT; }
        }
        // 营业金额，数量
        [DataMember]
        public double? TICKET_COUNT
        {
            set
            {
                if (_TICKET_COUNT != value)
                {
                    _TICKET_COUNT = value;
                }
            }
            get { return _TICKET_COUNT; }
        }

        /// <summary>
        /// FACT_AMOUNT has no link to FACTAMOUNT or FACTAMOUNT_SALE. The near-identical names are
        /// separate wire members, so each must be set explicitly.
        /// </summary>
        [DataMember]
        public double? FACT_AMOUNT
        {
            set
            {
                if (_FACT_AMOUNT != value)
                {
                    _FACT_AMOUNT = value;
                }
            }
            get { return _FACT_AMOUNT; }
        }

        // 销售部分
        // 单号/明细表中计数小票的最小单号
        [DataMember]
        public int? TICKETCODE_SALE
        {
            // The sale-group ticket code is independent of TICKETCODE. Setting one never changes
            // the other.
            set
            {
                if (_TICKETCODE_SALE != value)
                {
                    _TICKETCODE_SALE = value;
                }
            }
            get { return _TICKETCODE_SALE; }
        }
        // 销售数量
        [DataMember]
        public double? SELLCOUNT_SALE
        {
            set
            {
                if (_SELLCOUNT_SALE != value)
                {
                    _SELLCOUNT_SALE = value;
                }
            }
            get { return _SELLCOUNT_SALE; }
        }
        // 销售金额
        [DataMember]
        public double? FACTAMOUNT_SALE
        {
            set
            {
                if (_FACTAMOUNT_SALE != value)
                {
                    _FACTAMOUNT_SALE = value;
                }
            }
            get { return _FACTAMOUNT_SALE; }
        }

        // 香烟部分
        // 单号/明细表中计数小票的最小单号
        [DataMember]
        public int? TICKETCODE_CIGARETTE
        {
            // The cigarette group has the same three-part shape as the sale group: a code, a count
            // and an amount, all nullable and set separately.
            set
            {
                if (_TICKETCODE_CIGARETTE != value)
                {
                    _TICKETCODE_CIGARETTE = value;
                }
            }
            get { return _TICKETCODE_CIGARETTE; }
        }
        // 销售数量
        [DataMember]
        public double? SELLCOUNT_CIGARETTE
        {
            set
            {
                if (_SELLCOUNT_CIGARETTE != value)
                {
                    _SELLCOUNT_CIGARETTE = value;
                }
            }
            get { return _SELLCOUNT_CIGARETTE; }
        }
        // 销售金额
        [DataMember]
        public double? FACTAMOUNT_CIGARETTE
        {
            set
            {
                if (_FACTAMOUNT_CIGARETTE != value)
                {
                    _FACTAMOUNT_CIGARETTE = value;
                }
            }
            get { return _FACTAMOUNT_CIGARETTE; }
        }

        // 促销部分
        // 促销部分无单号
        // 促销部分销售数量
        [DataMember]
        public double? SELLCOUNT_PROMOTION
        {
            // A promotion count can be set without an amount and the reverse. Either may be null
            // while the other holds a value.
            set
            {
                if (_SELLCOUNT_PROMOTION != value)
                {
                    _SELLCOUNT_PROMOTION = value;
                }
            }
            get { return _SELLCOUNT_PROMOTION; }
        }
        // 销售金额
        [DataMember]
        public double? FACTAMOUNT_PROMOTION
        {
            set
            {
                if (_FACTAMOUNT_PROMOTION != value)
                {
                    _FACTAMOUNT_PROMOTION = value;
                }
            }
            get { return _FACTAMOUNT_PROMOTION; }
        }

        // 检查
        [DataMember]
        public int? XCCHECK
        {
            // The check values are plain int? with no range. Nothing here maps them to CHECK_INFO
            // text or updates CHECK_COUNT when one changes.
            set
            {
                if (_XCCHECK != value)
                {
                    _XCCHECK = value;
                }
            }
            get { return _XCCHECK; }
        }
        [DataMember]
        public int? QYCHECK
        {
            set
            {
                if (_QYCHECK != value)
                {
                    _QYCHECK = value;
                }
            }
            get { return _QYCHECK; }
        }
        [DataMember]
        public int? GSCHECK
        {
            set
            {
                if (_GSCHECK != value)
                {
                    _GSCHECK = value;
                }
            }
            get { return _GSCHECK; }
        }
        [DataMember]
        public int? CHECK_COUNT
        {
            set
            {
                if (_CHECK_COUNT != value)
                {
                    _CHECK_COUNT = value;
                }
            }
            get { return _CHECK_COUNT; }
        }
        [DataMember]
        public string CHECK_INFO
        {
            // CHECK_INFO is free text stored as given, and a long text is not truncated here.
            set
            {
                if (_CHECK_INFO != value)
                {
                    _CHECK_INFO = value;
                }
            }
            get { return _CHECK_INFO; }
        }

        [DataMember]
        public double? CASH_CORRECT
        {
            // CASH_CORRECT has no comment in the file. It is another double? kept apart from CASH
            // and compared exactly in its setter.
            set
            {
                if (_CASH_CORRECT != value)
                {
                    _CASH_CORRECT = value;
                }
            }
            get { return _CASH_CORRECT; }
        }
        // 手机端金额矫正
        [DataMember]
        public double? MOBILE_CORRECT
        {
            set
            {
                if (_MOBILE_CORRECT != value)
                {
                    _MOBILE_CORRECT = value;
                }
            }
            get { return _MOBILE_CORRECT; }
        }

        // 销售确认金额矫正
        [DataMember]
        public double? SALE_CORRECT
        {
            set
            {
                if (_SALE_CORRECT != value)
                {
                    _SALE_CORRECT = value;
                }
            }
            get { return _SALE_CORRECT; }
        }
        [DataMember]
        public double? CORRECT_AMOUNT
        {
            // CORRECT_AMOUNT is not updated when CASH_CORRECT, MOBILE_CORRECT or SALE_CORRECT
            // changes. It only holds what was last assigned to it.
            set
            {
                if (_CORRECT_AMOUNT != value)
                {
                    _CORRECT_AMOUNT = value;
                }
            }
            get { return _CORRECT_AMOUNT; }
        }
        // 线上
        [DataMember]
        public double? ONLINETICKET
        {
            // ONLINETICKET is a double? while the other ticket codes are int?, so it can hold
            // fractional values and values beyond the int range.
            set
            {
                if (_ONLINETICKET != value)
                {
                    _ONLINETICKET = value;
                }
            }
            get { return _ONLINETICKET; }
        }
        [DataMember]
        public double? ONLINEAMOUNT
        {
            set
            {
                if (_ONLINEAMOUNT != value)
                {
                    _ONLINEAMOUNT = value;
                }
            }
            get { return _ONLINEAMOUNT; }
        }
        // 复核状态
        [DataMember]
        public short? REVIEW_STATE
        {
            // The REVIEW_STATE guard compares short? values, so setting the same short twice
            // performs one write.
            set
            {
                if (_REVIEW_STATE != value)
                {
                    _REVIEW_STATE = value;
                }
            }
            get { return _REVIEW_STATE; }
        }
        [DataMember]
        public int? AUDIT_STATE
        {
            // AUDIT_STATE, CIGARETTE_STATE, PROMOTION_STATE and ONLINEBILL_STATE accept any int or
            // null. No allowed transitions between states are enforced here.
            set
            {
                if (_AUDIT_STATE != value)
                {
                    _AUDIT_STATE = value;
                }
            }
            get { return _AUDIT_STATE; }
        }
        [DataMember]
        public int? CIGARETTE_STATE
        {
            set
            {
                if (_CIGARETTE_STATE != value)
                {
                    _CIGARETTE_STATE = value;
                }
            }
            get { return _CIGARETTE_STATE; }
        }
        [DataMember]
        public int? PROMOTION_STATE
        {
            set
            {
                if (_PROMOTION_STATE != value)
                {
                    _PROMOTION_STATE = value;
                }
            }
            get { return _PROMOTION_STATE; }
        }
        [DataMember]
        public int? ONLINEBILL_STATE
        {
            set
            {
                if (_ONLINEBILL_STATE != value)
                {
                    _ONLINEBILL_STATE = value;
                }
            }
            // As with every getter here, the value is returned directly with no default. A state
            // that was never set reads as null, not 0.
            get { return _ONLINEBILL_STATE; }
        }
        #endregion Model

    }
}
