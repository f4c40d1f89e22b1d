/*
 * Shapes a project-wide summary as nested data: ProjectSummaryModel holds contract, contractor,
 * arrearage and new-this-month counts and amounts, plus a list of per-business-type rows and a
 * list of arrearage rows. BusinessTypeSummaryModel repeats the contract and arrearage fields for
 * one business type, and ProjectArrearageModel carries arrearage figures for one overdue band
 * named by text. ProjectCompleteModel groups three lists, two of ProjectMonthlyCompleteModel and
 * one of ProjectCompleteDetailModel. Scalar members use a backing field with a setter that writes
 * only on a change, and no totals are computed, so top-level figures need not equal sums over the
 * list rows.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 项目汇总统计
    /// </summary>
    public class ProjectSummaryModel
    {
        /// <summary>
        /// 合同签订数量
        /// </summary>
        private int? _Contract_SignCount;
        /// <summary>
        /// Count as int? and amount as decimal? are separate; a null count beside a non-null amount
        /// is allowed.
        /// </summary>
        [DataMember]
        public int? Contract_SignCount
        {
            get { return _Contract_SignCount; }
            set
            {
                // Lifted int? comparison treats 0 and null as different, so assigning 0 over null
                // writes 0.
                if (_Contract_SignCount != value)
                {
                    _Contract_SignCount = value;
                }
            }
        }
        /// <summary>
        /// 合同签订涉及金额
        /// </summary>
        private decimal? _Contract_Amount;
        [DataMember]
        public decimal? Contract_Amount
        {
            get { return _Contract_Amount; }
            set
            {
                if (_Contract_Amount != value)
                {
                    _Contract_Amount = value;
                }
            }
        }

        /// <summary>
        /// 传统项目总客商数
        /// </summary>
        private int? _Contractor_Count;
        /// <summary>
        /// Not compared with the arrearage counts below, so an arrearage merchant count larger than
        /// this total is not rejected.
        /// </summary>
        [DataMember]
        public int? Contractor_Count
        {
            get { return _Contractor_Count; }
            set
            {
                if (_Contractor_Count != value)
                {
                    _Contractor_Count = value;
                }
            }
        }
        /// <summary>
        /// 累计欠费客商数
        /// </summary>
        private int? _ArrearageMerchant_Count;
        /// <summary>
        /// Merchant and contract arrearage counts are stored on their own; neither is derived from
        /// the other or from Arrearage_Amount.
        /// </summary>
        [DataMember]
        public int? ArrearageMerchant_Count
        {
            get { return _ArrearageMerchant_Count; }
            set
            {
                if (_ArrearageMerchant_Count != value)
                {
                    _ArrearageMerchant_Count = value;
                }
            }
        }
        /// <summary>
        /// 累计欠费合同数
        /// </summary>
        private int? _ArrearageContract_Count;
        [DataMember]
        public int? ArrearageContract_Count
        {
            get { return _ArrearageContract_Count; }
            set
            {
                if (_ArrearageContract_Count != value)
                {
                    _ArrearageContract_Count = value;
                }
            }
        }
        /// <summary>
        /// 累计欠费金额
        /// </summary>
        private decimal? _Arrearage_Amount;
        [DataMember]
        public decimal? Arrearage_Amount
        {
            get { return _Arrearage_Amount; }
            set
            {
                if (_Arrearage_Amount != value)
                {
                    _Arrearage_Amount = value;
                }
            }
        }

        /// <summary>
        /// 当月新增-合同数
        /// </summary>
        private int? _NewlyContract_Count;
        /// <summary>
        /// Monthly additions sit beside the cumulative contract fields but are not added into
        /// Contract_SignCount or Contract_Amount by this class.
        /// </summary>
        [DataMember]
        public int? NewlyContract_Count
        {
            get { return _NewlyContract_Count; }
            set
            {
                if (_NewlyContract_Count != value)
                {
                    _NewlyContract_Count = value;
                }
            }
        }
        /// <summary>
        /// 当月新增-合同涉及金额
        /// </summary>
        private decimal? _NewlyContract_Amount;
        [DataMember]
        public decimal? NewlyContract_Amount
        {
            get { return _NewlyContract_Amount; }
            set
            {
                if (_NewlyContract_Amount != value)
                {
                    _NewlyContract_Amount = value;
                }
            }
        }
        /// <summary>
        /// 当月新增-到账金额
        /// </summary>
        private decimal? _NewlyAccount_Amount;
        /// <summary>
        /// The received amount for the month is held apart from NewlyContract_Amount, so it may be
        /// higher, lower or null without any check.
        /// </summary>
        [DataMember]
        public decimal? NewlyAccount_Amount
        {
            get { return _NewlyAccount_Amount; }
            set
            {
                if (_NewlyAccount_Amount != value)
                {
                    _NewlyAccount_Amount = value;
                }
            }
        }

        /// <summary>
        /// 分经营类型汇总
        /// </summary>
        public List<BusinessTypeSummaryModel> BusinessTypeSummaryList { get; set; }
        /// <summary>
        /// 账龄信息
        /// </summary>
        public List<ProjectArrearageModel> ArrearageList { get; set; }
    }

    /// <summary>
    /// 分经营类型汇总
    /// </summary>
    public class BusinessTypeSummaryModel
    {
        /// <summary>
        /// 经营类型
        /// </summary>
        private int? _BusinessType;
        /// <summary>
        /// Key for this row; a List allows two rows with the same BusinessType, so code merging
        /// rows must handle duplicates itself.
        /// </summary>
        [DataMember]
        public int? BusinessType
        {
            get { return _BusinessType; }
            set
            {
                if (_BusinessType != value)
                {
                    _BusinessType = value;
                }
            }
        }
        /// <summary>
        /// 合同签订数量
        /// </summary>
        private int? _Contract_SignCount;
        /// <summary>
        /// Per-type fields mirror the top-level ones in name and type, but the sum over
        /// BusinessTypeSummaryList is not required to match the parent's Contract_SignCount.
        /// </summary>
        [DataMember]
        public int? Contract_SignCount
        {
            get { return _Contract_SignCount; }
            set
            {
                if (_Contract_SignCount != value)
                {
                    _Contract_SignCount = value;
                }
            }
        }
        /// <summary>
        /// 合同签订涉及金额
        /// </summary>
        private decimal? _Contract_Amount;
        [DataMember]
        public decimal? Contract_Amount
        {
            get { return _Contract_Amount; }
            set
            {
                if (_Contract_Amount != value)
                {
                    _Contract_Amount = value;
                }
            }
        }

        /// <summary>
        /// 传统项目总客商数
        /// </summary>
        private int? _Contractor_Count;
        /// <summary>
        /// A null here means the count is absent for this type; it is not treated as zero by this
        /// class.
        /// </summary>
        [DataMember]
        public int? Contractor_Count
        {
            get { return _Contractor_Count; }
            set
            {
                if (_Contractor_Count != value)
                {
                    _Contractor_Count = value;
                }
            }
        }
        /// <summary>
        /// 累计欠费客商数
        /// </summary>
        private int? _ArrearageMerchant_Count;
        [DataMember]
        public int? ArrearageMerchant_Count
        {
            get { return _ArrearageMerchant_Count; }
            set
            {
                if (_ArrearageMerchant_Count != value)
                {
                    _ArrearageMerchant_Count = value;
                }
            }
        }
        /// <summary>
        /// 累计欠费合同数
        /// </summary>
        private int? _ArrearageContract_Count;
        [DataMember]
        public int? ArrearageContract_Count
        {
            get { return _ArrearageContract_Count; }
            set
            {
                if (_ArrearageContract_Count != value)
                {
                    _ArrearageContract_Count = value;
                }
            }
        }
        /// <summary>
        /// 累计欠费金额
        /// </summary>
        private decimal? _Arrearage_Amount;
        /// <summary>
        /// Same decimal? rule as elsewhere: 0m and null compare as different, while 5.0m and 5.00m
        /// compare equal and keep the first scale.
        /// </summary>
        [DataMember]
        public decimal? Arrearage_Amount
        {
            get { return _Arrearage_Amount; }
            set
            {
                if (_Arrearage_Amount != value)
                {
                    _Arrearage_Amount = value;
                }
            }
        }
    }

    /// <summary>
    /// 账龄信息
    /// </summary>
    public class ProjectArrearageModel
    {
        /// <summary>
        /// 超期情况
        /// </summary>
        private string _Overdue_Situation;
        /// <summary>
        /// The overdue band is free text rather than a number or range, so string ordering sorts
        /// these labels lexically, not by how long payments are overdue.
        /// </summary>
        [DataMember]
        public string Overdue_Situation
        {
            get { return _Overdue_Situation; }
            set
            {
                if (_Overdue_Situation != value)
                {
                    _Overdue_Situation = value;
                }
            }
        }
        /// <summary>
        /// 累计欠费客商数
        /// </summary>
        private int? _ArrearageMerchant_Count;
        /// <summary>
        /// Counts for one overdue band; nothing requires the bands in ArrearageList to add up to
        /// the parent's ArrearageMerchant_Count.
        /// </summary>
        [DataMember]
        public int? ArrearageMerchant_Count
        {
            get { return _ArrearageMerchant_Count; }
            set
            {
                if (_ArrearageMerchant_Count != value)
                {
                    _ArrearageMerchant_Count = value;
                }
            }
        }
        /// <summary>
        /// 累计欠费合同数
        /// </summary>
        private int? _ArrearageContract_Count;
        [DataMember]
        public int? ArrearageContract_Count
        {
            get { return _ArrearageContract_Count; }
            set
            {
                if (_ArrearageContract_Count != value)
                {
                    _ArrearageContract_Count = value;
                }
            }
        }
        /// <summary>
        /// 累计欠费金额
        /// </summary>
        private decimal? _Arrearage_Amount;
        /// <summary>
        /// Amount for this band only, stored as given; null and zero stay distinct, so a band with
        /// no arrearage may carry either.
        /// </summary>
        [DataMember]
        public decimal? Arrearage_Amount
        {
            get { return _Arrearage_Amount; }
            set
            {
                if (_Arrearage_Amount != value)
                {
                    _Arrearage_Amount = value;
                }
            }
        }
    }

    /// <summary>
    /// 建设进度情况
    /// </summary>
    public class ProjectCompleteModel
    {
        /// <summary>
        /// 按月签约
        /// </summary>
        public List<ProjectMonthlyCompleteModel> ProjectMonthlyCompleteList { get; set; }
        /// <summary>
        /// 按月回款
        /// </summary>
        public List<ProjectMonthlyCompleteModel> ProjectMonthlyUnpaidList { get; set; }
        /// <summary>
        /// 详情
        /// </summary>
        public List<ProjectCompleteDetailModel> ProjectCompleteDetailList { get; set; }
    }
}
