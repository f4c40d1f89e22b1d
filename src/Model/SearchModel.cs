// The conditions of a data check (DataVerificationHelper): business type, period and the audit
// state that the caller's role may see.
namespace AlsaRen.Common.Model
{
    public class SearchModel
    {
        public string Business_Type { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public int Treatment_MarkState { get; set; }
    }
}
