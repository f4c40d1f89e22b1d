/*
 * Describes one remote audit task as listed: how many business types it covers, when it started
 * and how long it ran, who operated it and when, and its description and ID. All the numbers and
 * dates are nullable, and nothing is computed or validated here.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 远程稽核
    /// </summary>
    public class RemoteAuditModel
    {

        /// <summary>
        /// 覆盖总数
        /// </summary>
        [DataMember]
        public Decimal? BusinessTypeCount
        {
            get;
            set;
        }

        /// <summary>
        /// 稽核开始时间
        /// </summary>
        [DataMember]
        public DateTime? AuditTasksStartDate
        {
            get;
            set;
        }

        /// <summary>
        /// 开始稽核时长（秒）
        /// </summary>
        [DataMember]
        public Decimal? StratTime
        {
            get;
            set;
        }

        /// <summary>
        /// 帐号（员工）
        /// </summary>
        [DataMember]
        public string StaffName
        {
            get;
            set;
        }

        /// <summary>
        /// 操作时间
        /// </summary>
        [DataMember]
        public DateTime? OperateDate
        {
            get;
            set;
        }

        /// <summary>
        /// 异常描述
        /// </summary>
        [DataMember]
        public string AuditTasksDesc
        {
            get;
            set;
        }

        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public string AuditTasksId
        {
            // The ID is held as a string, so it compares and sorts as text; "10" orders before
            // "9".
            get;
            set;
        }

    }
}
