/*
 * Carries the values for assigning an audit task: a start time, a staff member's ID and name, a
 * task description, a duration held as text, and a string of IDs. It only holds data in
 * auto-properties with no checks, so nothing here parses STRATTIMES or splits SERVERPARTSHOP_IDS.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 远程指派
    /// </summary>
    public class IssueAuditTasksModel
    {

        /// <summary>
        /// 开始时间
        /// </summary>
        [DataMember]
        public DateTime AUDITTASKS_STARTDATE
        {
            // This is a non-nullable DateTime, so an unset start time reads as DateTime.MinValue
            // rather than null; STAFF_ID likewise defaults to 0.
            get;
            set;
        }

        /// <summary>
        /// 员工ID
        /// </summary>
        [DataMember]
        public int STAFF_ID
        {
            get;
            set;
        }

        /// <summary>
        /// 员工名字
        /// </summary>
        [DataMember]
        public string STAFF_NAME
        {
            get;
            set;
        }

        /// <summary>
        /// 稽核任务描述
        /// </summary>
        [DataMember]
        public string AUDITTASKS_DESC
        {
            get;
            set;
        }

        /// <summary>
        /// 时长
        /// </summary>
        [DataMember]
        public string STRATTIMES
        {
            get;
            set;
        }

        /// <summary>
        /// 营服的ID
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_IDS
        {
            get;
            set;
        }

    }
}
