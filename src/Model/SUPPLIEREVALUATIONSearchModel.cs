/*
 * Carries the filter criteria for querying supplier evaluations: supplier IDs and name, owning
 * unit, province and statistics type. Every member is nullable or a string and the constructor
 * sets nothing, so an unset criterion arrives as null, which a consumer can tell apart from zero.
 * No parsing or validation happens here; SUPPLIER_IDS is kept as a single string and is not split.
 */
namespace AlsaRen.Common.Model
{
    using System;
    using System.Runtime.Serialization;

    [DataContractAttribute()]
    public class SUPPLIEREVALUATIONSearchModel
    {
        #region 私有成员属性
        private string _SUPPLIER_IDS;
        
        private string _SUPPLIER_NAME;
        
        private Nullable<int> _OWNERUNIT_ID;
        
        private Nullable<int> _PROVINCE_CODE;
        
        private string _STATISTICS_TYPE;
        #endregion

        #region 公共属性
        /// <summary>
        /// 供应商ID列表
        /// </summary>
        [DataMemberAttribute()]
        public string SUPPLIER_IDS
        {
            get
            {
                return _SUPPLIER_IDS;
            }
            set
            {
                // String != compares contents, so an empty string does not equal null and is
                // stored. That means "" and null can reach a query as two different criteria.
                if ((_SUPPLIER_IDS != value))
                {
                    _SUPPLIER_IDS = value;
                }
            }
        }
        /// <summary>
        /// 供应商名称
        /// </summary>
        [DataMemberAttribute()]
        public string SUPPLIER_NAME
        {
            get
            {
                return _SUPPLIER_NAME;
            }
            set
            {
                if ((_SUPPLIER_NAME != value))
                {
                    _SUPPLIER_NAME = value;
                }
            }
        }
        /// <summary>
        /// 隶属机构ID
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> OWNERUNIT_ID
        {
            get
            {
                return _OWNERUNIT_ID;
            }
            set
            {
                if ((_OWNERUNIT_ID != value))
                {
                    _OWNERUNIT_ID = value;
                }
            }
        }
        /// <summary>
        /// 供应商所属省份ID
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> PROVINCE_CODE
        {
            get
            {
                return _PROVINCE_CODE;
            }
            set
            {
                if ((_PROVINCE_CODE != value))
                {
                    // Null to null skips the write, while null to 0 counts as a change and stores
                    // 0. Province 0 and "no province" therefore stay distinct.
                    _PROVINCE_CODE = value;
                }
            }
        }
        /// <summary>
        /// 统计类型
        /// </summary>
        [DataMemberAttribute()]
        public string STATISTICS_TYPE
        {
            get
            {
                return _STATISTICS_TYPE;
            }
            set
            {
                // Matches the STATISTICS_TYPE member of SUPPLIEREVALUATIONSumModel in both name
                // and type. No set of allowed values is enforced here.
                if ((_STATISTICS_TYPE != value))
                {
                    _STATISTICS_TYPE = value;
                }
            }
        }
        #endregion

        public SUPPLIEREVALUATIONSearchModel()
        {
        }
    }




}
