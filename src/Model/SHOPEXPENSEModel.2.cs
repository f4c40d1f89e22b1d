/*
 * Carries per-shop expense figures for one statistics month as a flat row of nullable fields,
 * together with two small types: a label/count pair and an approval request. SHOPEXPENSEListModel
 * holds province, region type, server part and shop identifiers. It also holds expense amounts
 * split into numbered buckets, paid amounts split the same way, a settlement state, two flags and
 * a list of change entries. Every property is a backing field with a guarded setter. No member
 * reads one field to compute another, so whoever builds a row must fill in any totals or splits.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// There is no constructor, so every property starts null, including ExpenseChangeList; a
    /// caller must create that list before adding entries to it.
    /// </summary>
    public class SHOPEXPENSEListModel
    {
        /// <summary>
        /// The month key is kept as a string and no format is enforced, so any text, including an
        /// empty string, is accepted as it is.
        /// </summary>
        private string _STATISTICS_MONTH;
        [DataMember]
        public string STATISTICS_MONTH
        {
            get { return _STATISTICS_MONTH; }
            set
            {
                // The compare-then-assign pattern repeated in every setter has no observable
                // effect beyond a plain assignment. An equal value leaves the field as it was. For
                // nullable types the lifted != treats null and a value as different, so setting
                // null over 5 still stores null.
                if (_STATISTICS_MONTH != value)
                {
                    _STATISTICS_MONTH = value;
                }
            }
        }
        /// <summary>
        /// Nullable so a row can leave the province unset; null and 0 are distinct values here and
        /// are never converted into each other.
        /// </summary>
        private int? _PROVINCE_CODE;
        [DataMember]
        public int? PROVINCE_CODE
        {
            get { return _PROVINCE_CODE; }
            set
            {
                if (_PROVINCE_CODE != value)
                {
                    _PROVINCE_CODE = value;
                }
            }
        }

        /// <summary>
        /// The region type is carried both as an id and as a display name; the class does not keep
        /// the two in step, so setting one leaves the other unchanged.
        /// </summary>
        private int? _SPREGIONTYPE_ID;
        [DataMember]
        public int? SPREGIONTYPE_ID
        {
            get { return _SPREGIONTYPE_ID; }
            set
            {
                if (_SPREGIONTYPE_ID != value)
                {
                    _SPREGIONTYPE_ID = value;
                }
            }
        }
        private string _SPREGIONTYPE_NAME;
        [DataMember]
        public string SPREGIONTYPE_NAME
        {
            get { return _SPREGIONTYPE_NAME; }
            set
            {
                if (_SPREGIONTYPE_NAME != value)
                {
                    _SPREGIONTYPE_NAME = value;
                }
            }
        }
        private int? _SERVERPART_ID;
        [DataMember]
        public int? SERVERPART_ID
        {
            get { return _SERVERPART_ID; }
            set
            {
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;
                }
            }
        }

        private string _SERVERPART_NAME;
        [DataMember]
        public string SERVERPART_NAME
        {
            get { return _SERVERPART_NAME; }
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;
                }
            }
        }
        /// <summary>
        /// Unlike SERVERPART_ID, the shop identifier is a string, so it can hold text that is not a
        /// single number; nothing here validates or parses it.
        /// </summary>
        private string _SERVERPARTSHOP_ID;
        [DataMember]
        public string SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }

        private string _SERVERPARTSHOP_NAME;
        [DataMember]
        public string SERVERPARTSHOP_NAME
        {
            get { return _SERVERPARTSHOP_NAME; }
            set
            {
                if (_SERVERPARTSHOP_NAME != value)
                {
                    _SERVERPARTSHOP_NAME = value;
                }
            }
        }
        private string _BUSINESS_UNIT;
        [DataMember]
        public string BUSINESS_UNIT
        {
            get { return _BUSINESS_UNIT; }
            set
            {
                if (_BUSINESS_UNIT != value)
                {
                    _BUSINESS_UNIT = value;
                }
            }
        }

        /// <summary>
        /// The overall expense amount is stored independently of the numbered buckets below and is
        /// never recomputed from them, so the sum of the buckets can differ from it if the producer
        /// sets them inconsistently.
        /// </summary>
        private decimal? _SHOPEXPENSE_AMOUNT;
        [DataMember]
        public decimal? SHOPEXPENSE_AMOUNT
        {
            get { return _SHOPEXPENSE_AMOUNT; }
            set
            {
                if (_SHOPEXPENSE_AMOUNT != value)
                {
                    _SHOPEXPENSE_AMOUNT = value;
                }
            }
        }

        /// <summary>
        /// This is the first of the numbered expense buckets, 1000 to 6000 and 9999. Each bucket is
        /// its own nullable decimal, and a null bucket stays distinct from a zero amount when read
        /// back.
        /// </summary>
        private decimal? _SHOPEXPENSE_AMOUNT_1000;
        [DataMember]
        public decimal? SHOPEXPENSE_AMOUNT_1000
        {
            get { return _SHOPEXPENSE_AMOUNT_1000; }
            set
            {
                if (_SHOPEXPENSE_AMOUNT_1000 != value)
                {
                    _SHOPEXPENSE_AMOUNT_1000 = value;
                }
            }
        }
        private decimal? _SHOPEXPENSE_AMOUNT_2000;
        [DataMember]
        public decimal? SHOPEXPENSE_AMOUNT_2000
        {
            get { return _SHOPEXPENSE_AMOUNT_2000; }
            set
            {
                if (_SHOPEXPENSE_AMOUNT_2000 != value)
                {
                    _SHOPEXPENSE_AMOUNT_2000 = value;
                }
            }
        }
        private decimal? _SHOPEXPENSE_AMOUNT_3000;
        [DataMember]
        public decimal? SHOPEXPENSE_AMOUNT_3000
        {
            get { return _SHOPEXPENSE_AMOUNT_3000; }
            set
            {
                if (_SHOPEXPENSE_AMOUNT_3000 != value)
                {
                    _SHOPEXPENSE_AMOUNT_3000 = value;
                }
            }
        }
        private decimal? _SHOPEXPENSE_AMOUNT_4000;
        [DataMember]
        public decimal? SHOPEXPENSE_AMOUNT_4000
        {
            get { return _SHOPEXPENSE_AMOUNT_4000; }
            set
            {
                if (_SHOPEXPENSE_AMOUNT_4000 != value)
                {
                    _SHOPEXPENSE_AMOUNT_4000 = value;
                }
            }
        }
        private decimal? _SHOPEXPENSE_AMOUNT_5000;
        [DataMember]
        public decimal? SHOPEXPENSE_AMOUNT_5000
        {
            get { return _SHOPEXPENSE_AMOUNT_5000; }
            set
            {
                if (_SHOPEXPENSE_AMOUNT_5000 != value)
                {
                    _SHOPEXPENSE_AMOUNT_5000 = value;
                }
            }
        }
        private decimal? _SHOPEXPENSE_AMOUNT_6000;
        [DataMember]
        public decimal? SHOPEXPENSE_AMOUNT_6000
        {
            get { return _SHOPEXPENSE_AMOUNT_6000; }
            set
            {
                if (_SHOPEXPENSE_AMOUNT_6000 != value)
                {
                    _SHOPEXPENSE_AMOUNT_6000 = value;
                }
            }
        }
        private decimal? _SHOPEXPENSE_AMOUNT_9999;
        [DataMember]
        public decimal? SHOPEXPENSE_AMOUNT_9999
        {
            get { return _SHOPEXPENSE_AMOUNT_9999; }
            set
            {
                if (_SHOPEXPENSE_AMOUNT_9999 != value)
                {
                    _SHOPEXPENSE_AMOUNT_9999 = value;
                }
            }
        }
        /// <summary>
        /// The paid total sits alongside the paid buckets 9010 to 9099 below; as with the expense
        /// buckets, no code here links the total to its parts.
        /// </summary>
        private decimal? _PAID_AMOUNT;
        [DataMember]
        public decimal? PAID_AMOUNT
        {
            get { return _PAID_AMOUNT; }
            set
            {
                if (_PAID_AMOUNT != value)
                {
                    _PAID_AMOUNT = value;
                }
            }
        }
        private decimal? _PAID_AMOUNT_9010;
        [DataMember]
        public decimal? PAID_AMOUNT_9010
        {
            get { return _PAID_AMOUNT_9010; }
            set
            {
                if (_PAID_AMOUNT_9010 != value)
                {
                    _PAID_AMOUNT_9010 = value;
                }
            }
        }
        private decimal? _PAID_AMOUNT_9020;
        [DataMember]
        public decimal? PAID_AMOUNT_9020
        {
            get { return _PAID_AMOUNT_9020; }
            set
            {
                if (_PAID_AMOUNT_9020 != value)
                {
                    _PAID_AMOUNT_9020 = value;
                }
            }
        }
        private decimal? _PAID_AMOUNT_9030;
        [DataMember]
        public decimal? PAID_AMOUNT_9030
        {
            get { return _PAID_AMOUNT_9030; }
            set
            {
                if (_PAID_AMOUNT_9030 != value)
                {
                    _PAID_AMOUNT_9030 = value;
                }
            }
        }
        private decimal? _PAID_AMOUNT_9050;
        [DataMember]
        public decimal? PAID_AMOUNT_9050
        {
            get { return _PAID_AMOUNT_9050; }
            set
            {
                if (_PAID_AMOUNT_9050 != value)
                {
                    _PAID_AMOUNT_9050 = value;
                }
            }
        }
        private decimal? _PAID_AMOUNT_9090;
        [DataMember]
        public decimal? PAID_AMOUNT_9090
        {
            get { return _PAID_AMOUNT_9090; }
            set
            {
                if (_PAID_AMOUNT_9090 != value)
                {
                    _PAID_AMOUNT_9090 = value;
                }
            }
        }
        private decimal? _PAID_AMOUNT_9099;
        [DataMember]
        public decimal? PAID_AMOUNT_9099
        {
            get { return _PAID_AMOUNT_9099; }
            set
            {
                if (_PAID_AMOUNT_9099 != value)
                {
                    _PAID_AMOUNT_9099 = value;
                }
            }
        }

        /// <summary>
        /// Settlement state is a nullable int; this class attaches no meaning to its values and
        /// accepts any integer or null.
        /// </summary>
        private int? _SETTLEMENT_STATE;
        [DataMember]
        public int? SETTLEMENT_STATE
        {
            get { return _SETTLEMENT_STATE; }
            set
            {
                if (_SETTLEMENT_STATE != value)
                {
                    _SETTLEMENT_STATE = value;
                }
            }
        }
        /// <summary>
        /// Each flag is a nullable bool, so it has three states, true, false and unset, and callers
        /// testing it must handle null separately.
        /// </summary>
        private bool? _ChangeFlag;
        [DataMember]
        public bool? ChangeFlag
        {
            get { return _ChangeFlag; }
            set
            {
                if (_ChangeFlag != value)
                {
                    _ChangeFlag = value;
                }
            }
        }
        private bool? _ImageFlag;
        [DataMember]
        public bool? ImageFlag
        {
            get { return _ImageFlag; }
            set
            {
                if (_ImageFlag != value)
                {
                    _ImageFlag = value;
                }
            }
        }
        /// <summary>
        /// The setter compares list references, not contents. Assigning a different list with the
        /// same items replaces the field. Adding to or removing from the current list changes the
        /// row without passing through this setter.
        /// </summary>
        private List<LabelValueModel> _ExpenseChangeList;
        [DataMember]
        public List<LabelValueModel> ExpenseChangeList
        {
            get { return _ExpenseChangeList; }
            set
            {
                if (_ExpenseChangeList != value)
                {
                    _ExpenseChangeList = value;
                }
            }
        }
    }

    /// <summary>
    /// This is a plain label/count pair with auto-properties and no DataMember markings. count is a
    /// string, so any numeric use needs parsing by the caller.
    /// </summary>
    public class ShopTypeModel
    {
        public string label { get; set; } //名称
        public string count { get; set; } //数量
    }

    /// <summary>
    /// 审批支出核算信息
    /// </summary>
    public class ApproveSHOPEXPENSEModel
    {
        /// <summary>
        /// 统计BusinessId
        /// </summary>
        public int BusinessId { get; set; }
        /// <summary>
        /// 员工Id
        /// </summary>
        public int StaffId { get; set; }
        /// <summary>
        /// 员工姓名
        /// </summary>
        public string StaffName { get; set; }
        /// <summary>
        /// 审批状态
        /// </summary>
        public short ApproveState { get; set; }
        /// <summary>
        /// 来源平台，暂时写死(兼容财务运营中心审批)
        /// </summary>
        public string SourcePlatform { get; set; } = "minProgram";
    }
}
