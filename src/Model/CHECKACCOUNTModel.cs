/*
 * Carries one account-check record as a data contract. Almost every member is a nullable field
 * behind a property whose setter stores the incoming value only when it differs from the current
 * one; one flag is an automatic property with no such guard. No member reads or changes another,
 * so the totals, payment amounts, difference, replenish amount and error rate are stored exactly
 * as set, and nothing here derives or reconciles them. A new instance starts with every member
 * null, and serialization covers only the DataMember properties.
 */
using System;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// No member sets Order, so members are written alphabetically by property name. Any member
    /// missing from the input is left null on read, since none is marked required.
    /// </summary>
    [DataContract]
    public class CHECKACCOUNTModel
    {
        /// <summary>
        /// Nullable, so an absent identifier is null rather than 0. Because null != 0 is true under
        /// lifted comparison, setting 0 on a new instance stores it.
        /// </summary>
        private int? _CHECKACCOUNT_ID;
        [DataMember]
        public int? CHECKACCOUNT_ID
        {
            set
            {
                if (this._CHECKACCOUNT_ID != value)
                {
                    this._CHECKACCOUNT_ID = value;
                }
            }
            get { return _CHECKACCOUNT_ID; }
        }
        /// <summary>
        /// A plain string with no parsing or splitting here; whatever text the caller supplies,
        /// including an empty string, is stored and serialized unchanged.
        /// </summary>
        private string _SPREGIONTYPE_IDS;
        [DataMember]
        public string SPREGIONTYPE_IDS
        {
            set
            {
                if (this._SPREGIONTYPE_IDS != value)
                {
                    this._SPREGIONTYPE_IDS = value;
                }
            }
            get { return _SPREGIONTYPE_IDS; }
        }
        private int? _SERVERPART_ID;
        [DataMember]
        public int? SERVERPART_ID
        {
            set
            {
                if (this._SERVERPART_ID != value)
                {
                    this._SERVERPART_ID = value;
                }
            }
            get { return _SERVERPART_ID; }
        }
        /// <summary>
        /// Held next to the int SERVERPART_ID with no link between them: setting one never changes
        /// the other, and nothing checks that they agree.
        /// </summary>
        private string _SERVERPART_IDS;
        [DataMember]
        public string SERVERPART_IDS
        {
            // Here the getter comes before the setter. Accessor order has no effect on behaviour
            // or on serialization.
            get
            {
                return _SERVERPART_IDS;
            }
            set
            {
                if (this._SERVERPART_IDS != value)
                {
                    this._SERVERPART_IDS = value;
                }
            }
        }
        private string _SERVERPARTCODE;
        [DataMember]
        public string SERVERPARTCODE
        {
            set
            {
                if (this._SERVERPARTCODE != value)
                {
                    this._SERVERPARTCODE = value;
                }
            }
            get { return _SERVERPARTCODE; }
        }
        private string _SERVERPART_NAME;
        [DataMember]
        public string SERVERPART_NAME
        {
            set
            {
                if (this._SERVERPART_NAME != value)
                {
                    this._SERVERPART_NAME = value;
                }
            }
            get { return _SERVERPART_NAME; }
        }
        /// <summary>
        /// As an int this holds no leading zeros, so a code parsed from "007" before being set is
        /// stored and serialized as 7.
        /// </summary>
        private int? _PROVINCE_CODE;
        [DataMember]
        public int? PROVINCE_CODE
        {
            set
            {
                if (this._PROVINCE_CODE != value)
                {
                    this._PROVINCE_CODE = value;
                }
            }
            get { return _PROVINCE_CODE; }
        }
        private int? _SERVERPARTSHOP_ID;
        [DataMember]
        public int? SERVERPARTSHOP_ID
        {
            set
            {
                if (this._SERVERPARTSHOP_ID != value)
                {
                    this._SERVERPARTSHOP_ID = value;
                }
            }
            get { return _SERVERPARTSHOP_ID; }
        }
        private string _SHOPCODE;
        [DataMember]
        public string SHOPCODE
        {
            set
            {
                if (this._SHOPCODE != value)
                {
                    this._SHOPCODE = value;
                }
            }
            get { return _SHOPCODE; }
        }
        private string _SHOPNAME;
        [DataMember]
        public string SHOPNAME
        {
            set
            {
                if (this._SHOPNAME != value)
                {
                    this._SHOPNAME = value;
                }
            }
            get { return _SHOPNAME; }
        }
        /// <summary>
        /// The setter compares ordinally, so codes that differ only in letter case are stored as
        /// distinct values.
        /// </summary>
        private string _MACHINECODE;
        /// <summary>
        /// 收费机号
        /// </summary>
        [DataMember]
        public string MACHINECODE
        {
            set
            {
                if (this._MACHINECODE != value)
                {
                    this._MACHINECODE = value;
                }
            }
            get { return _MACHINECODE; }
        }
        /// <summary>
        /// The check dates are held as strings, not DateTime, so no format is checked. Two texts
        /// naming the same day in different formats count as different values and are both stored,
        /// and any ordering or range check against CHECK_STARTDATE must parse them first.
        /// </summary>
        private string _CHECK_ENDDATE;
        [DataMember]
        public string CHECK_ENDDATE
        {
            set
            {
                if (this._CHECK_ENDDATE != value)
                {
                    this._CHECK_ENDDATE = value;
                }
            }
            get { return _CHECK_ENDDATE; }
        }
        private string _CHECK_STARTDATE;
        [DataMember]
        public string CHECK_STARTDATE
        {
            set
            {
                if (this._CHECK_STARTDATE != value)
                {
                    this._CHECK_STARTDATE = value;
                }
            }
            get { return _CHECK_STARTDATE; }
        }
        private string _CHECK_TYPE;
        [DataMember]
        public string CHECK_TYPE
        {
            set
            {
                if (this._CHECK_TYPE != value)
                {
                    this._CHECK_TYPE = value;
                }
            }
            get { return _CHECK_TYPE; }
        }
        private string _CHECKPERSON_CODE;
        [DataMember]
        public string CHECKPERSON_CODE
        {
            set
            {
                if (this._CHECKPERSON_CODE != value)
                {
                    this._CHECKPERSON_CODE = value;
                }
            }
            get { return _CHECKPERSON_CODE; }
        }
        private string _WORKER_NAME;
        [DataMember]
        public string WORKER_NAME
        {
            set
            {
                if (this._WORKER_NAME != value)
                {
                    this._WORKER_NAME = value;
                }
            }
            get { return _WORKER_NAME; }
        }
        private string _CASHIER_NAME;
        [DataMember]
        public string CASHIER_NAME
        {
            set
            {
                if (this._CASHIER_NAME != value)
                {
                    this._CASHIER_NAME = value;
                }
            }
            get { return _CASHIER_NAME; }
        }
        /// <summary>
        /// TICKETCOUNT and TOTALCOUNT are doubles rather than integers, so fractional counts are
        /// accepted as given.
        /// </summary>
        private double? _TICKETCOUNT;
        [DataMember]
        public double? TICKETCOUNT
        {
            set
            {
                if (this._TICKETCOUNT != value)
                {
                    this._TICKETCOUNT = value;
                }
            }
            get { return _TICKETCOUNT; }
        }
        private double? _TOTALCOUNT;
        [DataMember]
        public double? TOTALCOUNT
        {
            set
            {
                if (this._TOTALCOUNT != value)
                {
                    this._TOTALCOUNT = value;
                }
            }
            get { return _TOTALCOUNT; }
        }
        /// <summary>
        /// TOTALSELLAMOUNT and TOTALOFFAMOUNT are stored independently. Nothing here subtracts one
        /// from the other or checks them against the payment members below.
        /// </summary>
        private double? _TOTALSELLAMOUNT;
        [DataMember]
        public double? TOTALSELLAMOUNT
        {
            set
            {
                if (this._TOTALSELLAMOUNT != value)
                {
                    this._TOTALSELLAMOUNT = value;
                }
            }
            get { return _TOTALSELLAMOUNT; }
        }
        private double? _TOTALOFFAMOUNT;
        [DataMember]
        public double? TOTALOFFAMOUNT
        {
            set
            {
                if (this._TOTALOFFAMOUNT != value)
                {
                    this._TOTALOFFAMOUNT = value;
                }
            }
            get { return _TOTALOFFAMOUNT; }
        }
        /// <summary>
        /// CASH through CASHPAY are independent double? amounts, and their sum is not compared here
        /// to any total. When callers add them, double arithmetic applies: 0.1 + 0.2 gives
        /// 0.30000000000000004, so an exact equality check on such a sum can fail.
        /// </summary>
        private double? _CASH;
        [DataMember]
        public double? CASH
        {
            set
            {
                if (this._CASH != value)
                {
                    this._CASH = value;
                }
            }
            get { return _CASH; }
        }
        private double? _CREDITCARD;
        [DataMember]
        public double? CREDITCARD
        {
            set
            {
                if (this._CREDITCARD != value)
                {
                    this._CREDITCARD = value;
                }
            }
            get { return _CREDITCARD; }
        }
        private double? _TICKETBILL;
        [DataMember]
        public double? TICKETBILL
        {
            set
            {
                if (this._TICKETBILL != value)
                {
                    this._TICKETBILL = value;
                }
            }
            get { return _TICKETBILL; }
        }
        private double? _VIPPERSON;
        [DataMember]
        public double? VIPPERSON
        {
            set
            {
                if (this._VIPPERSON != value)
                {
                    this._VIPPERSON = value;
                }
            }
            get { return _VIPPERSON; }
        }
        private double? _COSTBILL;
        [DataMember]
        public double? COSTBILL
        {
            set
            {
                if (this._COSTBILL != value)
                {
                    this._COSTBILL = value;
                }
            }
            get { return _COSTBILL; }
        }
        private double? _OTHERPAY;
        [DataMember]
        public double? OTHERPAY
        {
            set
            {
                if (this._OTHERPAY != value)
                {
                    this._OTHERPAY = value;
                }
            }
            get { return _OTHERPAY; }
        }
        private double? _CASHPAY;
        [DataMember]
        public double? CASHPAY
        {
            set
            {
                if (this._CASHPAY != value)
                {
                    this._CASHPAY = value;
                }
            }
            get { return _CASHPAY; }
        }
        /// <summary>
        /// Not computed from the amounts above; it holds whatever the caller sets, including
        /// negatives or NaN. A NaN always passes the guard at 697 because NaN != NaN.
        /// </summary>
        private double? _DIFFERENT_PRICE;
        [DataMember]
        public double? DIFFERENT_PRICE
        {
            set
            {
                if (this._DIFFERENT_PRICE != value)
                {
                    this._DIFFERENT_PRICE = value;
                }
            }
            get { return _DIFFERENT_PRICE; }
        }
        private int? _CALIBRATOR_ID;
        [DataMember]
        public int? CALIBRATOR_ID
        {
            set
            {
                if (this._CALIBRATOR_ID != value)
                {
                    this._CALIBRATOR_ID = value;
                }
            }
            get { return _CALIBRATOR_ID; }
        }
        private string _CALIBRATOR_NAME;
        [DataMember]
        public string CALIBRATOR_NAME
        {
            set
            {
                if (this._CALIBRATOR_NAME != value)
                {
                    this._CALIBRATOR_NAME = value;
                }
            }
            get { return _CALIBRATOR_NAME; }
        }
        /// <summary>
        /// DateTime equality ignores Kind, so a value with equal ticks but a different Kind fails
        /// the guard, and the earlier Kind is kept.
        /// </summary>
        private DateTime? _CALIBRATOR_DATE;
        [DataMember]
        public DateTime? CALIBRATOR_DATE
        {
            set
            {
                if (this._CALIBRATOR_DATE != value)
                {
                    this._CALIBRATOR_DATE = value;
                }
            }
            get { return _CALIBRATOR_DATE; }
        }
        private double? _REPLENISH_AMOUNT;
        [DataMember]
        public double? REPLENISH_AMOUNT
        {
            set
            {
                if (this._REPLENISH_AMOUNT != value)
                {
                    this._REPLENISH_AMOUNT = value;
                }
            }
            get { return _REPLENISH_AMOUNT; }
        }
        /// <summary>
        /// This class maps no meaning to any CHECK_STATE or VALID value and enforces no range on
        /// either.
        /// </summary>
        private short? _CHECK_STATE;
        [DataMember]
        public short? CHECK_STATE
        {
            set
            {
                if (this._CHECK_STATE != value)
                {
                    this._CHECK_STATE = value;
                }
            }
            get { return _CHECK_STATE; }
        }
        private DateTime? _DOWNLOAD_DATE;
        [DataMember]
        public DateTime? DOWNLOAD_DATE
        {
            set
            {
                if (this._DOWNLOAD_DATE != value)
                {
                    this._DOWNLOAD_DATE = value;
                }
            }
            get { return _DOWNLOAD_DATE; }
        }
        private short? _VALID;
        [DataMember]
        public short? VALID
        {
            set
            {
                if (this._VALID != value)
                {
                    this._VALID = value;
                }
            }
            get { return _VALID; }
        }
        private string _CHECKACCOUNT_DESC;
        [DataMember]
        public string CHECKACCOUNT_DESC
        {
            set
            {
                if (this._CHECKACCOUNT_DESC != value)
                {
                    this._CHECKACCOUNT_DESC = value;
                }
            }
            get { return _CHECKACCOUNT_DESC; }
        }
        /// <summary>
        /// A string code kept apart from the numeric CHECKACCOUNT_ID; neither is derived from the
        /// other.
        /// </summary>
        private string _CHECKACCOUNT_CODE;
        /// <summary>
        /// 编号
        /// </summary>
        [DataMember]
        public string CHECKACCOUNT_CODE
        {
            set
            {
                if (this._CHECKACCOUNT_CODE != value)
                {
                    this._CHECKACCOUNT_CODE = value;
                }
            }
            get { return _CHECKACCOUNT_CODE; }
        }
        /// <summary>
        /// Decimal equality ignores scale. With 1.0m stored, setting 1.00m fails the guard at 837,
        /// so the stored value keeps one decimal place and its ToString gives "1.0" rather than
        /// "1.00".
        /// </summary>
        private decimal? _ERROR_RATE;
        /// <summary>
        /// 误差比率
        /// </summary>
        [DataMember]
        public decimal? ERROR_RATE
        {
            get
            {
                return _ERROR_RATE;
            }
            set
            {
                if (this._ERROR_RATE != value)
                {
                    this._ERROR_RATE = value;
                }
            }

        }
        /// <summary>
        /// Like SERVERPART_IDS, a free string with no link to SERVERPARTSHOP_ID; setting either
        /// leaves the other untouched.
        /// </summary>
        private string _SERVERPARTSHOP_IDS;
        [DataMember]
        public string SERVERPARTSHOP_IDS
        {
            get
            {
                return _SERVERPARTSHOP_IDS;
            }
            set
            {
                if (this._SERVERPARTSHOP_IDS != value)
                {
                    this._SERVERPARTSHOP_IDS = value;
                }
            }
        }
        /// <summary>
        /// No fixed set of accepted values is enforced here, so any text or null is stored.
        /// </summary>
        private string _TREATMENT_MARKSTATE;
        [DataMember]
        public string TREATMENT_MARKSTATE
        {
            get
            {
                return _TREATMENT_MARKSTATE;
            }
            set
            {
                if (this._TREATMENT_MARKSTATE != value)
                {
                    this._TREATMENT_MARKSTATE = value;
                }
            }
        }
        /// <summary>
        /// Auto-implemented with no change guard, unlike every other member here, so null, true and
        /// false are all stored directly. A null is serialized as a nil element because
        /// EmitDefaultValue keeps its default of true.
        /// </summary>
        [DataMember]
        public bool? HasImage { get; set; }

    }



}
