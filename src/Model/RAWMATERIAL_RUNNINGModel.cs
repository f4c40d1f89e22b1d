/*
 * Holds one raw-material entry tied to an APPLYPROINST_ID as a data contract, with each private
 * field backing a public [DataMember] property that a DataContractSerializer reads and writes by
 * name. Most members repeat those of RAWMATERIALModel, but this class does not inherit from it. It
 * lacks that class's RAWMATERIAL_ID, base, server-part, date and DELIVER_TYPE members, and adds
 * RAWMATERIAL_RUNNING_ID and APPLYPROINST_ID. Values are stored exactly as assigned, and no member
 * computes or checks another.
 */
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
	[DataContract]
	public class RAWMATERIAL_RUNNINGModel
	{
		/// <summary>
		/// With no shared base, a change of name or type to a repeated member here does not carry
		/// over to RAWMATERIALModel, or the other way round.
		/// </summary>
		private int? _RAWMATERIAL_RUNNING_ID;
		private int? _APPLYPROINST_ID;
		private int? _RAWMATERIAL_TYPEID;
		/// <summary>
		/// A string kept apart from RAWMATERIAL_TYPEID; setting one does not update the other.
		/// </summary>
		private string _RAWMATERIAL_TYPEIDS;
		private string _RAWMATERIAL_NAME;
		private string _RAWMATERIAL_CODE;
		private string _RAWMATERIAL_BARCODE;
		private string _RAWMATERIAL_RULE;
		private string _RAWMATERIAL_UNIT;
		/// <summary>
		/// The purchase price, both ratios and the max and min prices are independent stored
		/// values; nothing derives the limits from the price and a ratio or checks min against max.
		/// </summary>
		private double? _RAWMATERIAL_PURCHASEPRICE;
		private double? _FLOATING_RATIO;
		private double? _RAWMATERIAL_MAXPRICE;
		private double? _DOWNWARDFLOATING_RATIO;
		private double? _RAWMATERIAL_MINPRICE;
		private short? _RAWMATERIAL_STATE;
		private string _RAWMATERIAL_DESC;
		/// <summary>
		/// This is int?, so a quantity must be whole, and null means not set rather than zero.
		/// </summary>
		private int? _UNIT_COUNT;

        /// <summary>
        /// Each setter stores the value only when a lifted != finds it different; without side
        /// effects this matches a plain assignment, and null over null is skipped.
        /// </summary>
        [DataMember]
        public int? RAWMATERIAL_RUNNING_ID
        {
            get { return this._RAWMATERIAL_RUNNING_ID; }
            set
            {
                if (this._RAWMATERIAL_RUNNING_ID != value)
                {
                    this._RAWMATERIAL_RUNNING_ID = value;
                }
            }
        }
        [DataMember]
        public int? APPLYPROINST_ID
        {
            get { return this._APPLYPROINST_ID; }
            set
            {
                if (this._APPLYPROINST_ID != value)
                {
                    this._APPLYPROINST_ID = value;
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
                // For double?, NaN never compares equal, so assigning NaN stores it every time,
                // while 2.0 over 2.0 is skipped.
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
        public short? RAWMATERIAL_STATE
        {
            get { return this._RAWMATERIAL_STATE; }
            set
            {
                // Any short value, negative ones included, is accepted; no set of valid states is
                // defined in this class.
                if (this._RAWMATERIAL_STATE != value)
                {
                    this._RAWMATERIAL_STATE = value;
                }
            }
        }
		[DataMember]
		public string RAWMATERIAL_DESC
		{
			get { return this._RAWMATERIAL_DESC; }
			set
			{
				// Null and "" are distinct: assigning an empty string over null stores it, and the
				// two serialize differently.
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
                if (this._UNIT_COUNT != value)
                {
                    this._UNIT_COUNT = value;
                }
            }
        }
	}
}
