/*
 * Carries one daily revenue split record in a WCF data contract: its IDs, counts, amounts by
 * payment type, state and notes. Each public property wraps its own private field and is marked
 * DataMember. DataContractSerializer therefore exchanges the properties under their exact names,
 * while the unmarked fields stay out of the contract. No setter validates, derives or totals a
 * value, so callers own the consistency between properties, such as between the single ID fields
 * and their string counterparts.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Because the class opts into DataContract, only members marked DataMember are serialized, so
    /// a new property added without that attribute silently stays off the wire.
    /// </summary>
    [DataContract]
    public class REVENUEDAILYSPLITModel
    {
        /// <summary>
        /// Every backing field is nullable or a reference type, so a default instance has every
        /// value null, and an unset amount stays distinguishable from a real zero.
        /// </summary>
        private int? _REVENUEDAILYSPLIT_ID;
        /// <summary>
        /// Dates are kept as strings, not DateTime, so no format is checked here. The single date
        /// and the Start/End pair are independent fields, and nothing enforces that Start precedes
        /// End.
        /// </summary>
        private string _STATISTICS_DATE;
        private string _STATISTICS_DATE_Start;
        private string _STATISTICS_DATE_End;
        private int? _PROVINCE_ID;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private int? _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_IDS;
        private string _SERVERPARTSHOP_NAME;
        /// <summary>
        /// Amounts and TOTAL_COUNT use double?, while the other models in this document use
        /// decimal?. Moving values between them converts to or from binary floating point and can
        /// change the last digits; for example, 0.1 has no exact double form.
        /// </summary>
        private double? _TOTAL_COUNT;
        private int? _TICKET_COUNT;
        private double? _TOTALOFF_AMOUNT;
        private double? _REVENUE_AMOUNT;
        private double? _MOBILEPAY_AMOUNT;
        private double? _CASHPAY_AMOUNT;
        private double? _OTHERPAY_AMOUNT;
        private double? _CIGARETTE_AMOUNT;
        private double? _DIFFERENT_AMOUNT;
        private double? _CORRECT_AMOUNT;
        private double? _ROYALTY_PRICE;
        private double? _SUBROYALTY_PRICE;
        private double? _TICKET_FEE;
        private short? _REVENUEDAILYSPLIT_STATE;
        private DateTime? _RECORD_DATE;
        private string _REVENUEDAILYSPLIT_DESC;

        [DataMember]
        public int? REVENUEDAILYSPLIT_ID { get { return _REVENUEDAILYSPLIT_ID; } set { if (_REVENUEDAILYSPLIT_ID != value) { _REVENUEDAILYSPLIT_ID = value; } } }
        [DataMember]
        public string STATISTICS_DATE { get { return _STATISTICS_DATE; } set { if (_STATISTICS_DATE != value) { _STATISTICS_DATE = value; } } }
        [DataMember]
        public string STATISTICS_DATE_Start { get { return _STATISTICS_DATE_Start; } set { if (_STATISTICS_DATE_Start != value) { _STATISTICS_DATE_Start = value; } } }
        [DataMember]
        public string STATISTICS_DATE_End { get { return _STATISTICS_DATE_End; } set { if (_STATISTICS_DATE_End != value) { _STATISTICS_DATE_End = value; } } }
        [DataMember]
        public int? PROVINCE_ID { get { return _PROVINCE_ID; } set { if (_PROVINCE_ID != value) { _PROVINCE_ID = value; } } }
        [DataMember]
        public int? SERVERPART_ID { get { return _SERVERPART_ID; } set { if (_SERVERPART_ID != value) { _SERVERPART_ID = value; } } }
        [DataMember]
        public string SERVERPART_IDS { get { return _SERVERPART_IDS; } set { if (_SERVERPART_IDS != value) { _SERVERPART_IDS = value; } } }
        [DataMember]
        public int? SERVERPARTSHOP_ID { get { return _SERVERPARTSHOP_ID; } set { if (_SERVERPARTSHOP_ID != value) { _SERVERPARTSHOP_ID = value; } } }
        [DataMember]
        public string SERVERPARTSHOP_IDS { get { return _SERVERPARTSHOP_IDS; } set { if (_SERVERPARTSHOP_IDS != value) { _SERVERPARTSHOP_IDS = value; } } }
        [DataMember]
        public string SERVERPARTSHOP_NAME { get { return _SERVERPARTSHOP_NAME; } set { if (_SERVERPARTSHOP_NAME != value) { _SERVERPARTSHOP_NAME = value; } } }
        [DataMember]
        public double? TOTAL_COUNT { get { return _TOTAL_COUNT; } set { if (_TOTAL_COUNT != value) { _TOTAL_COUNT = value; } } }
        [DataMember]
        public int? TICKET_COUNT { get { return _TICKET_COUNT; } set { if (_TICKET_COUNT != value) { _TICKET_COUNT = value; } } }
        [DataMember]
        public double? TOTALOFF_AMOUNT { get { return _TOTALOFF_AMOUNT; } set { if (_TOTALOFF_AMOUNT != value) { _TOTALOFF_AMOUNT = value; } } }
        [DataMember]
        public double? REVENUE_AMOUNT { get { return _REVENUE_AMOUNT; } set { if (_REVENUE_AMOUNT != value) { _REVENUE_AMOUNT = value; } } }
        [DataMember]
        public double? MOBILEPAY_AMOUNT { get { return _MOBILEPAY_AMOUNT; } set { if (_MOBILEPAY_AMOUNT != value) { _MOBILEPAY_AMOUNT = value; } } }
        [DataMember]
        public double? CASHPAY_AMOUNT { get { return _CASHPAY_AMOUNT; } set { if (_CASHPAY_AMOUNT != value) { _CASHPAY_AMOUNT = value; } } }
        [DataMember]
        public double? OTHERPAY_AMOUNT { get { return _OTHERPAY_AMOUNT; } set { if (_OTHERPAY_AMOUNT != value) { _OTHERPAY_AMOUNT = value; } } }
        [DataMember]
        public double? CIGARETTE_AMOUNT { get { return _CIGARETTE_AMOUNT; } set { if (_CIGARETTE_AMOUNT != value) { _CIGARETTE_AMOUNT = value; } } }
        [DataMember]
        public double? DIFFERENT_AMOUNT { get { return _DIFFERENT_AMOUNT; } set { if (_DIFFERENT_AMOUNT != value) { _DIFFERENT_AMOUNT = value; } } }
        [DataMember]
        public double? CORRECT_AMOUNT { get { return _CORRECT_AMOUNT; } set { if (_CORRECT_AMOUNT != value) { _CORRECT_AMOUNT = value; } } }
        [DataMember]
        public double? ROYALTY_PRICE { get { return _ROYALTY_PRICE; } set { if (_ROYALTY_PRICE != value) { _ROYALTY_PRICE = value; } } }
        [DataMember]
        public double? SUBROYALTY_PRICE { get { return _SUBROYALTY_PRICE; } set { if (_SUBROYALTY_PRICE != value) { _SUBROYALTY_PRICE = value; } } }
        [DataMember]
        public double? TICKET_FEE { get { return _TICKET_FEE; } set { if (_TICKET_FEE != value) { _TICKET_FEE = value; } } }
        [DataMember]
        public short? REVENUEDAILYSPLIT_STATE { get { return _REVENUEDAILYSPLIT_STATE; } set { if (_REVENUEDAILYSPLIT_STATE != value) { _REVENUEDAILYSPLIT_STATE = value; } } }
        /// <summary>
        /// This is the only DateTime in the contract, and it stays null unless a caller sets it.
        /// </summary>
        [DataMember]
        public DateTime? RECORD_DATE { get { return _RECORD_DATE; } set { if (_RECORD_DATE != value) { _RECORD_DATE = value; } } }
        [DataMember]
        public string REVENUEDAILYSPLIT_DESC { get { return _REVENUEDAILYSPLIT_DESC; } set { if (_REVENUEDAILYSPLIT_DESC != value) { _REVENUEDAILYSPLIT_DESC = value; } } }
    }
}
