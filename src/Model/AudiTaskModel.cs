/*
 * Holds one audit task record as plain settable properties, with no serialization attributes and
 * no checks on dates, times or state.
 */
using System;

namespace AlsaRen.Common.Model
{
    public class AudiTaskModel
    {
        #region Model
        public int AuditTask_ID
        {
            set;
            get;
        }
        public DateTime? AuditTask_StartDate
        {
            set;
            get;
        }
        public DateTime? AuditTask_EndDate
        {
            set;
            get;
        }
        /// <summary>
        /// Unset start time reads 0, while AuditTask_EndTime, being nullable, reads null until
        /// assigned.
        /// </summary>
        public int AuditTask_StartTime
        {
            set;
            get;
        }
        public int? AuditTask_EndTime
        {
            set;
            get;
        }
        public int AuditTask_State
        {
            set;
            get;
        }
        public DateTime? Operate_Date
        {
            set;
            get;
        }
        #endregion Model

    }

}
