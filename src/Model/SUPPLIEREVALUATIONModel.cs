/*
 * Defines the data-contract carriers for a supplier evaluation record, plus a separate comparison
 * model that groups figures by region, service part, brand and merchant. SUPPLIEREVALUATIONModel
 * holds the base fields, each as a private backing field behind a public property marked for
 * serialization. Two subclasses reuse that base: one adds statistics and name fields, and the
 * other adds a list of detail models. None of these classes validates, computes or links its
 * values, so any consistency between fields is up to the code that fills them. AccountCompareModel
 * stands apart, with auto-properties and no serialization attributes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 供应商考核
    /// </summary>
    [DataContract]
    public class SUPPLIEREVALUATIONModel
    {
        #region Model
        /// <summary>
        /// Every backing field is nullable or a string, so a new instance starts with all values
        /// null. The DataMember attributes sit on the properties, not on these fields, so the
        /// serializer reads and writes through the setters below.
        /// </summary>
        private int? _SUPPLIEREVALUATION_ID;
        private int? _OWNERUNIT_ID;
        private string _OWNERUNIT_NAME;
        private int? _PROVINCE_CODE;
        private int? _SUPPLIER_ID;
        /// <summary>
        /// Kept alongside the single SUPPLIER_ID as one string; the class neither splits it nor
        /// checks it against SUPPLIER_ID, so the two can disagree.
        /// </summary>
        private string _SUPPLIER_IDS;
        private DateTime? _EVALUATION_DATE;
        /// <summary>
        /// The start and end values are plain strings, separate from the DateTime? EVALUATION_DATE;
        /// nothing here parses or orders them, so any text, including an end before the start, is
        /// stored as given.
        /// </summary>
        private string _EVALUATION_DATE_Start;
        private string _EVALUATION_DATE_End;
        private double? _EVALUATION_SCORE;
        private int? _EVALUATION_DEGREE;
        private string _STATISTICS_TYPE;
        /// <summary>
        /// Held as a plain int?, so values outside the states listed on the property, or null, are
        /// accepted without complaint.
        /// </summary>
        private int? _SUPPLIEREVALUATION_STATE;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private DateTime? _OPERATE_DATE;
        private string _SUPPLIEREVALUATION_DESC;
        private double? _TOTAL_SCORE;

        /// <summary>
        /// 供应商考核ID
        /// </summary>
        [DataMember]
        public int? SUPPLIEREVALUATION_ID
        {
            get { return _SUPPLIEREVALUATION_ID; }
            set
            {
                // The inequality guard only skips an assignment that would store the same value;
                // no event or flag follows, so each setter behaves like a plain assignment. For
                // example, setting 5 over 5 leaves 5, and setting null over 5 stores null.
                if (_SUPPLIEREVALUATION_ID != value)
                    _SUPPLIEREVALUATION_ID = value;
            }
        }
        /// <summary>
        /// 考核人员组织ID
        /// </summary>
        [DataMember]
        public int? OWNERUNIT_ID
        {
            get { return _OWNERUNIT_ID; }
            set
            {
                if (_OWNERUNIT_ID != value)
                    _OWNERUNIT_ID = value;
            }
        }
        /// <summary>
        /// 考核人员组织名称
        /// </summary>
        [DataMember]
        public string OWNERUNIT_NAME
        {
            get { return _OWNERUNIT_NAME; }
            set
            {
                if (_OWNERUNIT_NAME != value)
                    _OWNERUNIT_NAME = value;
            }
        }
        /// <summary>
        /// 考核人员省份
        /// </summary>
        [DataMember]
        public int? PROVINCE_CODE
        {
            get { return _PROVINCE_CODE; }
            set
            {
                if (_PROVINCE_CODE != value)
                    _PROVINCE_CODE = value;
            }
        }
        /// <summary>
        /// 供应商
        /// </summary>
        [DataMember]
        public int? SUPPLIER_ID
        {
            get { return _SUPPLIER_ID; }
            set
            {
                if (_SUPPLIER_ID != value)
                    _SUPPLIER_ID = value;
            }
        }
        /// <summary>
        /// Unlike its neighbours this property has no summary comment, but it is serialized like
        /// the others because of the DataMember attribute.
        /// </summary>
        [DataMember]
        public string SUPPLIER_IDS
        {
            get { return _SUPPLIER_IDS; }
            set
            {
                if (_SUPPLIER_IDS != value)
                    _SUPPLIER_IDS = value;
            }
        }
        /// <summary>
        /// 考核日期
        /// </summary>
        [DataMember]
        public DateTime? EVALUATION_DATE
        {
            get { return _EVALUATION_DATE; }
            set
            {
                if (_EVALUATION_DATE != value)
                    _EVALUATION_DATE = value;
            }
        }
        [DataMember]
        public string EVALUATION_DATE_Start
        {
            get { return _EVALUATION_DATE_Start; }
            set
            {
                if (_EVALUATION_DATE_Start != value)
                    _EVALUATION_DATE_Start = value;
            }
        }
        [DataMember]
        public string EVALUATION_DATE_End
        {
            get { return _EVALUATION_DATE_End; }
            set
            {
                if (_EVALUATION_DATE_End != value)
                    _EVALUATION_DATE_End = value;
            }
        }
        /// <summary>
        /// 考核评分
        /// </summary>
        [DataMember]
        public double? EVALUATION_SCORE
        {
            // EVALUATION_SCORE and TOTAL_SCORE are independent nullable doubles; no code here
            // derives one from the other or bounds either, so a score above the total is stored as
            // set.
            get { return _EVALUATION_SCORE; }
            set
            {
                if (_EVALUATION_SCORE != value)
                    _EVALUATION_SCORE = value;
            }
        }
        /// <summary>
        /// 考核等级
        /// </summary>
        [DataMember]
        public int? EVALUATION_DEGREE
        {
            get { return _EVALUATION_DEGREE; }
            set
            {
                if (_EVALUATION_DEGREE != value)
                    _EVALUATION_DEGREE = value;
            }
        }
        /// <summary>
        /// 统计方式
        /// </summary>
        [DataMember]
        public string STATISTICS_TYPE
        {
            // The statistics mode is free text; no allowed values are enforced in this class.
            get { return _STATISTICS_TYPE; }
            set
            {
                if (_STATISTICS_TYPE != value)
                    _STATISTICS_TYPE = value;
            }
        }
        /// <summary>
        /// 状态(1：已保存，2：回访中，3：已审核)
        /// </summary>
        [DataMember]
        public int? SUPPLIEREVALUATION_STATE
        {
            get { return _SUPPLIEREVALUATION_STATE; }
            set
            {
                if (_SUPPLIEREVALUATION_STATE != value)
                    _SUPPLIEREVALUATION_STATE = value;
            }
        }
        /// <summary>
        /// STAFF_ID and STAFF_NAME are stored separately, and nothing keeps the name matching the
        /// ID.
        /// </summary>
        [DataMember]
        public int? STAFF_ID
        {
            get { return _STAFF_ID; }
            set
            {
                if (_STAFF_ID != value)
                    _STAFF_ID = value;
            }
        }
        [DataMember]
        public string STAFF_NAME
        {
            get { return _STAFF_NAME; }
            set
            {
                if (_STAFF_NAME != value)
                    _STAFF_NAME = value;
            }
        }
        /// <summary>
        /// OPERATE_DATE is never stamped automatically; it stays null unless a caller sets it.
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                if (_OPERATE_DATE != value)
                    _OPERATE_DATE = value;
            }
        }
        [DataMember]
        public string SUPPLIEREVALUATION_DESC
        {
            get { return _SUPPLIEREVALUATION_DESC; }
            set
            {
                if (_SUPPLIEREVALUATION_DESC != value)
                    _SUPPLIEREVALUATION_DESC = value;
            }
        }
        /// <summary>
        /// 考核总分
        /// </summary>
        [DataMember]
        public double? TOTAL_SCORE
        {
            get { return _TOTAL_SCORE; }
            set
            {
                if (_TOTAL_SCORE != value)
                    _TOTAL_SCORE = value;
            }
        }
        #endregion Model


    }
}
/*供应商考核扩展实体*/
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 供应商考核
    /// </summary>
    [DataContract]
    public class SUPPLIEREVALUATIONExtendModel : SUPPLIEREVALUATIONModel
    {
        /// <summary>
        /// The subclass has its own DataContract attribute, so its added members are serialized
        /// along with the inherited base members, and the serializer places the base type's members
        /// ahead of these.
        /// </summary>
        private int? _AUTOSTATISTICS_ID;
        [DataMember]
        public int? AUTOSTATISTICS_ID
        {
            get { return _AUTOSTATISTICS_ID; }
            set
            {
                if (_AUTOSTATISTICS_ID != value)
                    _AUTOSTATISTICS_ID = value;
            }
        }
        /// <summary>
        /// Stored as a bare int? with no check that it names an existing AUTOSTATISTICS_ID, so a
        /// null or self-referencing value is accepted.
        /// </summary>
        private int? _AUTOSTATISTICS_PID;
        [DataMember]
        public int? AUTOSTATISTICS_PID
        {
            get { return _AUTOSTATISTICS_PID; }
            set
            {
                if (_AUTOSTATISTICS_PID != value)
                    _AUTOSTATISTICS_PID = value;
            }
        }
        /// <summary>
        /// The supplier name lives only in this subclass, so a plain SUPPLIEREVALUATIONModel
        /// carries the ID without a name.
        /// </summary>
        private string _SUPPLIER_NAME;
        [DataMember]
        public string SUPPLIER_NAME
        {
            get { return _SUPPLIER_NAME; }
            set
            {
                if (_SUPPLIER_NAME != value)
                    _SUPPLIER_NAME = value;
            }
        }
        private string _AUTOSTATISTICS_NAME;
        [DataMember]
        public string AUTOSTATISTICS_NAME
        {
            get { return _AUTOSTATISTICS_NAME; }
            set
            {
                if (_AUTOSTATISTICS_NAME != value)
                    _AUTOSTATISTICS_NAME = value;
            }
        }
        /// <summary>
        /// Held as a string; the class does not load or check what it refers to.
        /// </summary>
        private string _AUTOSTATISTICS_ICO;
        [DataMember]
        public string AUTOSTATISTICS_ICO
        {
            get { return _AUTOSTATISTICS_ICO; }
            set
            {
                if (_AUTOSTATISTICS_ICO != value)
                    _AUTOSTATISTICS_ICO = value;
            }
        }
    }
}
/*供应商考核关联模型*/
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 供应商考核
    /// </summary>
    [DataContract]
    public class SUPPLIEREVALUATIONOperateModel : SUPPLIEREVALUATIONModel
    {
        /// <summary>
        /// 下级集合
        /// </summary>
        [DataMember]
        public List<SUPPLIEREVALUATIONINFOModel> DetailList { get; set; }
    }
}
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Unlike the models above, this class has no DataContract or DataMember attributes and uses
    /// auto-properties without backing fields or setter guards.
    /// </summary>
    public class AccountCompareModel
    {
        /// <summary>
        /// 区域类型ID
        /// </summary>
        public int? SPRegionTypeId { get; set; }
        /// <summary>
        /// 售后服务区域名称
        /// </summary>
        public string SPRegionTypeName { get; set; }
        /// <summary>
        /// 服务部ID
        /// </summary>
        public int? ServerpartId { get; set; }
        /// <summary>
        /// 服务部
        /// </summary>
        public string ServerpartName { get; set; }

        /// <summary>
        /// The shop ID is a string while ServerpartId is an int?, so callers must convert when
        /// relating the two.
        /// </summary>
        public string ServerpartShopId { get; set; }

        /// <summary>
        /// Shop name, stored with no link enforced to ServerpartShopId.
        /// </summary>
        public string ServerpartShopName { get; set; }

        /// <summary>
        /// 品牌ID
        /// </summary>
        public int? Brand_Id { get; set; }
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string Brand_Name { get; set; }
        /// <summary>
        /// 品牌图标
        /// </summary>
        public string Brand_ICO { get; set; }
        /// <summary>
        /// 服务商ID
        /// </summary>
        public int? MerchantsId { get; set; }
        /// <summary>
        /// 服务商名称
        /// </summary>
        public string MerchantsName { get; set; }
        /// <summary>
        /// 贸易类型
        /// </summary>
        public int BusinessTradeType { get; set; }
        /// <summary>
        /// 业务项目
        /// </summary>
        public string BusinessProjectId { get; set; }
        /// <summary>
        /// 业务类型
        /// </summary>
        public int? BusinessType { get; set; }
        /// <summary>
        /// 已经明确保底价-返点率
        /// </summary>
        public decimal? TaxRate { get; set; }
        /// <summary>
        /// 保底价
        /// </summary>
        public CommonCompareModel GuaranteePrice { get; set; }
        /// <summary>
        /// 销售金额
        /// </summary>
        public CommonCompareModel RevenueAmount { get; set; }
        /// <summary>
        /// 保底比例
        /// </summary>
        public CommonCompareModel GuaranteeRatio { get; set; }
        /// <summary>
        /// 保底返点金额
        /// </summary>
        public CommonCompareModel GuaranteeIncome { get; set; }
        /// <summary>
        /// 销售返点金额
        /// </summary>
        public CommonCompareModel RoyaltyIncome { get; set; }
        /// <summary>
        /// 旧件返点金额
        /// </summary>
        public CommonCompareModel ConfirmIncome { get; set; }
    }
}
