/*
 * Holds one raw-material record as a plain data contract. Each private field backs one public
 * property, and every property carries [DataMember], so a DataContractSerializer writes and reads
 * them under their property names and, with no Order set, in alphabetical order. The class has no
 * constructor and no logic beyond storing values. A new or deserialized instance therefore starts
 * with every member null until it is assigned or found in the input. Prices, ratios, dates and the
 * paired ID and ID-string members are kept exactly as given, and nothing here checks or links
 * them.
 */
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
	[DataContract]
	public class RAWMATERIALModel
	{       
		/// <summary>
		/// Every field is nullable (int?, short?, double?) or a string, so null is the normal "not
		/// set" state rather than zero; callers must test HasValue or null before using a value.
		/// </summary>
		private int? _RAWMATERIAL_ID;
		/// <summary>
		/// This and the other string members ending in IDS (RAWMATERIALBASE_IDS,
		/// RAWMATERIAL_TYPEIDS, SERVERPART_IDS) are separate from their int? counterparts;
		/// assigning one leaves the other untouched, so any agreement between them is up to the
		/// caller.
		/// </summary>
		private string _RAWMATERIAL_IDS;
		private int? _RAWMATERIALBASE_ID;
		private string _RAWMATERIALBASE_IDS;
		private int? _RAWMATERIAL_TYPEID;
		private string _RAWMATERIAL_TYPEIDS;
		private string _RAWMATERIAL_NAME;
		private string _RAWMATERIAL_CODE;
		private string _RAWMATERIAL_BARCODE;
		private string _RAWMATERIAL_RULE;
		private string _RAWMATERIAL_UNIT;
		/// <summary>
		/// The five price and ratio fields are independent: no member derives the max or min price
		/// from the purchase price and a ratio, and nothing enforces min not above max, so they
		/// hold whatever the caller or the serialized input supplies.
		/// </summary>
		private double? _RAWMATERIAL_PURCHASEPRICE;
		private double? _FLOATING_RATIO;
		private double? _RAWMATERIAL_MAXPRICE;
		private double? _DOWNWARDFLOATING_RATIO;
		private double? _RAWMATERIAL_MINPRICE;
		private int? _SERVERPART_ID;
		private string _SERVERPART_IDS;
		private short? _RAWMATERIAL_STATE;
		/// <summary>
		/// Dates are kept as strings, not DateTime, so no parsing or format check happens here;
		/// OPERATE_DATE_Start and OPERATE_DATE_End are likewise unparsed and not tied to
		/// OPERATE_DATE by any code in this class.
		/// </summary>
		private string _OPERATE_DATE;
        private string _OPERATE_DATE_Start;
        private string _OPERATE_DATE_End;
		private string _RAWMATERIAL_DESC;
        private int? _UNIT_COUNT;
        private short? _DELIVER_TYPE;

        /// <summary>
        /// Each setter stores the value only when a lifted != finds it different, and no event or
        /// other side effect follows, so the field always ends equal to the assigned value. Null
        /// over null counts as equal and is skipped, while 5 over null is stored.
        /// </summary>
        [DataMember]
        public int? RAWMATERIAL_ID
        {
            get { return this._RAWMATERIAL_ID; }
            set
            {
                if (this._RAWMATERIAL_ID != value)
                {
                    this._RAWMATERIAL_ID = value;
                }
            }
        }
		[DataMember]
		public string RAWMATERIAL_IDS
		{
			get { return this._RAWMATERIAL_IDS; }
			set
			{
				if (this._RAWMATERIAL_IDS != value)
				{
					this._RAWMATERIAL_IDS = value;
				}
			}
		}
        [DataMember]
        public int? RAWMATERIALBASE_ID
        {
            get { return this._RAWMATERIALBASE_ID; }
            set
            {
                if (this._RAWMATERIALBASE_ID != value)
                {
                    this._RAWMATERIALBASE_ID = value;
                }
            }
        }
		[DataMember]
		public string RAWMATERIALBASE_IDS
		{
			get { return this._RAWMATERIALBASE_IDS; }
			set
			{
				if (this._RAWMATERIALBASE_IDS != value)
				{
					this._RAWMATERIALBASE_IDS = value;
				}
			}
		}
        [DataMember]
        public int? RAWMATERIAL_TYPEID
        {
            get { return this._RAWMATERIAL_TYPEID; }
            set
            {
                if (this._RAWMATERIAL_TYPEID != value)
                {
                    this._RAWMATERIAL_TYPEID = value;
                }
            }
        }
		[DataMember]
		public string RAWMATERIAL_TYPEIDS
		{
			get { return this._RAWMATERIAL_TYPEIDS; }
			set
			{
				if (this._RAWMATERIAL_TYPEIDS != value)
				{
					this._RAWMATERIAL_TYPEIDS = value;
				}
			}
		}
		[DataMember]
		public string RAWMATERIAL_NAME
		{
			get { return this._RAWMATERIAL_NAME; }
			set
			{
				if (this._RAWMATERIAL_NAME != value)
				{
					this._RAWMATERIAL_NAME = value;
				}
			}
		}
		[DataMember]
		public string RAWMATERIAL_CODE
		{
			get { return this._RAWMATERIAL_CODE; }
			set
			{
				if (this._RAWMATERIAL_CODE != value)
				{
					this._RAWMATERIAL_CODE = value;
				}
			}
		}
		[DataMember]
		public string RAWMATERIAL_BARCODE
		{
			get { return this._RAWMATERIAL_BARCODE; }
			set
			{
				if (this._RAWMATERIAL_BARCODE != value)
				{
					this._RAWMATERIAL_BARCODE = value;
				}
			}
		}
		[DataMember]
		public string RAWMATERIAL_RULE
		{
			get { return this._RAWMATERIAL_RULE; }
			set
			{
				if (this._RAWMATERIAL_RULE != value)
				{
					this._RAWMATERIAL_RULE = value;
				}
			}
		}
		[DataMember]
		public string RAWMATERIAL_UNIT
		{
			get { return this._RAWMATERIAL_UNIT; }
			set
			{
				if (this._RAWMATERIAL_UNIT != value)
				{
					this._RAWMATERIAL_UNIT = value;
				}
			}
		}
        [DataMember]
        public double? RAWMATERIAL_PURCHASEPRICE
        {
            get { return this._RAWMATERIAL_PURCHASEPRICE; }
            set
            {
                // For double?, != is true when both sides are NaN, so assigning NaN stores it
                // every time; 1.5 over 1.5 is skipped, and 1.5 over null is stored.
                if (this._RAWMATERIAL_PURCHASEPRICE != value)
                {
                    this._RAWMATERIAL_PURCHASEPRICE = value;
                }
            }
        }
        [DataMember]
        public double? FLOATING_RATIO
        {
            get { return this._FLOATING_RATIO; }
            set
            {
                if (this._FLOATING_RATIO != value)
                {
                    this._FLOATING_RATIO = value;
                }
            }
        }
        [DataMember]
        public double? RAWMATERIAL_MAXPRICE
        {
            get { return this._RAWMATERIAL_MAXPRICE; }
            set
            {
                if (this._RAWMATERIAL_MAXPRICE != value)
                {
                    this._RAWMATERIAL_MAXPRICE = value;
                }
            }
        }
        [DataMember]
        public double? DOWNWARDFLOATING_RATIO
        {
            get { return this._DOWNWARDFLOATING_RATIO; }
            set
            {
                if (this._DOWNWARDFLOATING_RATIO != value)
                {
                    this._DOWNWARDFLOATING_RATIO = value;
                }
            }
        }
        [DataMember]
        public double? RAWMATERIAL_MINPRICE
        {
            get { return this._RAWMATERIAL_MINPRICE; }
            set
            {
                if (this._RAWMATERIAL_MINPRICE != value)
                {
                    this._RAWMATERIAL_MINPRICE = value;
                }
            }
        }
        [DataMember]
        public int? SERVERPART_ID
        {
            get { return this._SERVERPART_ID; }
            set
            {
                if (this._SERVERPART_ID != value)
                {
                    this._SERVERPART_ID = value;
                }
            }
        }
		[DataMember]
		public string SERVERPART_IDS
		{
			get { return this._SERVERPART_IDS; }
			set
			{
				if (this._SERVERPART_IDS != value)
				{
					this._SERVERPART_IDS = value;
				}
			}
		}
		[DataMember]
        public short? RAWMATERIAL_STATE
        {
            get { return this._RAWMATERIAL_STATE; }
            set
            {
                // Any short value, negative ones included, is accepted; the class defines no set
                // of valid states.
                if (this._RAWMATERIAL_STATE != value)
                {
                    this._RAWMATERIAL_STATE = value;
                }
            }
        }
		[DataMember]
		public string OPERATE_DATE
		{
			get { return this._OPERATE_DATE; }
			set
			{
				if (this._OPERATE_DATE != value)
				{
					this._OPERATE_DATE = value;
				}
			}
		}
        [DataMember]
        public string OPERATE_DATE_Start
        {
            get{return this._OPERATE_DATE_Start;}
            set
            {
                if (this._OPERATE_DATE_Start != value)
                {
                    this._OPERATE_DATE_Start = value;
                }
            }
        }
        [DataMember]
        public string OPERATE_DATE_End
        {
            get{return this._OPERATE_DATE_End;}
            set
            {
                if (this._OPERATE_DATE_End != value)
                {
                    this._OPERATE_DATE_End = value;
                }
            }
        }
		[DataMember]
		public string RAWMATERIAL_DESC
		{
			get { return this._RAWMATERIAL_DESC; }
			set
			{
				// Null and "" are distinct values: assigning an empty string over null stores it,
				// and the two serialize differently.
				if (this._RAWMATERIAL_DESC != value)
				{
					this._RAWMATERIAL_DESC = value;
				}
			}
		}

        /// <summary>
        /// 数量
        /// </summary>
        [DataMember]
        public int? UNIT_COUNT
        {
            get { return this._UNIT_COUNT; }
            set
            {
                // Held as int?, unlike the double? counts in RAWMATERIALSTOCKModel, so a
                // fractional quantity cannot be stored here.
                if (this._UNIT_COUNT != value)
                {
                    this._UNIT_COUNT = value;
                }
            }
        }
        [DataMember]
        public short? DELIVER_TYPE
        {
            get { return this._DELIVER_TYPE; }
            set
            {
                if (this._DELIVER_TYPE != value)
                {
                    // As with RAWMATERIAL_STATE, any short value is stored without a range check,
                    // and the class gives the numbers no meaning.
                    this._DELIVER_TYPE = value;
                }
            }
        }
}
}
