/*
 * Holds one row of a checkpoint origin breakdown as a data contract: a site, a vehicle type, a
 * province name and plate prefix, a vehicle count against a total, a rank, and data-type and
 * holiday-type codes, each with a companion combined string. Every value is a nullable private
 * field behind a [DataMember] property. Its setter writes only when the new value differs and has
 * no other effect. The class does no parsing or arithmetic: VEHICLE_COUNT is not compared with
 * VEHICLE_TOTALCOUNT, and the combined strings are not linked to their single-value fields.
 */
using System;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    ///<summary>
    ///实体类EAlmetra.Common.Model.BAYONETOAANALYSIS。(属性说明自动提取数据库字段的描述信息)
    ///</summary>
    [DataContract]
    public class BAYONETOAANALYSISModel
    {
        #region Model
        private int? _BAYONETOAANALYSIS_ID;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private string _SERVERPART_NAME;
        /// <summary>
        /// Vehicle type is a string although its summary lists numeric codes, so comparisons must
        /// use the string form, such as "1" rather than 1.
        /// </summary>
        private string _VEHICLE_TYPE;
        private string _PROVINCE_NAME;
        /// <summary>
        /// Plate prefix text; nothing here checks it against PROVINCE_NAME.
        /// </summary>
        private string _LICENSE_PLATE;
        /// <summary>
        /// Count and total are both int?; a share such as 20 of 400 vehicles, 5 percent, has to be
        /// computed by the caller, who must also handle a null or zero total.
        /// </summary>
        private int? _VEHICLE_COUNT;
        private int? _VEHICLE_TOTALCOUNT;
        /// <summary>
        /// Rank and the two type codes are short?; the codes listed in their summaries are not
        /// enforced, so any short value is accepted.
        /// </summary>
        private short? _RANK_NUM;
        private short? _DATA_TYPE;
        /// <summary>
        /// Each combined string sits next to its single code, DATA_TYPES beside DATA_TYPE for
        /// example, and is stored as given without being split.
        /// </summary>
        private string _DATA_TYPES;
        private short? _HOLIDAY_TYPE;
        private string _HOLIDAY_TYPES;
        private DateTime? _OPERATE_DATE;
        /// <summary>
        /// Members are serialized only through these [DataMember] properties; with no Order set,
        /// DataContractSerializer writes them in alphabetical order rather than declaration order.
        /// </summary>
        [DataMember]
        public int? BAYONETOAANALYSIS_ID
        {
            set
            {
                // Setter guard uses lifted != on int?, so storing null over null or 7 over 7 is
                // skipped; the stored result matches a plain assignment.
                if (_BAYONETOAANALYSIS_ID != value)
                {
                    this._BAYONETOAANALYSIS_ID = value;

                }
            }
            get
            {
                return _BAYONETOAANALYSIS_ID;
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
        /// 类型1：货车，非货车2：大车，3：小车
        /// </summary>
        [DataMember]
        public string VEHICLE_TYPE
        {
            set
            {
                // String != compares content ordinally, so "1" and " 1" count as different and
                // each gets stored as written.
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
        /// 省份名称（注：如果没有车牌特征值提取出的省份名称，就是区域）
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
        /// 如沪A,沪B,沪C,沪D,沪E,沪F,沪K,沪N,沪G,沪Z,沪U,沪H,沪AF,沪BF,沪CF,沪DF,沪ADF,沪AFF
        /// </summary>
        [DataMember]
        public string LICENSE_PLATE
        {
            set
            {
                if (_LICENSE_PLATE != value)
                {
                    this._LICENSE_PLATE = value;
                }
            }
            get
            {
                return _LICENSE_PLATE;
            }
        }
        /// <summary>
        /// 车辆数（（人工智能）前20车辆数）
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
        /// 总车辆数
        /// </summary>
        [DataMember]
        public int? VEHICLE_TOTALCOUNT
        {
            set
            {
                if (_VEHICLE_TOTALCOUNT != value)
                {
                    this._VEHICLE_TOTALCOUNT = value;
                }
            }
            get
            {
                return _VEHICLE_TOTALCOUNT;
            }
        }
        /// <summary>
        /// 位次
        /// </summary>
        [DataMember]
        public short? RANK_NUM
        {
            set
            {
                if (_RANK_NUM != value)
                {
                    this._RANK_NUM = value;
                }
            }
            get
            {
                return _RANK_NUM;
            }
        }
        /// <summary>
        /// 数据类型(1、省市区 2、车辆类型)
        /// </summary>
        [DataMember]
        public short? DATA_TYPE
        {
            set
            {
                if (_DATA_TYPE != value)
                {
                    this._DATA_TYPE = value;
                }
            }
            get
            {
                return _DATA_TYPE;
            }
        }
        /// <summary>
        /// 数据类型组合
        /// </summary>
        [DataMember]
        public string DATA_TYPES
        {
            set
            {
                if (_DATA_TYPES != value)
                {
                    this._DATA_TYPES = value;
                }
            }
            get
            {
                return _DATA_TYPES;
            }
        }
        /// <summary>
        /// 节假日类型(0、工作日 1、节日假期)
        /// </summary>
        [DataMember]
        public short? HOLIDAY_TYPE
        {
            set
            {
                // An out-of-list code such as 5 passes this guard and is stored as is.
                if (_HOLIDAY_TYPE != value)
                {
                    this._HOLIDAY_TYPE = value;
                }
            }
            get
            {
                return _HOLIDAY_TYPE;
            }
        }
        /// <summary>
        /// 节假日类型组合
        /// </summary>
        [DataMember]
        public string HOLIDAY_TYPES
        {
            set
            {
                if (_HOLIDAY_TYPES != value)
                {
                    this._HOLIDAY_TYPES = value;
                }
            }
            get
            {
                return _HOLIDAY_TYPES;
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
                // DateTime equality ignores DateTimeKind, so a Utc value with the same ticks as a
                // stored Local value is skipped and the old Kind remains.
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
        #endregion Model
    }
}
