/*
 * Groups a batch of evaluation records with the staff member and time that entered them, so one
 * data-contract message can carry many RTMERCHANTSEVALUATION entries under a single operator.
 * DetailList is an auto-property with no initializer, so it stays null until assigned, and readers
 * must allow for that. The scalar setters use the same compare-then-assign pattern as the record
 * class.
 */
namespace AlsaRen.Common.Model
{
    using System;
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    [DataContractAttribute()]
    public class RTMERCHANTSEVALUATIONListModel
    {
        #region 私有成员属性
        private Nullable<int> _STAFF_ID;
        
        private string _STAFF_NAME;
        
        private Nullable<DateTime> _OPERATE_DATE;
        #endregion

        #region 公共属性
        /// <summary>
        /// 评价信息集
        /// </summary>
        [DataMemberAttribute()]
        public List<RTMERCHANTSEVALUATION> DetailList { get; set; }
        /// <summary>
        /// 录入人员ID
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<int> STAFF_ID
        {
            get
            {
                return _STAFF_ID;
            }
            set
            {
                if ((_STAFF_ID != value))
                {
                    _STAFF_ID = value;
                }
            }
        }
        /// <summary>
        /// 录入人员姓名
        /// </summary>
        [DataMemberAttribute()]
        public string STAFF_NAME
        {
            get
            {
                return _STAFF_NAME;
            }
            set
            {
                if ((_STAFF_NAME != value))
                {
                    _STAFF_NAME = value;
                }
            }
        }
        /// <summary>
        /// 录入日期
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<DateTime> OPERATE_DATE
        {
            get
            {
                return _OPERATE_DATE;
            }
            set
            {
                // Writes in only three cases: null to a value, a value to null, or two values
                // whose ticks differ; null to null assigns nothing. DateTime equality ignores
                // Kind, so a UTC value with the same ticks as a stored local value is not written,
                // and the old Kind stays.
                if ((_OPERATE_DATE.HasValue == true && value.HasValue == false)
                    || (_OPERATE_DATE.HasValue == false && value.HasValue == true)
                    || (_OPERATE_DATE.HasValue == true && value.HasValue == true
                    && _OPERATE_DATE.Value != value.Value))
                {
                    _OPERATE_DATE = value;
                }
            }
        }
        #endregion

        public RTMERCHANTSEVALUATIONListModel()
        {
        }
    }




}
