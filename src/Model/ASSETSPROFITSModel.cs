/*
 * Holds one asset-profit statistics row: identity and date, region type, service-part and asset
 * references, area, day counts, traffic, revenue with weekday and weekend totals and averages,
 * holiday type, state, loss, detail text, and the operator with an operation time. Each public
 * property reads and writes one private nullable field. A setter writes only when the incoming
 * value differs and does nothing else, so there is no change tracking or validation. Under
 * DataContract only the DataMember properties are serialized, not the fields, and
 * ASSETSPROFITSExtendModel inherits all of them.
 */
using System;
using System.Runtime.Serialization;


namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 资产收益统计-资产区域数据表
    /// </summary>
    [DataContract]
    public class ASSETSPROFITSModel
    {
        #region Model
        /// <summary>
        /// Backing fields are all nullable, so an unset column reads as null rather than zero; each
        /// is touched only by its own property.
        /// </summary>
        private int? _ASSETSPROFITS_ID;
        private int? _STATISTICS_DATE;
        private int? _SPREGIONTYPE_ID;
        /// <summary>
        /// Plural id members such as this one, SERVERPART_IDS and PROPERTYASSETS_IDS are strings
        /// beside the single int? ids, so a set of ids travels as one text value that this class
        /// never splits.
        /// </summary>
        private string _SPREGIONTYPE_IDS;
        private string _SPREGIONTYPE_NAME;
        private string _SERVERPART_IDS;
        private int? _SERVERPART_ID;
        private string _SERVERPART_CODE;
        private int? _PROPERTYASSETS_ID;
        private string _PROPERTYASSETS_IDS;
        /// <summary>
        /// Region dimension, holiday type and state are short?, so values outside the short range
        /// cannot be stored.
        /// </summary>
        private short? _PROPERTYASSETS_REGION;
        private double? _PROPERTYASSETS_AREA;
        /// <summary>
        /// Shop reference is a string, not an int? like the other single ids, so non-numeric text
        /// fits here.
        /// </summary>
        private string _SERVERPARTSHOP_ID;
        private string _BUSINESS_TRADE;
        /// <summary>
        /// Nothing in this class keeps ASSETSPROFITS_DAY or ASSETSPROFITS_CLOSEDAY at or below
        /// MONTHDAYS.
        /// </summary>
        private int? _MONTHDAYS;
        private int? _ASSETSPROFITS_DAY;
        private int? _ASSETSPROFITS_CLOSEDAY;
        private int? _SERVERPART_FLOWDAYS;
        /// <summary>
        /// Flow is int? while the money fields are double?, so a fractional value cannot be kept
        /// here.
        /// </summary>
        private int? _SERVERPART_FLOW;
        private double? _REVENUE_AMOUNT;
        /// <summary>
        /// Amounts, day counts and averages are stored separately, and no property derives one from
        /// the others. For example, setting WEEKEND_AMOUNT to 900 with WEEKEND_DAYS at 9 leaves
        /// WEEKEND_AVG at whatever it held before, not 100.
        /// </summary>
        private double? _WEEKDAY_AMOUNT;
        private int? _WEEKEND_DAYS;
        private double? _WEEKEND_AMOUNT;
        private short? _HOLIDAY_TYPE;
        private short? _ASSETSPROFITS_STATE;
        private string _ASSETSPROFITS_DESC;
        private double? _WEEKDAY_AVG;
        private double? _WEEKEND_AVG;
        private double? _LOSS_AMOUNT;
        /// <summary>
        /// Opaque text; its structure is neither parsed nor checked here.
        /// </summary>
        private string _DETAIL_DATA;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        /// <summary>
        /// The only DateTime? member; the statistics date uses int? instead.
        /// </summary>
        private DateTime? _OPRATE_DATE;
        /// <summary>
        /// 资产收益数据ID
        /// </summary>		
        [DataMember]
        public int? ASSETSPROFITS_ID
        {
            // Setter pattern shared by every property: compare with lifted !=, then assign, so two
            // nulls or two equal numbers skip the write.
            set
            {
                if (_ASSETSPROFITS_ID != value)
                {
                    _ASSETSPROFITS_ID = value;
                }
            }
            // Returns the field as-is, so an unset value comes back as null, never a default of
            // zero.
            get { return _ASSETSPROFITS_ID; }
        }
        /// <summary>
        /// 统计时间(年月日)
        /// </summary>		
        [DataMember]
        public int? STATISTICS_DATE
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
        /// 分区类型ID
        /// </summary>		
        [DataMember]
        public int? SPREGIONTYPE_ID
        {
            set
            {
                if (_SPREGIONTYPE_ID != value)
                {
                    _SPREGIONTYPE_ID = value;
                }
            }
            get { return _SPREGIONTYPE_ID; }
        }
        /// <summary>
        /// 所属业态分区集合
        /// </summary>		
        [DataMember]
        public string SPREGIONTYPE_IDS
        {
            set
            {
                // String != compares content, so null against an empty string counts as a change,
                // while two distinct strings with the same text do not.
                if (_SPREGIONTYPE_IDS != value)
                {
                    _SPREGIONTYPE_IDS = value;
                }
            }
            get { return _SPREGIONTYPE_IDS; }
        }
        /// <summary>
        /// 所属分区名称
        /// </summary>		
        [DataMember]
        public string SPREGIONTYPE_NAME
        {
            set
            {
                if (_SPREGIONTYPE_NAME != value)
                {
                    _SPREGIONTYPE_NAME = value;
                }
            }
            get { return _SPREGIONTYPE_NAME; }
        }
        /// <summary>
        /// 所属经营项目
        /// </summary>		
        [DataMember]
        public string SERVERPART_IDS
        {
            set
            {
                if (_SERVERPART_IDS != value)
                {
                    _SERVERPART_IDS = value;
                }
            }
            get { return _SERVERPART_IDS; }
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
        /// 经营项目CODE
        /// </summary>		
        [DataMember]
        public string SERVERPART_CODE
        {
            set
            {
                if (_SERVERPART_CODE != value)
                {
                    _SERVERPART_CODE = value;
                }
            }
            get { return _SERVERPART_CODE; }
        }
        /// <summary>
        /// 资产ID
        /// </summary>		
        [DataMember]
        public int? PROPERTYASSETS_ID
        {
            // Setting this does not touch PROPERTYASSETS_IDS, and setting that does not touch
            // this; the two are kept apart.
            set
            {
                if (_PROPERTYASSETS_ID != value)
                {
                    _PROPERTYASSETS_ID = value;
                }
            }
            get { return _PROPERTYASSETS_ID; }
        }
        /// <summary>
        /// 资产ID-通用
        /// </summary>		
        [DataMember]
        public string PROPERTYASSETS_IDS
        {
            set
            {
                if (_PROPERTYASSETS_IDS != value)
                {
                    _PROPERTYASSETS_IDS = value;
                }
            }
            get { return _PROPERTYASSETS_IDS; }
        }
        /// <summary>
        /// 区域维度
        /// </summary>		
        [DataMember]
        public short? PROPERTYASSETS_REGION
        {
            set
            {
                if (_PROPERTYASSETS_REGION != value)
                {
                    _PROPERTYASSETS_REGION = value;
                }
            }
            get { return _PROPERTYASSETS_REGION; }
        }
        /// <summary>
        /// 营业面积或建筑面积
        /// </summary>		
        [DataMember]
        public double? PROPERTYASSETS_AREA
        {
            set
            {
                if (_PROPERTYASSETS_AREA != value)
                {
                    _PROPERTYASSETS_AREA = value;
                }
            }
            get { return _PROPERTYASSETS_AREA; }
        }
        /// <summary>
        /// 关联商户ID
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
        /// 所属行业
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
        /// 月总天数
        /// </summary>		
        [DataMember]
        public int? MONTHDAYS
        {
            set
            {
                if (_MONTHDAYS != value)
                {
                    _MONTHDAYS = value;
                }
            }
            get { return _MONTHDAYS; }
        }
        /// <summary>
        /// 资产收益月合计天数
        /// </summary>		
        [DataMember]
        public int? ASSETSPROFITS_DAY
        {
            set
            {
                if (_ASSETSPROFITS_DAY != value)
                {
                    _ASSETSPROFITS_DAY = value;
                }
            }
            get { return _ASSETSPROFITS_DAY; }
        }
        /// <summary>
        /// 合同期内天数
        /// </summary>		
        [DataMember]
        public int? ASSETSPROFITS_CLOSEDAY
        {
            set
            {
                if (_ASSETSPROFITS_CLOSEDAY != value)
                {
                    _ASSETSPROFITS_CLOSEDAY = value;
                }
            }
            get { return _ASSETSPROFITS_CLOSEDAY; }
        }
        /// <summary>
        /// 经营项目月统计合计天数
        /// </summary>		
        [DataMember]
        public int? SERVERPART_FLOWDAYS
        {
            set
            {
                if (_SERVERPART_FLOWDAYS != value)
                {
                    _SERVERPART_FLOWDAYS = value;
                }
            }
            get { return _SERVERPART_FLOWDAYS; }
        }
        /// <summary>
        /// 经营项目月统计流水
        /// </summary>		
        [DataMember]
        public int? SERVERPART_FLOW
        {
            set
            {
                if (_SERVERPART_FLOW != value)
                {
                    _SERVERPART_FLOW = value;
                }
            }
            get { return _SERVERPART_FLOW; }
        }
        /// <summary>
        /// 营业收入
        /// </summary>		
        [DataMember]
        public double? REVENUE_AMOUNT
        {
            set
            {
                // For double? the comparison follows IEEE rules. NaN is never equal to itself, so
                // assigning NaN always writes. +0 and -0 compare equal, so the second is skipped
                // and the earlier sign of zero stays.
                if (_REVENUE_AMOUNT != value)
                {
                    _REVENUE_AMOUNT = value;
                }
            }
            // Not required to equal WEEKDAY_AMOUNT plus WEEKEND_AMOUNT; the class never sums them.
            get { return _REVENUE_AMOUNT; }
        }
        /// <summary>
        /// 工作日流水总价
        /// </summary>		
        [DataMember]
        public double? WEEKDAY_AMOUNT
        {
            set
            {
                if (_WEEKDAY_AMOUNT != value)
                {
                    _WEEKDAY_AMOUNT = value;
                }
            }
            get { return _WEEKDAY_AMOUNT; }
        }
        /// <summary>
        /// 休息日天数
        /// </summary>		
        [DataMember]
        public int? WEEKEND_DAYS
        {
            set
            {
                if (_WEEKEND_DAYS != value)
                {
                    _WEEKEND_DAYS = value;
                }
            }
            get { return _WEEKEND_DAYS; }
        }
        /// <summary>
        /// 休息日流水总价
        /// </summary>		
        [DataMember]
        public double? WEEKEND_AMOUNT
        {
            set
            {
                if (_WEEKEND_AMOUNT != value)
                {
                    _WEEKEND_AMOUNT = value;
                }
            }
            get { return _WEEKEND_AMOUNT; }
        }
        /// <summary>
        /// 节假日类型ID
        /// </summary>		
        [DataMember]
        public short? HOLIDAY_TYPE
        {
            set
            {
                if (_HOLIDAY_TYPE != value)
                {
                    _HOLIDAY_TYPE = value;
                }
            }
            get { return _HOLIDAY_TYPE; }
        }
        /// <summary>
        /// 资产收益状态
        /// </summary>		
        [DataMember]
        public short? ASSETSPROFITS_STATE
        {
            set
            {
                if (_ASSETSPROFITS_STATE != value)
                {
                    _ASSETSPROFITS_STATE = value;
                }
            }
            get { return _ASSETSPROFITS_STATE; }
        }
        /// <summary>
        /// 资产收益统计说明
        /// </summary>		
        [DataMember]
        public string ASSETSPROFITS_DESC
        {
            set
            {
                if (_ASSETSPROFITS_DESC != value)
                {
                    _ASSETSPROFITS_DESC = value;
                }
            }
            get { return _ASSETSPROFITS_DESC; }
        }
        /// <summary>
        /// 工作日日均
        /// </summary>		
        [DataMember]
        public double? WEEKDAY_AVG
        {
            set
            {
                if (_WEEKDAY_AVG != value)
                {
                    _WEEKDAY_AVG = value;
                }
            }
            get { return _WEEKDAY_AVG; }
        }
        /// <summary>
        /// 周末日均
        /// </summary>		
        [DataMember]
        public double? WEEKEND_AVG
        {
            set
            {
                if (_WEEKEND_AVG != value)
                {
                    _WEEKEND_AVG = value;
                }
            }
            get { return _WEEKEND_AVG; }
        }
        /// <summary>
        /// 客观损失流水
        /// </summary>		
        [DataMember]
        public double? LOSS_AMOUNT
        {
            set
            {
                if (_LOSS_AMOUNT != value)
                {
                    _LOSS_AMOUNT = value;
                }
            }
            // Nothing in this class subtracts this from REVENUE_AMOUNT.
            get { return _LOSS_AMOUNT; }
        }
        /// <summary>
        /// 统计数据详情字段
        /// </summary>		
        [DataMember]
        public string DETAIL_DATA
        {
            set
            {
                if (_DETAIL_DATA != value)
                {
                    _DETAIL_DATA = value;
                }
            }
            get { return _DETAIL_DATA; }
        }
        /// <summary>
        /// 根据项目对应派工单的收银员
        /// </summary>		
        [DataMember]
        public int? STAFF_ID
        {
            set
            {
                if (_STAFF_ID != value)
                {
                    _STAFF_ID = value;
                }
            }
            get { return _STAFF_ID; }
        }
        /// <summary>
        /// 收银员姓名
        /// </summary>		
        [DataMember]
        public string STAFF_NAME
        {
            set
            {
                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;
                }
            }
            get { return _STAFF_NAME; }
        }
        /// <summary>
        /// 操作时间
        /// </summary>		
        [DataMember]
        public DateTime? OPRATE_DATE
        {
            set
            {
                // DateTime equality compares ticks only and ignores Kind. A value with the same
                // ticks but a different Kind is therefore not written, and the stored Kind stays
                // as before.
                if (_OPRATE_DATE != value)
                {
                    _OPRATE_DATE = value;
                }
            }
            get { return _OPRATE_DATE; }
        }
        #endregion Model


        /// <summary>
        /// Sets nothing, so a new instance has every property null; DataContractSerializer does not
        /// call this constructor when deserializing.
        /// </summary>
        public ASSETSPROFITSModel()
        {

        }



    }
}
