/*
 * Extends the shop fee model with search criteria, so one object carries both the inherited fields
 * and filter values. The added ID-list strings and the separate date pair sit beside the inherited
 * STARTDATE and ENDDATE. This lets a query range be set without overwriting a record's own dates.
 */
using System;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    ///<summary>
    ///合同带出费用管理搜索类
    ///</summary>
    public class SHOPROYALTYSearchModel : SHOPROYALTYModel
    {
        
        #region 搜索条件
        /// <summary>
        /// Each ID list is one string. This class neither splits nor checks it, so its format is
        /// set by whoever builds and reads it.
        /// </summary>
        private string _SHOPROYALTY_IDS;
        private string _BUSINESSPROJECT_IDS;
        private DateTime? _STARTDATESearch;
        private DateTime? _ENDDATESearch;
        /// <summary>
        /// 费用主键PK
        /// </summary>
        [DataMember]
        public string SHOPROYALTY_IDS
        {
            set
            {
                if (_SHOPROYALTY_IDS != value)
                    _SHOPROYALTY_IDS = value;
            }
            get
            {
                return _SHOPROYALTY_IDS;
            }
        }
        /// <summary>
        /// 商业项目主键PK
        /// </summary>
        [DataMember]
        public string BUSINESSPROJECT_IDS
        {
            set
            {
                if (_BUSINESSPROJECT_IDS != value)
                    _BUSINESSPROJECT_IDS = value;
            }
            get
            {
                return _BUSINESSPROJECT_IDS;
            }
        }
        /// <summary>
        /// 起支日期
        /// </summary>
        [DataMember]
        public DateTime? STARTDATESearch
        {
            // The search dates are independent of each other and of the inherited dates, and their
            // order is not checked.
            set
            {
                if (_STARTDATESearch != value)
                    _STARTDATESearch = value;
            }
            get
            {
                return _STARTDATESearch;
            }
        }
        /// <summary>
        /// 止支日期
        /// </summary>
        [DataMember]
        public DateTime? ENDDATESearch
        {
            set
            {
                if (_ENDDATESearch != value)
                    _ENDDATESearch = value;
            }
            get
            {
                return _ENDDATESearch;
            }
        }
        #endregion
    }
}
