/*
 * Holds one business type's revenue and logo next to two named revenue figures.
 */
namespace AlsaRen.Common.Model
{
    public class RevenueReportDetils
    {
        public string BusinessType_Name { get; set; }
        public double BusinessType_Revenue { get; set; }
        public string BusinessType_Logo { get; set; }
        /// <summary>
        /// Each S and N pair couples a name string with its own double revenue figure.
        /// </summary>
        public string Serverpart_S { get; set; }
        public double Serverpart_RevenueS { get; set; }
        public string Serverpart_N { get; set; }
        public double Serverpart_RevenueN { get; set; }
        public string Upload_Type { get; set; }
    }
}
