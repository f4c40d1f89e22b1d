/*
 * Extends the asset-profit record with extra data members for a statistics window, asset code and
 * type, a holiday type set, display names, total area, a per-area average and a linked project
 * with its start and end. Each property wraps a private nullable field. Its setter writes only
 * when the incoming value differs and runs nothing else, so a read returns the last value set.
 * Because both this class and its base carry DataContract, a DataContractSerializer writes the
 * base members first and then these; the private fields themselves are not serialized.
 */
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 资产收益统计-资产区域数据表
    /// </summary>
    [DataContract]
    public class ASSETSPROFITSExtendModel : ASSETSPROFITSModel
    {
        #region ExtendModel
        /// <summary>
        /// Start of the statistics window, kept as int? rather than DateTime, so null means no
        /// start was given.
        /// </summary>
        private int? _Start_DATE;
        /// <summary>
        /// 统计开始时间(年月日)
        /// </summary>		
        [DataMember]
        public int? Start_DATE
        {
            set
            {
                // Lifted != on int?: two nulls count as equal and null against a number counts as
                // different, so the write is skipped only when both sides match.
                if (_Start_DATE != value)
                {
                    _Start_DATE = value;
                }
            }
            get { return _Start_DATE; }
        }
        /// <summary>
        /// Nothing in this class compares this with Start_DATE, so an end before the start is
        /// accepted.
        /// </summary>
        private int? _End_DATE;
        /// <summary>
        /// 统计结束时间(年月日)
        /// </summary>		
        [DataMember]
        public int? End_DATE
        {
            set
            {
                if (_End_DATE != value)
                {
                    _End_DATE = value;
                }
            }
            get { return _End_DATE; }
        }
        /// <summary>
        /// String != compares content, so a different instance with the same characters does not
        /// trigger a write.
        /// </summary>
        private string _PROPERTYASSETS_CODE;
        /// <summary>
        /// 资产编码
        /// </summary>		
        [DataMember]
        public string PROPERTYASSETS_CODE
        {
            set
            {
                if (_PROPERTYASSETS_CODE != value)
                {
                    _PROPERTYASSETS_CODE = value;
                }
            }
            get { return _PROPERTYASSETS_CODE; }
        }
        private short? _PROPERTYASSETS_TYPE;
        /// <summary>
        /// 资产类型
        /// </summary>		
        [DataMember]
        public short? PROPERTYASSETS_TYPE
        {
            set
            {
                if (_PROPERTYASSETS_TYPE != value)
                {
                    _PROPERTYASSETS_TYPE = value;
                }
            }
            get { return _PROPERTYASSETS_TYPE; }
        }
        /// <summary>
        /// Several holiday types carried in one string, unlike the single short? HOLIDAY_TYPE on
        /// the base; this class neither splits nor checks it.
        /// </summary>
        private string _HOLIDAY_TYPE_IDS;
        /// <summary>
        /// 节假日类型集合
        /// </summary>		
        [DataMember]
        public string HOLIDAY_TYPE_IDS
        {
            set
            {
                if (_HOLIDAY_TYPE_IDS != value)
                {
                    _HOLIDAY_TYPE_IDS = value;
                }
            }
            get { return _HOLIDAY_TYPE_IDS; }
        }
        private string _SERVERPART_NAME;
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
        private string _SERVERPARTSHOP_NAME;
        /// <summary>
        /// 经营项目商户名称
        /// </summary>		
        [DataMember]
        public string SERVERPARTSHOP_NAME
        {
            set
            {
                if (_SERVERPARTSHOP_NAME != value)
                {
                    _SERVERPARTSHOP_NAME = value;
                }
            }
            get { return _SERVERPARTSHOP_NAME; }
        }
        private string _BUSINESS_TRADENAME;
        /// <summary>
        /// 商户所属行业
        /// </summary>		
        [DataMember]
        public string BUSINESS_TRADENAME
        {
            set
            {
                if (_BUSINESS_TRADENAME != value)
                {
                    _BUSINESS_TRADENAME = value;
                }
            }
            get { return _BUSINESS_TRADENAME; }
        }
        private double? _TOTAL_AREA;
        /// <summary>
        /// 总面积
        /// </summary>		
        [DataMember]
        public double? TOTAL_AREA
        {
            set
            {
                if (_TOTAL_AREA != value)
                {
                    _TOTAL_AREA = value;
                }
            }
            get { return _TOTAL_AREA; }
        }
        /// <summary>
        /// Stored, not derived: nothing here divides a revenue figure by TOTAL_AREA, so a zero or
        /// null area does not change what this returns.
        /// </summary>
        private double? _AVG_PROFIT;
        /// <summary>
        /// 平均单位面积效益
        /// </summary>		
        [DataMember]
        public double? AVG_PROFIT
        {
            set
            {
                if (_AVG_PROFIT != value)
                {
                    _AVG_PROFIT = value;
                }
            }
            get { return _AVG_PROFIT; }
        }
        private int? _BUSINESSPROJECT_ID;
        /// <summary>
        /// 大客项目ID
        /// </summary>		
        [DataMember]
        public int? BUSINESSPROJECT_ID
        {
            set
            {
                if (_BUSINESSPROJECT_ID != value)
                {
                    _BUSINESSPROJECT_ID = value;
                }
            }
            get { return _BUSINESSPROJECT_ID; }
        }
        private string _BUSINESSPROJECT_NAME;
        /// <summary>
        /// 大客项目名称
        /// </summary>		
        [DataMember]
        public string BUSINESSPROJECT_NAME
        {
            set
            {
                if (_BUSINESSPROJECT_NAME != value)
                {
                    _BUSINESSPROJECT_NAME = value;
                }
            }
            get { return _BUSINESSPROJECT_NAME; }
        }
        /// <summary>
        /// Project start and end are strings, unlike the int? Start_DATE and End_DATE, so no date
        /// parsing or ordering check happens on them.
        /// </summary>
        private string _PROJECT_STARTDATE;
        /// <summary>
        /// 项目开始日期
        /// </summary>		
        [DataMember]
        public string PROJECT_STARTDATE
        {
            set
            {
                if (_PROJECT_STARTDATE != value)
                {
                    _PROJECT_STARTDATE = value;
                }
            }
            get { return _PROJECT_STARTDATE; }
        }
        private string _PROJECT_ENDDATE;
        /// <summary>
        /// 项目截止时间
        /// </summary>		
        [DataMember]
        public string PROJECT_ENDDATE
        {
            set
            {
                if (_PROJECT_ENDDATE != value)
                {
                    _PROJECT_ENDDATE = value;
                }
            }
            get { return _PROJECT_ENDDATE; }
        }
        #endregion ExtendModel


        /// <summary>
        /// Sets nothing, so every field starts null; DataContractSerializer does not call this
        /// constructor when deserializing, so setup added here would not run for deserialized
        /// instances.
        /// </summary>
        public ASSETSPROFITSExtendModel()
        {
        }


    }
}
