/*
 * Flat record of a date, ticket code and amount, plus several trade-state and feedback strings,
 * each kept as free text rather than a typed value.
 */
namespace AlsaRen.Common.Model
{
    public class MobilePayDataModel
    {
		
		#region Model
		public string MobilePayDate { get; set; }
        public string TicketCode { get; set; }
        public decimal TicketAmount { get; set; }
        public string FactTradeState { get; set; }
        public string ChannelTradeState { get; set; }
        public string CashierTradeState { get; set; }
        public string CashierFeedBack { get; set; }
        public string OperatorType { get; set; }
		#endregion Model
	}
}
