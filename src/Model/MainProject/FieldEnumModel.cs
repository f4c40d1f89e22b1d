/*
 * Carries one enumeration entry linked by FieldExplain_ID. It holds a name, value, key, index,
 * status, PID, description and date.
 */
using System;

namespace AlsaRen.Common.Model.MainProject
{

    public class FieldEnumModel
    {
        public Nullable<int> FieldEnum_ID { get; set; }
        public Nullable<int> FieldExplain_ID { get; set; }
        public string FieldEnum_Name { get; set; }
        public string FieldEnum_Value { get; set; }
        public string FieldEnum_Key { get; set; }
        /// <summary>
        /// FieldEnum_Index and FieldEnum_Date are not nullable, so an unset entry reads 0 and
        /// DateTime.MinValue.
        /// </summary>
        public int FieldEnum_Index { get; set; }
        public Nullable<int> FieldEnum_Status { get; set; }
        public Nullable<int> FieldEnum_PID { get; set; }
        public string FieldEnum_Desc { get; set; }
        public DateTime FieldEnum_Date { get; set; }

    }
}
