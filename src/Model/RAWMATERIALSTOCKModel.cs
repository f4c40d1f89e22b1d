/*
 * Holds one stock record for a raw material at a shop as a data contract. Each private field backs
 * a public [DataMember] property, so a DataContractSerializer carries all fourteen members by
 * property name. RAWMATERIAL_ID and SERVERPARTSHOP_ID are plain int? values with no object link.
 * The count and amount pairs are stored exactly as set, and no member computes one from another.
 */
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
	[DataContract]
	public class RAWMATERIALSTOCKModel
	{       
		private int? _RAWMATERIALSTOCK_ID;
		/// <summary>
		/// The raw material is referred to only by this nullable id, and no RAWMATERIALModel
		/// instance is held, so the two are joined outside this class.
		/// </summary>
		private int? _RAWMATERIAL_ID;
		private int? _SERVERPARTSHOP_ID;
		/// <summary>
		/// Counts are double? rather than int?, so fractional quantities fit, and arithmetic on
		/// them follows floating-point rounding.
		/// </summary>
		private double? _PURCHASE_COUNT;
		private double? _PURCHASE_TAXPRICE;
		/// <summary>
		/// PURCHASE_TOTALTAXPRICE is not computed from PURCHASE_COUNT times PURCHASE_TAXPRICE. For
		/// example, a count of 3 at a price of 2.5 leaves it null unless it is set to 7.5
		/// separately.
		/// </summary>
		private double? _PURCHASE_TOTALTAXPRICE;
		private double? _RECEIVE_COUNT;
		private double? _RECEIVE_AMOUNT;
		private double? _BACK_COUNT;
		private double? _BACK_AMOUNT;
		private double? _LAST_OVERPLUSCOUNT;
		private double? _LAST_OVERPLUSAMOUNT;
		/// <summary>
		/// OVERPLUSCOUNT and OVERPLUS_AMOUNT are stored values, not derived from the LAST_OVERPLUS,
		/// RECEIVE and BACK members; whoever fills the object must keep them consistent.
		/// </summary>
		private double? _OVERPLUSCOUNT;
		private double? _OVERPLUS_AMOUNT;

        /// <summary>
        /// The setter guards with a lifted != before storing, and with no side effect any
        /// assignment leaves the field equal to the new value, null included.
        /// </summary>
        [DataMember]
        public int? RAWMATERIALSTOCK_ID
        {
            get { return this._RAWMATERIALSTOCK_ID; }
            set
            {
                if (this._RAWMATERIALSTOCK_ID != value)
                {
                    this._RAWMATERIALSTOCK_ID = value;
                }
            }
        }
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
        public int? SERVERPARTSHOP_ID
        {
            get { return this._SERVERPARTSHOP_ID; }
            set
            {
                if (this._SERVERPARTSHOP_ID != value)
                {
                    this._SERVERPARTSHOP_ID = value;
                }
            }
        }
        [DataMember]
        public double? PURCHASE_COUNT
        {
            get { return this._PURCHASE_COUNT; }
            set
            {
                // In a double? comparison NaN never equals NaN, so NaN is stored on every
                // assignment, while null over null is skipped.
                if (this._PURCHASE_COUNT != value)
                {
                    this._PURCHASE_COUNT = value;
                }
            }
        }
        [DataMember]
        public double? PURCHASE_TAXPRICE
        {
            get { return this._PURCHASE_TAXPRICE; }
            set
            {
                if (this._PURCHASE_TAXPRICE != value)
                {
                    this._PURCHASE_TAXPRICE = value;
                }
            }
        }
        [DataMember]
        public double? PURCHASE_TOTALTAXPRICE
        {
            get { return this._PURCHASE_TOTALTAXPRICE; }
            set
            {
                if (this._PURCHASE_TOTALTAXPRICE != value)
                {
                    this._PURCHASE_TOTALTAXPRICE = value;
                }
            }
        }
        [DataMember]
        public double? RECEIVE_COUNT
        {
            get { return this._RECEIVE_COUNT; }
            set
            {
                if (this._RECEIVE_COUNT != value)
                {
                    this._RECEIVE_COUNT = value;
                }
            }
        }
        [DataMember]
        public double? RECEIVE_AMOUNT
        {
            get { return this._RECEIVE_AMOUNT; }
            set
            {
                if (this._RECEIVE_AMOUNT != value)
                {
                    this._RECEIVE_AMOUNT = value;
                }
            }
        }
        [DataMember]
        public double? BACK_COUNT
        {
            get { return this._BACK_COUNT; }
            set
            {
                if (this._BACK_COUNT != value)
                {
                    this._BACK_COUNT = value;
                }
            }
        }
        [DataMember]
        public double? BACK_AMOUNT
        {
            get { return this._BACK_AMOUNT; }
            set
            {
                if (this._BACK_AMOUNT != value)
                {
                    this._BACK_AMOUNT = value;
                }
            }
        }
        [DataMember]
        public double? LAST_OVERPLUSCOUNT
        {
            get { return this._LAST_OVERPLUSCOUNT; }
            set
            {
                if (this._LAST_OVERPLUSCOUNT != value)
                {
                    this._LAST_OVERPLUSCOUNT = value;
                }
            }
        }
        [DataMember]
        public double? LAST_OVERPLUSAMOUNT
        {
            get { return this._LAST_OVERPLUSAMOUNT; }
            set
            {
                if (this._LAST_OVERPLUSAMOUNT != value)
                {
                    this._LAST_OVERPLUSAMOUNT = value;
                }
            }
        }
        /// <summary>
        /// Serialized member names are the property names verbatim: OVERPLUSCOUNT has no underscore
        /// while OVERPLUS_AMOUNT does, and renaming either changes the contract.
        /// </summary>
        [DataMember]
        public double? OVERPLUSCOUNT
        {
            get { return this._OVERPLUSCOUNT; }
            set
            {
                if (this._OVERPLUSCOUNT != value)
                {
                    this._OVERPLUSCOUNT = value;
                }
            }
        }
        [DataMember]
        public double? OVERPLUS_AMOUNT
        {
            get { return this._OVERPLUS_AMOUNT; }
            set
            {
                if (this._OVERPLUS_AMOUNT != value)
                {
                    this._OVERPLUS_AMOUNT = value;
                }
            }
        }
}
}
