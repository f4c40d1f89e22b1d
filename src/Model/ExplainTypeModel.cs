/*
 * Describes one explanation category; the IDs are nullable, but ExplainType_Date is a plain
 * DateTime that reads as DateTime.MinValue if it is never set.
 */
using System;

namespace AlsaRen.Common.Model
{
    public class ExplainTypeModel
    {
        public int? ExplainType_ID { get; set; }

        public string ExplainType_Name { get; set; }

        public int? ExplainType_Index { get; set; }

        public int? ExplainType_PID { get; set; }

        public string ExplainType_Desc { get; set; }

        public DateTime ExplainType_Date { get; set; }
    }
}
