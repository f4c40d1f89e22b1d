/*
 * Defines two data-holder classes in the AlsaRen.Common.Model namespace. The first holds one
 * account warning row: project, region, location, shop and merchant identifiers, contract-period
 * dates and many financial figures. The second holds one remark tied to a row of a named table.
 * Neither class computes, checks or derives anything. Every value is assigned from outside and
 * read back unchanged, so ratios, profits and progress figures arrive already worked out. Mapped
 * columns use private backing fields behind properties marked DataMember. Each setter writes only
 * when the new value differs, and the classes share no static or cross-instance state.
 */
using System.Runtime.Serialization;


namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Holds one warning row as mostly nullable values, so a column with no data stays null rather
    /// than turning into 0. No member reads another, so related fields such as RENTFEE and
    /// MINTURNOVER, or the start and end dates, can disagree without complaint.
    /// </summary>
    public class AccountWarningModel
    {

        #region Model
        /// <summary>
        /// Every backing field starts as null until its setter runs. The nullable int, short and
        /// decimal types let a row tell "no value" apart from a real 0.
        /// </summary>
        private int? _BUSINESSPROJECT_ID;
        private string _BUSINESSPROJECT_NAME;
        private int? _SPREGIONTYPE_ID;
        private string _SPREGIONTYPE_NAME;
        private int? _SERVERPART_ID;
        private string _SERVERPART_NAME;
        /// <summary>
        /// Unlike the other identifiers, SERVERPARTSHOP_ID is typed as string. It is stored and
        /// compared as text, and no numeric range applies to it.
        /// </summary>
        private string _SERVERPARTSHOP_ID;
        private string _SERVERPARTSHOP_NAME;
        private int? _BUSINESS_STATE;
        private int? _BUSINESS_TRADE;
        private int? _MERCHANTS_ID;
        private string _MERCHANTS_NAME;
        /// <summary>
        /// The date fields here and further down are plain strings with no parsing or format check.
        /// Their validity and sort order depend entirely on the text the caller assigns.
        /// </summary>
        private string _PROJECT_STARTDATE;
        private string _PROJECT_ENDDATE;
        private decimal? _GUARANTEE_PRICE;
        private int? _BUSINESS_TYPE;
        private int? _SETTLEMENT_MODES;
        private string _BUSINESS_PERIOD;
        /// <summary>
        /// PERIOD_INDEX is a short, so it accepts -32768 to 32767. Nothing ties it to the free-text
        /// BUSINESS_PERIOD beside it.
        /// </summary>
        private short? _PERIOD_INDEX;
        private string _STARTDATE;
        private string _ENDDATE;
        private decimal? _RENTFEE;
        private decimal? _MINTURNOVER;
        /// <summary>
        /// Ratio and rate fields are stored exactly as given, with no range check or scaling, so
        /// 0.15 and 15 are both accepted and kept as is.
        /// </summary>
        private decimal? _GUARANTEERATIO;
        private decimal? _ACTUAL_RATIO;
        private decimal? _COMMISSION_RATIO;
        private decimal? _REVENUE_AMOUNT;
        private decimal? _COST_AMOUNT;
        private decimal? _ROYALTY_PRICE;
        private decimal? _ROYALTY_THEORY;
        private decimal? _SUBROYALTY_THEORY;
        private decimal? _PROFIT_AMOUNT;
        private decimal? _PROFIT_RATE;
        private decimal? _PROFIT_SD;
        private decimal? _PROFIT_AVG;
        private decimal? _COST_RATE;
        /// <summary>
        /// MONTH_COUNT and LABOURS_COUNT are decimal rather than integer, so fractional counts such
        /// as 2.5 are kept without rounding.
        /// </summary>
        private decimal? _MONTH_COUNT;
        private decimal? _LABOURS_COUNT;
        private decimal? _LABOURS_WAGE;
        private decimal? _DEPRECIATION_EXPENSE;
        private int? _DEPRECIATION_YEAR;
        private decimal? _OTHER_EXPENSE;
        /// <summary>
        /// WARNING_TYPE is a bare int with no enumeration in this file. Any mapping from a number
        /// to a kind of warning lives outside this class, and WARNING_CONTENT is not derived from
        /// it.
        /// </summary>
        private int? _WARNING_TYPE;
        private string _WARNING_CONTENT;
        private int? _TICKET_COUNT;
        private decimal? _CA_COST;
        private string _BUSINESS_STARTDATE;
        private string _BUSINESS_ENDDATE;

        /// <summary>
        /// A parameterless DataMember uses the property name as the serialized member name, with
        /// IsRequired false and default emission, so renaming a property changes the wire name.
        /// </summary>
        [DataMember()]
        public int? BUSINESSPROJECT_ID
        {
            get { return this._BUSINESSPROJECT_ID; }
            // The guard uses lifted nullable comparison. With the field at 5, assigning null gives
            // 5 != null, which is true, so the field becomes null. With the field null, assigning
            // null gives false and the write is skipped. No event is raised either way, so the
            // effect matches a plain assignment.
            set { if ((this._BUSINESSPROJECT_ID != value)) this._BUSINESSPROJECT_ID = value; }
        }

        [DataMember()]
        public string BUSINESSPROJECT_NAME
        {
            get { return this._BUSINESSPROJECT_NAME; }
            // For strings, != compares text ordinally. Assigning "A" over "a" writes, while
            // assigning equal text held in a different string instance is skipped.
            set { if ((this._BUSINESSPROJECT_NAME != value)) this._BUSINESSPROJECT_NAME = value; }
        }

        [DataMember()]
        public int? SPREGIONTYPE_ID
        {
            get { return this._SPREGIONTYPE_ID; }
            set { if ((this._SPREGIONTYPE_ID != value)) this._SPREGIONTYPE_ID = value; }
        }

        [DataMember()]
        public string SPREGIONTYPE_NAME
        {
            get { return this._SPREGIONTYPE_NAME; }
            set { if ((this._SPREGIONTYPE_NAME != value)) this._SPREGIONTYPE_NAME = value; }
        }

        [DataMember()]
        public int? SERVERPART_ID
        {
            get { return this._SERVERPART_ID; }
            set { if ((this._SERVERPART_ID != value)) this._SERVERPART_ID = value; }
        }

        [DataMember()]
        public string SERVERPART_NAME
        {
            get { return this._SERVERPART_NAME; }
            set { if ((this._SERVERPART_NAME != value)) this._SERVERPART_NAME = value; }
        }

        [DataMember()]
        public string SERVERPARTSHOP_ID
        {
            get { return this._SERVERPARTSHOP_ID; }
            set { if ((this._SERVERPARTSHOP_ID != value)) this._SERVERPARTSHOP_ID = value; }
        }

        [DataMember()]
        public string SERVERPARTSHOP_NAME
        {
            get { return this._SERVERPARTSHOP_NAME; }
            set { if ((this._SERVERPARTSHOP_NAME != value)) this._SERVERPARTSHOP_NAME = value; }
        }

        [DataMember()]
        public int? BUSINESS_STATE
        {
            get { return this._BUSINESS_STATE; }
            set { if ((this._BUSINESS_STATE != value)) this._BUSINESS_STATE = value; }
        }

        [DataMember()]
        public int? BUSINESS_TRADE
        {
            get { return this._BUSINESS_TRADE; }
            set { if ((this._BUSINESS_TRADE != value)) this._BUSINESS_TRADE = value; }
        }

        [DataMember()]
        public int? MERCHANTS_ID
        {
            get { return this._MERCHANTS_ID; }
            set { if ((this._MERCHANTS_ID != value)) this._MERCHANTS_ID = value; }
        }

        [DataMember()]
        public string MERCHANTS_NAME
        {
            get { return this._MERCHANTS_NAME; }
            set { if ((this._MERCHANTS_NAME != value)) this._MERCHANTS_NAME = value; }
        }

        [DataMember()]
        public string PROJECT_STARTDATE
        {
            get { return this._PROJECT_STARTDATE; }
            // PROJECT_STARTDATE and PROJECT_ENDDATE are kept separately from STARTDATE/ENDDATE and
            // BUSINESS_STARTDATE/BUSINESS_ENDDATE. No code here copies one pair into another.
            set { if ((this._PROJECT_STARTDATE != value)) this._PROJECT_STARTDATE = value; }
        }

        [DataMember()]
        public string PROJECT_ENDDATE
        {
            get { return this._PROJECT_ENDDATE; }
            set { if ((this._PROJECT_ENDDATE != value)) this._PROJECT_ENDDATE = value; }
        }

        [DataMember()]
        public decimal? GUARANTEE_PRICE
        {
            get { return this._GUARANTEE_PRICE; }
            set { if ((this._GUARANTEE_PRICE != value)) this._GUARANTEE_PRICE = value; }
        }

        [DataMember()]
        public int? BUSINESS_TYPE
        {
            get { return this._BUSINESS_TYPE; }
            set { if ((this._BUSINESS_TYPE != value)) this._BUSINESS_TYPE = value; }
        }

        [DataMember()]
        public int? SETTLEMENT_MODES
        {
            get { return this._SETTLEMENT_MODES; }
            set { if ((this._SETTLEMENT_MODES != value)) this._SETTLEMENT_MODES = value; }
        }

        [DataMember()]
        public string BUSINESS_PERIOD
        {
            get { return this._BUSINESS_PERIOD; }
            set { if ((this._BUSINESS_PERIOD != value)) this._BUSINESS_PERIOD = value; }
        }

        [DataMember()]
        public short? PERIOD_INDEX
        {
            get { return this._PERIOD_INDEX; }
            // short? compares with the same lifted semantics as the int? setters, so null and 0
            // count as different values and swapping one for the other is written.
            set { if ((this._PERIOD_INDEX != value)) this._PERIOD_INDEX = value; }
        }

        [DataMember()]
        public string STARTDATE
        {
            get { return this._STARTDATE; }
            set { if ((this._STARTDATE != value)) this._STARTDATE = value; }
        }

        [DataMember()]
        public string ENDDATE
        {
            get { return this._ENDDATE; }
            set { if ((this._ENDDATE != value)) this._ENDDATE = value; }
        }

        [DataMember()]
        public decimal? RENTFEE
        {
            get { return this._RENTFEE; }
            set { if ((this._RENTFEE != value)) this._RENTFEE = value; }
        }

        [DataMember()]
        public decimal? MINTURNOVER
        {
            get { return this._MINTURNOVER; }
            set { if ((this._MINTURNOVER != value)) this._MINTURNOVER = value; }
        }

        [DataMember()]
        public decimal? GUARANTEERATIO
        {
            get { return this._GUARANTEERATIO; }
            set { if ((this._GUARANTEERATIO != value)) this._GUARANTEERATIO = value; }
        }

        [DataMember()]
        public decimal? ACTUAL_RATIO
        {
            get { return this._ACTUAL_RATIO; }
            set { if ((this._ACTUAL_RATIO != value)) this._ACTUAL_RATIO = value; }
        }

        [DataMember()]
        public decimal? COMMISSION_RATIO
        {
            get { return this._COMMISSION_RATIO; }
            set { if ((this._COMMISSION_RATIO != value)) this._COMMISSION_RATIO = value; }
        }

        [DataMember()]
        public decimal? REVENUE_AMOUNT
        {
            get { return this._REVENUE_AMOUNT; }
            set { if ((this._REVENUE_AMOUNT != value)) this._REVENUE_AMOUNT = value; }
        }

        [DataMember()]
        public decimal? COST_AMOUNT
        {
            get { return this._COST_AMOUNT; }
            set { if ((this._COST_AMOUNT != value)) this._COST_AMOUNT = value; }
        }

        [DataMember()]
        public decimal? ROYALTY_PRICE
        {
            get { return this._ROYALTY_PRICE; }
            set { if ((this._ROYALTY_PRICE != value)) this._ROYALTY_PRICE = value; }
        }

        [DataMember()]
        public decimal? ROYALTY_THEORY
        {
            get { return this._ROYALTY_THEORY; }
            set { if ((this._ROYALTY_THEORY != value)) this._ROYALTY_THEORY = value; }
        }

        [DataMember()]
        public decimal? SUBROYALTY_THEORY
        {
            get { return this._SUBROYALTY_THEORY; }
            set { if ((this._SUBROYALTY_THEORY != value)) this._SUBROYALTY_THEORY = value; }
        }

        [DataMember()]
        public decimal? PROFIT_AMOUNT
        {
            get { return this._PROFIT_AMOUNT; }
            set { if ((this._PROFIT_AMOUNT != value)) this._PROFIT_AMOUNT = value; }
        }

        [DataMember()]
        public decimal? PROFIT_RATE
        {
            get { return this._PROFIT_RATE; }
            set { if ((this._PROFIT_RATE != value)) this._PROFIT_RATE = value; }
        }

        [DataMember()]
        public decimal? PROFIT_SD
        {
            get { return this._PROFIT_SD; }
            set { if ((this._PROFIT_SD != value)) this._PROFIT_SD = value; }
        }

        [DataMember()]
        public decimal? PROFIT_AVG
        {
            get { return this._PROFIT_AVG; }
            set { if ((this._PROFIT_AVG != value)) this._PROFIT_AVG = value; }
        }

        [DataMember()]
        public decimal? COST_RATE
        {
            get { return this._COST_RATE; }
            set { if ((this._COST_RATE != value)) this._COST_RATE = value; }
        }

        [DataMember()]
        public decimal? MONTH_COUNT
        {
            get { return this._MONTH_COUNT; }
            // Because MONTH_COUNT is decimal, an assigned value such as 12.0 equals 12 and would
            // be skipped if 12 is already stored. Decimal equality ignores trailing zeros even
            // though the stored scale can differ.
            set { if ((this._MONTH_COUNT != value)) this._MONTH_COUNT = value; }
        }

        [DataMember()]
        public decimal? LABOURS_COUNT
        {
            get { return this._LABOURS_COUNT; }
            set { if ((this._LABOURS_COUNT != value)) this._LABOURS_COUNT = value; }
        }

        [DataMember()]
        public decimal? LABOURS_WAGE
        {
            get { return this._LABOURS_WAGE; }
            set { if ((this._LABOURS_WAGE != value)) this._LABOURS_WAGE = value; }
        }

        [DataMember()]
        public decimal? DEPRECIATION_EXPENSE
        {
            get { return this._DEPRECIATION_EXPENSE; }
            set { if ((this._DEPRECIATION_EXPENSE != value)) this._DEPRECIATION_EXPENSE = value; }
        }

        [DataMember()]
        public int? DEPRECIATION_YEAR
        {
            get { return this._DEPRECIATION_YEAR; }
            // DEPRECIATION_YEAR is an int? while DEPRECIATION_EXPENSE is a decimal. Nothing here
            // spreads the expense over the years; any such split is left to the caller.
            set { if ((this._DEPRECIATION_YEAR != value)) this._DEPRECIATION_YEAR = value; }
        }

        [DataMember()]
        public decimal? OTHER_EXPENSE
        {
            get { return this._OTHER_EXPENSE; }
            set { if ((this._OTHER_EXPENSE != value)) this._OTHER_EXPENSE = value; }
        }

        [DataMember()]
        public int? WARNING_TYPE
        {
            get { return this._WARNING_TYPE; }
            set { if ((this._WARNING_TYPE != value)) this._WARNING_TYPE = value; }
        }

        [DataMember()]
        public string WARNING_CONTENT
        {
            get { return this._WARNING_CONTENT; }
            set { if ((this._WARNING_CONTENT != value)) this._WARNING_CONTENT = value; }
        }

        [DataMember()]
        public int? TICKET_COUNT
        {
            get { return this._TICKET_COUNT; }
            // TICKET_COUNT is an int?, so it accepts only whole numbers, unlike the decimal labour
            // and month counts above.
            set { if ((this._TICKET_COUNT != value)) this._TICKET_COUNT = value; }
        }

        [DataMember()]
        public decimal? CA_COST
        {
            get { return this._CA_COST; }
            set { if ((this._CA_COST != value)) this._CA_COST = value; }
        }

        [DataMember()]
        public string BUSINESS_STARTDATE
        {
            get { return this._BUSINESS_STARTDATE; }
            // BUSINESS_STARTDATE and BUSINESS_ENDDATE are strings like the other dates, so an end
            // earlier than the start is accepted.
            set { if ((this._BUSINESS_STARTDATE != value)) this._BUSINESS_STARTDATE = value; }
        }

        [DataMember()]
        public string BUSINESS_ENDDATE
        {
            get { return this._BUSINESS_ENDDATE; }
            set { if ((this._BUSINESS_ENDDATE != value)) this._BUSINESS_ENDDATE = value; }
        }


        /// <summary>
        /// 品牌ICO
        /// </summary>
        public string Brand_ICO { get; set; }

        /// <summary>
        /// MERCHANTS_ID_Encrypted is an auto-property with no DataMember and no link to
        /// MERCHANTS_ID. Setting the numeric id never fills it in, so both must be assigned
        /// separately.
        /// </summary>
        public string MERCHANTS_ID_Encrypted { get; set; }

        /// <summary>
        /// 项目进度
        /// </summary>
        public decimal? ProjectProgress { get; set; }

        /// <summary>
        /// 回报进度
        /// </summary>
        public decimal? PaymentProgress { get; set; }

        #endregion
    }

    /// <summary>
    /// Because this class carries DataContract, serialization is opt-in: only members marked
    /// DataMember are written or read by the data contract serializer. Any property added without
    /// the mark is left out.
    /// </summary>
    [DataContract]
    public class REMARKSModel
    {
        #region Model
        /// <summary>
        /// Together, TABLE_NAME and TABLE_ID point a remark at a row in some table. Nothing here
        /// checks that the name or id refers to anything, and both may be null.
        /// </summary>
        private int? _REMARKS_ID;
        private int? _TABLE_ID;
        private string _TABLE_NAME;
        private string _REMARKS_CONTENT;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        /// <summary>
        /// OPERATE_DATE is free text, so the order of remarks by this field follows string
        /// comparison rather than date comparison unless callers keep a sortable format.
        /// </summary>
        private string _OPERATE_DATE;
        private short? _REMARKS_STATUS;

        [DataMember()]
        public int? REMARKS_ID
        {
            get { return this._REMARKS_ID; }
            // Like the setters above, this assigns only when the value differs. With the field at
            // 3, assigning 3 is skipped, and assigning null or 4 overwrites it.
            set { if ((this._REMARKS_ID != value)) this._REMARKS_ID = value; }
        }

        [DataMember()]
        public int? TABLE_ID
        {
            get { return this._TABLE_ID; }
            set { if ((this._TABLE_ID != value)) this._TABLE_ID = value; }
        }

        [DataMember()]
        public string TABLE_NAME
        {
            get { return this._TABLE_NAME; }
            set { if ((this._TABLE_NAME != value)) this._TABLE_NAME = value; }
        }

        [DataMember()]
        public string REMARKS_CONTENT
        {
            get { return this._REMARKS_CONTENT; }
            // REMARKS_CONTENT has no length limit or trimming here, so the empty string and null
            // are kept as distinct values.
            set { if ((this._REMARKS_CONTENT != value)) this._REMARKS_CONTENT = value; }
        }

        [DataMember()]
        public int? STAFF_ID
        {
            get { return this._STAFF_ID; }
            // STAFF_ID and STAFF_NAME are set independently, so a remark can carry a name whose id
            // is null or does not match it.
            set { if ((this._STAFF_ID != value)) this._STAFF_ID = value; }
        }

        [DataMember()]
        public string STAFF_NAME
        {
            get { return this._STAFF_NAME; }
            set { if ((this._STAFF_NAME != value)) this._STAFF_NAME = value; }
        }

        [DataMember()]
        public string OPERATE_DATE
        {
            get { return this._OPERATE_DATE; }
            set { if ((this._OPERATE_DATE != value)) this._OPERATE_DATE = value; }
        }

        [DataMember()]
        public short? REMARKS_STATUS
        {
            get { return this._REMARKS_STATUS; }
            // REMARKS_STATUS is a short? whose meanings are defined nowhere in this file. Null and
            // 0 are kept distinct and either may be stored.
            set { if ((this._REMARKS_STATUS != value)) this._REMARKS_STATUS = value; }
        }

        #endregion
    }
}
