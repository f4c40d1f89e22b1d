/*
 * Holds one row of a monthly vehicle-flow and revenue estimate as a data contract: months, site
 * and region, vehicle type and province with combined-string variants, counts, income and
 * consumption factors, raw and adjusted flow, adjusted and actual revenue, a state code and a
 * record date. Every value is a nullable private field behind a [DataMember] property whose setter
 * writes only on change, with no side effect. No estimate is computed here; callers fill every
 * figure, and changing one never updates another.
 */
using System;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    ///<summary>
    ///实体类EAlmetra.Common.Model.VEHICLEAMOUNT。(属性说明自动提取数据库字段的描述信息)
    ///</summary>
    [DataContract]
    public class VEHICLEAMOUNTModel
    {
        #region Model
        private int? _VEHICLEAMOUNT_ID;
        /// <summary>
        /// Months are strings; nothing here parses them or checks that Start precedes End, so any
        /// ordering a caller does on them is string ordering unless parsed first.
        /// </summary>
        private string _STATISTICS_MONTH;
        /// <summary>
        /// Start and End are stored apart from STATISTICS_MONTH; setting the range does not clear
        /// or change the single month.
        /// </summary>
        private string _STATISTICS_MONTH_Start;
        private string _STATISTICS_MONTH_End;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private string _SERVERPART_NAME;
        /// <summary>
        /// Region and its combined string, like the other plural pairs here, are stored
        /// independently; setting one does not update the other.
        /// </summary>
        private string _SERVERPART_REGION;
        private string _SERVERPART_REGIONS;
        /// <summary>
        /// Vehicle type is held as a string, so its numeric codes must be compared in string form,
        /// such as "2".
        /// </summary>
        private string _VEHICLE_TYPE;
        private string _VEHICLE_TYPES;
        /// <summary>
        /// VEHICLE_COUNT is int? while the flow figures below are double?, so a derived fractional
        /// flow such as 12.5 can be stored without rounding back to an integer.
        /// </summary>
        private int? _VEHICLE_COUNT;
        private string _PROVINCE_NAME;
        private string _PROVINCE_NAMES;
        /// <summary>
        /// Income, coefficient, flow and revenue figures are double?, so values like 0.1 are held
        /// as binary approximations and sums over many rows can drift in the last digits.
        /// </summary>
        private double? _PERCAPITA_INCOME;
        private double? _CONSUMPTION_COEFFICIENT;
        /// <summary>
        /// VEHICLE_AMOUNT, ADJUST_COUNT and VEHICLE_ADJAMOUNT are independent fields; none is
        /// recomputed when PERCAPITA_INCOME or CONSUMPTION_COEFFICIENT changes, so a caller that
        /// changes an input must refresh the outputs itself.
        /// </summary>
        private double? _VEHICLE_AMOUNT;
        private double? _ADJUST_COUNT;
        private double? _VEHICLE_ADJAMOUNT;
        /// <summary>
        /// Adjusted and actual revenue are separate values; any gap between them, such as 1200.5
        /// against 1000.0 giving 200.5, is computed by the caller, and a null on either side makes
        /// a lifted subtraction null.
        /// </summary>
        private double? _REVENUE_ADJAMOUNT;
        private double? _REVENUE_ACTAMOUNT;
        private int? _VEHICLE_TOTALCOUNT;
        /// <summary>
        /// State is short?; the summary lists 0, 2 and 3, but the setter accepts any short, 1 and
        /// null included, and makes no transition check.
        /// </summary>
        private short? _VEHICLEAMOUNT_STATE;
        private DateTime? _RECORD_DATE;
        /// <summary>
        /// Only these [DataMember] properties are serialized, under their property names; the
        /// private fields carry no mark and are reached only through them.
        /// </summary>
        [DataMember]
        public int? VEHICLEAMOUNT_ID
        {
            set
            {
                if (_VEHICLEAMOUNT_ID != value)
                {
                    this._VEHICLEAMOUNT_ID = value;
                }
            }
            get
            {
                return _VEHICLEAMOUNT_ID;
            }
        }
        /// <summary>
        /// 统计月份
        /// </summary>
        [DataMember]
        public string STATISTICS_MONTH
        {
            set
            {
                // String != compares content, so re-assigning an equal month string is skipped and
                // the earlier instance stays.
                if (_STATISTICS_MONTH != value)
                {
                    this._STATISTICS_MONTH = value;

                }
            }
            get
            {
                return _STATISTICS_MONTH;
            }

        }
        /// <summary>
        /// 统计开始月份
        /// </summary>
        [DataMember]
        public string STATISTICS_MONTH_Start
        {
            set
            {
                if (_STATISTICS_MONTH_Start != value)
                {
                    this._STATISTICS_MONTH_Start = value;

                }
            }
            get
            {
                return _STATISTICS_MONTH_Start;
            }

        }
        /// <summary>
        /// 统计结束月份
        /// </summary>
        [DataMember]
        public string STATISTICS_MONTH_End
        {
            set
            {
                if (_STATISTICS_MONTH_End != value)
                {
                    this._STATISTICS_MONTH_End = value;

                }
            }
            get
            {
                return _STATISTICS_MONTH_End;
            }

        }
        /// <summary>
        /// 卡口站点Id
        /// </summary>
        [DataMember]
        public int? SERVERPART_ID
        {
            set
            {
                if (_SERVERPART_ID != value)
                {
                    this._SERVERPART_ID = value;
                }
            }
            get
            {
                return _SERVERPART_ID;
            }
        }
        /// <summary>
        /// 站点Id组合
        /// </summary>
        [DataMember]
        public string SERVERPART_IDS
        {
            set
            {
                if (_SERVERPART_IDS != value)
                {
                    this._SERVERPART_IDS = value;
                }
            }
            get
            {
                return _SERVERPART_IDS;
            }
        }
        /// <summary>
        /// 服务区名称
        /// </summary>
        [DataMember]
        public string SERVERPART_NAME
        {
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    this._SERVERPART_NAME = value;
                }
            }
            get
            {
                return _SERVERPART_NAME;
            }
        }
        /// <summary>
        /// 地区名称
        /// </summary>
        [DataMember]
        public string SERVERPART_REGION
        {
            set
            {
                if (_SERVERPART_REGION != value)
                {
                    this._SERVERPART_REGION = value;
                }
            }
            get
            {
                return _SERVERPART_REGION;
            }
        }
        /// <summary>
        /// 地区名称组合
        /// </summary>
        [DataMember]
        public string SERVERPART_REGIONS
        {
            set
            {
                if (_SERVERPART_REGIONS != value)
                {
                    this._SERVERPART_REGIONS = value;
                }
            }
            get
            {
                return _SERVERPART_REGIONS;
            }
        }
        /// <summary>
        /// 车辆类型1：货车，非货车2：大车，3：小车
        /// </summary>
        [DataMember]
        public string VEHICLE_TYPE
        {
            set
            {
                if (_VEHICLE_TYPE != value)
                {
                    this._VEHICLE_TYPE = value;
                }
            }
            get
            {
                return _VEHICLE_TYPE;
            }
        }
        /// <summary>
        /// 车辆类型组合
        /// </summary>
        [DataMember]
        public string VEHICLE_TYPES
        {
            set
            {
                if (_VEHICLE_TYPES != value)
                {
                    this._VEHICLE_TYPES = value;
                }
            }
            get
            {
                return _VEHICLE_TYPES;
            }
        }
        /// <summary>
        /// 车辆数
        /// </summary>
        [DataMember]
        public int? VEHICLE_COUNT
        {
            set
            {
                if (_VEHICLE_COUNT != value)
                {
                    this._VEHICLE_COUNT = value;
                }
            }
            get
            {
                return _VEHICLE_COUNT;
            }
        }
        /// <summary>
        /// 省份名称
        /// </summary>
        [DataMember]
        public string PROVINCE_NAME
        {
            set
            {
                if (_PROVINCE_NAME != value)
                {
                    this._PROVINCE_NAME = value;
                }
            }
            get
            {
                return _PROVINCE_NAME;
            }
        }
        /// <summary>
        /// 省份名称组合
        /// </summary>
        [DataMember]
        public string PROVINCE_NAMES
        {
            set
            {
                if (_PROVINCE_NAMES != value)
                {
                    this._PROVINCE_NAMES = value;
                }
            }
            get
            {
                return _PROVINCE_NAMES;
            }
        }
        /// <summary>
        /// 人均可支配收入
        /// </summary>
        [DataMember]
        public double? PERCAPITA_INCOME
        {
            set
            {
                // For double?, NaN never equals itself, so assigning NaN over a stored NaN passes
                // this guard and writes again; the stored value is unchanged either way.
                if (_PERCAPITA_INCOME != value)
                {
                    this._PERCAPITA_INCOME = value;
                }
            }
            get
            {
                return _PERCAPITA_INCOME;
            }
        }
        /// <summary>
        /// 消费系数
        /// </summary>
        [DataMember]
        public double? CONSUMPTION_COEFFICIENT
        {
            set
            {
                if (_CONSUMPTION_COEFFICIENT != value)
                {
                    this._CONSUMPTION_COEFFICIENT = value;
                }
            }
            get
            {
                return _CONSUMPTION_COEFFICIENT;
            }
        }
        /// <summary>
        /// 车流量 针对人均可支配收入
        /// </summary>
        [DataMember]
        public double? VEHICLE_AMOUNT
        {
            set
            {
                if (_VEHICLE_AMOUNT != value)
                {
                    this._VEHICLE_AMOUNT = value;
                }
            }
            get
            {
                return _VEHICLE_AMOUNT;
            }
        }
        /// <summary>
        /// 调整车流量 针对收入与省份
        /// </summary>
        [DataMember]
        public double? ADJUST_COUNT
        {
            set
            {
                if (_ADJUST_COUNT != value)
                {
                    this._ADJUST_COUNT = value;
                }
            }
            get
            {
                return _ADJUST_COUNT;
            }
        }
        /// <summary>
        /// 调整后车流量
        /// </summary>
        [DataMember]
        public double? VEHICLE_ADJAMOUNT
        {
            set
            {
                if (_VEHICLE_ADJAMOUNT != value)
                {
                    this._VEHICLE_ADJAMOUNT = value;
                }
            }
            get
            {
                return _VEHICLE_ADJAMOUNT;
            }
        }
        /// <summary>
        /// 调整收入金额
        /// </summary>
        [DataMember]
        public double? REVENUE_ADJAMOUNT
        {
            set
            {
                if (_REVENUE_ADJAMOUNT != value)
                {
                    this._REVENUE_ADJAMOUNT = value;
                }
            }
            get
            {
                return _REVENUE_ADJAMOUNT;
            }
        }
        /// <summary>
        /// 实际百宽收入金额
        /// </summary>
        [DataMember]
        public double? REVENUE_ACTAMOUNT
        {
            set
            {
                if (_REVENUE_ACTAMOUNT != value)
                {
                    this._REVENUE_ACTAMOUNT = value;
                }
            }
            get
            {
                return _REVENUE_ACTAMOUNT;
            }
        }
        /// <summary>
        /// 总车流量
        /// </summary>
        [DataMember]
        public int? VEHICLE_TOTALCOUNT
        {
            set
            {
                if (_VEHICLE_TOTALCOUNT != value)
                {
                    // The total is not checked against VEHICLE_COUNT; a count above the total is
                    // stored as given.
                    this._VEHICLE_TOTALCOUNT = value;
                }
            }
            get
            {
                return _VEHICLE_TOTALCOUNT;
            }
        }
        /// <summary>
        /// 车流量状态(状态：抓包统计用  0=待预测、2=预测中、3=已预测)
        /// </summary>
        [DataMember]
        public short? VEHICLEAMOUNT_STATE
        {
            set
            {
                // Moving the state from 0 to 2 passes the guard and stores 2; setting 2 again is
                // skipped, and in both cases nothing else is notified.
                if (_VEHICLEAMOUNT_STATE != value)
                {
                    this._VEHICLEAMOUNT_STATE = value;
                }
            }
            get
            {
                return _VEHICLEAMOUNT_STATE;
            }
        }
        /// <summary>
        /// 记录依据时间
        /// </summary>
        [DataMember]
        public DateTime? RECORD_DATE
        {
            set
            {
                // DateTime equality ignores DateTimeKind, so a value differing only in Kind is
                // treated as equal and the stored Kind is kept.
                if (_RECORD_DATE != value)
                {
                    this._RECORD_DATE = value;
                }
            }
            get
            {
                return _RECORD_DATE;
            }
        }
        #endregion Model
    }
}
