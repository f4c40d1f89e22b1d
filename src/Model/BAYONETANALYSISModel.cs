/*
 * Holds one row of a per-site flow analysis as a data contract: a checkpoint site's Id, Id string
 * and name, its type, flow counts, several rank values, a holiday flow ratio, a statistics window
 * and an operate date. Each value sits in a nullable private field behind a [DataMember] property.
 * Its setter writes only when the new value differs, which ends the same as a plain assignment and
 * triggers nothing else. Three decimal totals at the end are auto-properties. Nothing here
 * computes or checks the ranks, ratios or totals; callers fill and read them, and serialization
 * reads them through the properties.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    ///<summary>
    ///实体类EAlmetra.Common.Model.BAYONETANALYSIS。(属性说明自动提取数据库字段的描述信息)
    ///</summary>
    [DataContract]
    public class BAYONETANALYSISModel
    {
        #region Model
        /// <summary>
        /// Key of the analysis row; like every field here it starts as null until a caller sets it.
        /// </summary>
        private int? _BAYONETANALYSIS_ID;
        private int? _SERVERPART_ID;
        /// <summary>
        /// Combined site Id string kept beside the single SERVERPART_ID; this class never splits it
        /// or checks it against that Id, so the two can disagree.
        /// </summary>
        private string _SERVERPART_IDS;
        private string _SERVERPART_NAME;
        private int? _SERVERPART_TYPE;
        /// <summary>
        /// Section flow base and site flow are separate int? counts; nothing here divides one by
        /// the other or requires either to be set before serialization.
        /// </summary>
        private int? _SECTIONFLOW_NUM;
        private int? _SERVERPART_FLOW;
        private int? _MINVEHICLE_COUNT;
        /// <summary>
        /// Rank fields are short?, so a caller holding an int rank must cast it, and values outside
        /// -32768 to 32767 do not fit.
        /// </summary>
        private short? _SERVERPART_TYPERANK;
        private short? _MINVEHICLE_TYPERANK;
        private short? _SERVERPART_RANK;
        private short? _MINVEHICLE_RANK;
        /// <summary>
        /// The ratio is stored as double? while the totals at the end use decimal?, so arithmetic
        /// mixing them needs an explicit conversion.
        /// </summary>
        private double? _HOLIDAY_FLOWRATE;
        private short? _HOLIDAY_RANK;
        /// <summary>
        /// The day count is stored independently of the start and end values; nothing here checks
        /// that it matches their span.
        /// </summary>
        private int? _STATISTICS_DAYS;
        /// <summary>
        /// Start and end of the statistics window are plain int? values; nothing here converts them
        /// to dates or checks that start is not after end.
        /// </summary>
        private int? _STATISTICS_STARTDATE;
        private int? _STATISTICS_ENDDATE;
        private DateTime? _OPERATE_DATE;
        /// <summary>
        /// Because the class carries [DataContract], only members marked [DataMember] are
        /// serialized; the private fields have no such mark, so the wire form is built from these
        /// properties under their own names.
        /// </summary>
        [DataMember]
        public int? BAYONETANALYSIS_ID
        {
            set
            {
                // Lifted nullable comparison: null against null counts as equal and skips the
                // write, while null against 5 counts as different and stores 5, so the guard never
                // changes the stored result.
                if (_BAYONETANALYSIS_ID != value)
                {
                    this._BAYONETANALYSIS_ID = value;
                }
            }
            get
            {
                return _BAYONETANALYSIS_ID;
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
                // For strings, != compares contents, so assigning an equal but separate string
                // instance is skipped and the earlier instance stays referenced.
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
        /// 服务区类型(1、服务区 2、停车区)
        /// </summary>
        [DataMember]
        public int? SERVERPART_TYPE
        {
            set
            {
                if (_SERVERPART_TYPE != value)
                {
                    this._SERVERPART_TYPE = value;
                }
            }
            get
            {
                return _SERVERPART_TYPE;
            }
        }
        /// <summary>
        /// 路段流量基数
        /// </summary>
        [DataMember]
        public int? SECTIONFLOW_NUM
        {
            set
            {
                // The guard checks only for a change; negative or zero counts pass through and are
                // stored as given.
                if (_SECTIONFLOW_NUM != value)
                {
                    this._SECTIONFLOW_NUM = value;
                }
            }
            get
            {
                return _SECTIONFLOW_NUM;
            }
        }
        /// <summary>
        /// 站点流量
        /// </summary>
        [DataMember]
        public int? SERVERPART_FLOW
        {
            set
            {
                if (_SERVERPART_FLOW != value)
                {
                    this._SERVERPART_FLOW = value;
                }
            }
            get
            {
                return _SERVERPART_FLOW;
            }
        }
        /// <summary>
        /// 最低车辆数
        /// </summary>
        [DataMember]
        public int? MINVEHICLE_COUNT
        {
            set
            {
                if (_MINVEHICLE_COUNT != value)
                {
                    this._MINVEHICLE_COUNT = value;
                }
            }
            get
            {
                return _MINVEHICLE_COUNT;
            }
        }
        /// <summary>
        /// 服务区类型排名
        /// </summary>
        [DataMember]
        public short? SERVERPART_TYPERANK
        {
            set
            {
                if (_SERVERPART_TYPERANK != value)
                {
                    this._SERVERPART_TYPERANK = value;
                }
            }
            get
            {
                return _SERVERPART_TYPERANK;
            }
        }
        /// <summary>
        /// 最低车辆数型排名
        /// </summary>
        [DataMember]
        public short? MINVEHICLE_TYPERANK
        {
            set
            {
                if (_MINVEHICLE_TYPERANK != value)
                {
                    this._MINVEHICLE_TYPERANK = value;
                }
            }
            get
            {
                return _MINVEHICLE_TYPERANK;
            }
        }
        /// <summary>
        /// 服务区总体排名
        /// </summary>
        [DataMember]
        public short? SERVERPART_RANK
        {
            set
            {
                if (_SERVERPART_RANK != value)
                {
                    this._SERVERPART_RANK = value;
                }
            }
            get
            {
                return _SERVERPART_RANK;
            }
        }
        /// <summary>
        /// 最低车辆数总体排名
        /// </summary>
        [DataMember]
        public short? MINVEHICLE_RANK
        {
            set
            {
                if (_MINVEHICLE_RANK != value)
                {
                    this._MINVEHICLE_RANK = value;
                }
            }
            get
            {
                return _MINVEHICLE_RANK;
            }
        }
        /// <summary>
        /// 节日期间流量比
        /// </summary>
        [DataMember]
        public double? HOLIDAY_FLOWRATE
        {
            set
            {
                // For double?, NaN is never equal to itself, so assigning NaN when NaN is already
                // stored still passes this test and writes again; the stored value is the same
                // either way.
                if (_HOLIDAY_FLOWRATE != value)
                {
                    this._HOLIDAY_FLOWRATE = value;
                }
            }
            get
            {
                return _HOLIDAY_FLOWRATE;
            }
        }
        /// <summary>
        /// 节日期间流量排名
        /// </summary>
        [DataMember]
        public short? HOLIDAY_RANK
        {
            set
            {
                // Ranks are not checked for uniqueness or order, so two rows can carry the same
                // HOLIDAY_RANK.
                if (_HOLIDAY_RANK != value)
                {
                    this._HOLIDAY_RANK = value;
                }
            }
            get
            {
                return _HOLIDAY_RANK;
            }
        }
        /// <summary>
        /// 统计天数
        /// </summary>
        [DataMember]
        public int? STATISTICS_DAYS
        {
            set
            {
                if (_STATISTICS_DAYS != value)
                {
                    this._STATISTICS_DAYS = value;
                }
            }
            get
            {
                return _STATISTICS_DAYS;
            }
        }
        /// <summary>
        /// 统计起始日期
        /// </summary>
        [DataMember]
        public int? STATISTICS_STARTDATE
        {
            set
            {
                if (_STATISTICS_STARTDATE != value)
                {
                    this._STATISTICS_STARTDATE = value;
                }
            }
            get
            {
                return _STATISTICS_STARTDATE;
            }
        }
        /// <summary>
        /// 统计结束日期
        /// </summary>
        [DataMember]
        public int? STATISTICS_ENDDATE
        {
            set
            {
                if (_STATISTICS_ENDDATE != value)
                {
                    this._STATISTICS_ENDDATE = value;
                }
            }
            get
            {
                return _STATISTICS_ENDDATE;
            }
        }
        /// <summary>
        /// 制定日期
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            set
            {
                // DateTime comparison looks at ticks and ignores Kind, so a value differing only
                // in its DateTimeKind counts as equal, is not stored, and the earlier Kind
                // remains.
                if (_OPERATE_DATE != value)
                {
                    this._OPERATE_DATE = value;
                }
            }
            get
            {
                return _OPERATE_DATE;
            }
        }

        /// <summary>
        /// The three decimal? totals are auto-properties with no change guard and no field in the
        /// list above, but they are serialized through [DataMember] like the rest.
        /// </summary>
        [DataMember]
        /// <summary> 节日车流累积数  </summary>
        public Nullable<decimal> HOLIDAY_TOTALFLOW
        { get; set; }
        [DataMember]
        /// <summary> 总车流累积数  </summary>
        public Nullable<decimal> SERVERPART_TOTALFLOW
        { get; set; }

        /// <summary>
        /// The increase is stored as given; this class does not derive it from HOLIDAY_TOTALFLOW or
        /// SERVERPART_TOTALFLOW.
        /// </summary>
        [DataMember]
        /// <summary> 节假日流量增幅  </summary>
        public Nullable<decimal> HOLIDAY_INCREASE
        { get; set; }


        #endregion Model
    }
}
