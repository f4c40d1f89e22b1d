// The members of EndaccountModel that the data checks (DataVerificationHelper) read and set: the
// pre-settlement and revenue counts of a shop, and the search fields of the upload check.
namespace AlsaRen.Common.Model
{
    public partial class EndaccountModel
    {
        public int? ServerpartShop_Id { get; set; }
        /// <summary>"1" for a cash settlement row.</summary>
        public string ISCASH { get; set; }
        public string TICKETVARIETY { get; set; }
        public decimal? OVERLINEAMOUNT { get; set; }
        public int Statistics_Result { get; set; }
        public decimal PromissoryData_Count { get; set; }
        public decimal PromissoryData_Amount { get; set; }
        public decimal Revenue_Count { get; set; }
        public decimal Difference_Count { get; set; }
        /// <summary>Search: the check date (yyyy/MM/dd).</summary>
        public string BEGIN_DATE { get; set; }
        /// <summary>Search: 1 both checks, 2 pre-settlement only, 3 final only.</summary>
        public int? Business_Type { get; set; }
    }
}
