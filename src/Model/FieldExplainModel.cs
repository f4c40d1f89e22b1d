/*
 * Describes one field explanation, linked by ExplainType_ID to an ExplainTypeModel and carrying a
 * copy of that type's name; unlike that class, this one stores its date as a string.
 */
namespace AlsaRen.Common.Model
{
    public class FieldExplainModel
    {
        public int? FieldExplain_ID { get; set; }

        public int? ExplainType_ID { get; set; }

        public string FieldExplain_Name { get; set; }

        public string FieldExplain_Field { get; set; }

        public string FieldExplain_Type { get; set; }

        public int? FieldExplain_Index { get; set; }

        public string FieldExplain_Desc { get; set; }

        public string FieldExplain_Date { get; set; }

        public string ExplainType_Name { get; set; }
    }
}
