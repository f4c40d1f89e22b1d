/*
 * Holds one line of an abnormality record. It carries a commodity's barcode, name, count, price,
 * discount and amount, a line number, a numeric operate date, a state and a description, along
 * with its own code and an ABNORMALITY_CODE named like a property of YSABNORMALITYModel. All
 * twelve values are private fields behind properties whose setters write only when the value
 * differs, and every property is marked for data-contract serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Web;
using System.Xml.Serialization;

namespace AlsaRen.Common.Model
{
    #region Model

    /// <summary>
    /// Only the DataMember properties are serialized, each under its property name, so renaming one
    /// changes the wire format.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class YSABNORMALITYDETAILModel
    {
        //ABNORMALITYDETIL_CODE
        private string _ABNORMALITYDETIL_CODE;
        //ABNORMALITY_CODE
        private string _ABNORMALITY_CODE;
        //COMMODITY_BARCODE
        private string _COMMODITY_BARCODE;
        //COMMODITY_NAME
        private string _COMMODITY_NAME;
        //COMMODITY_COUNT
        private Nullable<double> _COMMODITY_COUNT;
        //COMMODITY_PRICE
        private Nullable<double> _COMMODITY_PRICE;
        //TOTALDISCOUNT
        private Nullable<double> _TOTALDISCOUNT;
        //TOTALAMOUNT
        private Nullable<double> _TOTALAMOUNT;
        //LINENUM
        private Nullable<short> _LINENUM;
        //OPERATEDATE
        private Nullable<Int64> _OPERATEDATE;
        //ABNORMALITY_STATE
        private Nullable<short> _ABNORMALITY_STATE;
        //ABNORMALITYDETIL_DESC
        private string _ABNORMALITYDETIL_DESC;
        /// <summary>
        /// ABNORMALITYDETIL_CODE
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ABNORMALITYDETIL_CODE
        {
            set
            {
                // An empty string differs from null, so assigning "" over null is written.
                if (this._ABNORMALITYDETIL_CODE != value)
                {
                    this._ABNORMALITYDETIL_CODE = value;
                }
            }
            get { return this._ABNORMALITYDETIL_CODE; }
        }
        /// <summary>
        /// ABNORMALITY_CODE
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ABNORMALITY_CODE
        {
            set
            {
                if (this._ABNORMALITY_CODE != value)
                {
                    this._ABNORMALITY_CODE = value;
                }
            }
            get { return this._ABNORMALITY_CODE; }
        }
        /// <summary>
        /// COMMODITY_BARCODE
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string COMMODITY_BARCODE
        {
            set
            {
                if (this._COMMODITY_BARCODE != value)
                {
                    this._COMMODITY_BARCODE = value;
                }
            }
            get { return this._COMMODITY_BARCODE; }
        }
        /// <summary>
        /// COMMODITY_NAME
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string COMMODITY_NAME
        {
            set
            {
                if (this._COMMODITY_NAME != value)
                {
                    this._COMMODITY_NAME = value;
                }
            }
            get { return this._COMMODITY_NAME; }
        }
        /// <summary>
        /// COMMODITY_COUNT
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<double> COMMODITY_COUNT
        {
            set
            {
                // With double?, 0.0 and -0.0 compare equal, so assigning -0.0 over a stored 0.0 is
                // skipped and the sign stays positive. NaN never equals itself, so assigning NaN
                // always writes.
                if (this._COMMODITY_COUNT != value)
                {
                    this._COMMODITY_COUNT = value;
                }
            }
            // Count, price, discount and amount are independent. Setting count 2 and price 3.5
            // leaves TOTALAMOUNT untouched rather than computing 7.
            get { return this._COMMODITY_COUNT; }
        }
        /// <summary>
        /// COMMODITY_PRICE
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<double> COMMODITY_PRICE
        {
            set
            {
                if (this._COMMODITY_PRICE != value)
                {
                    // A double holds binary fractions, so a price such as 0.1 is stored
                    // approximately, unlike the decimal values in YSABNORMALITYModel. Moving
                    // values between the two needs an explicit cast.
                    this._COMMODITY_PRICE = value;
                }
            }
            get { return this._COMMODITY_PRICE; }
        }
        /// <summary>
        /// TOTALDISCOUNT
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<double> TOTALDISCOUNT
        {
            set
            {
                if (this._TOTALDISCOUNT != value)
                {
                    this._TOTALDISCOUNT = value;
                }
            }
            get { return this._TOTALDISCOUNT; }
        }
        /// <summary>
        /// TOTALAMOUNT
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<double> TOTALAMOUNT
        {
            set
            {
                if (this._TOTALAMOUNT != value)
                {
                    this._TOTALAMOUNT = value;
                }
            }
            get { return this._TOTALAMOUNT; }
        }
        /// <summary>
        /// LINENUM
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<short> LINENUM
        {
            set
            {
                // A short? holds -32768 to 32767. An int line number above that must be cast, and
                // an unchecked (short)40000 becomes -25536 before it reaches this setter.
                if (this._LINENUM != value)
                {
                    this._LINENUM = value;
                }
            }
            get { return this._LINENUM; }
        }
        /// <summary>
        /// OPERATEDATE
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<Int64> OPERATEDATE
        {
            set
            {
                // OPERATEDATE is a raw Int64, not a DateTime. This class does no conversion, so
                // its unit and starting point depend on whoever sets it.
                if (this._OPERATEDATE != value)
                {
                    this._OPERATEDATE = value;
                }
            }
            get { return this._OPERATEDATE; }
        }
        /// <summary>
        /// ABNORMALITY_STATE
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<short> ABNORMALITY_STATE
        {
            set
            {
                // The state is an unconstrained short?, and no values are checked here.
                if (this._ABNORMALITY_STATE != value)
                {
                    this._ABNORMALITY_STATE = value;
                }
            }
            get { return this._ABNORMALITY_STATE; }
        }
        /// <summary>
        /// ABNORMALITYDETIL_DESC
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ABNORMALITYDETIL_DESC
        {
            set
            {
                if (this._ABNORMALITYDETIL_DESC != value)
                {
                    this._ABNORMALITYDETIL_DESC = value;
                }
            }
            // Returned as stored; null on a new instance.
            get { return this._ABNORMALITYDETIL_DESC; }
        }
        #endregion Model

    }
}
