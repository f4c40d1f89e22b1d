/*
 * Carries one end-account submission as plain settable properties with no validation;
 * DescriptionDate is text and is never parsed.
 */
namespace AlsaRen.Common.Model
{
    public class SubmitEndaccountModel
    {
        public int TreatmentMarkState { get; set; }
        public int EndaccountId { get; set; }
        public decimal RevenueAmount { get; set; }
        public string DescriptionStaff { get; set; }
        public string DescriptionInfo { get; set; }
        public string DescriptionDate { get; set; }
    }
}
