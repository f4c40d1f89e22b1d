/*
 * Holds one abnormality header. It carries SERVERPART and SERVERPARTSHOP identifiers both as
 * single ints and as strings, machine and worker names, a time, type and exception values, two
 * codes, a count, an amount and a description, plus start and end dates and approval comments.
 * Eighteen properties use the guarded setter that writes only when the value differs. Start_Date
 * and End_Date assign directly, ApprovalComments is an auto-property, all are marked for
 * data-contract serialization, and none is computed from another.
 */
using System;
using System.Runtime.Serialization;
using System.Web;
using System.Xml.Serialization;

namespace AlsaRen.Common.Model
{
    #region Model

    /// <summary>
    /// Serialization is opt-in through DataMember, and element names follow property names exactly,
    /// including the spelling COMMOTITY_COUNT, so renaming a property changes the wire format.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class YSABNORMALITYModel
    {
        //ABNORMALITY_CODE
        private string _ABNORMALITY_CODE;
        //SERVERPART_ID
        private Nullable<int> _SERVERPART_ID;
        //SERVERPART_IDS
        private string _SERVERPART_IDS;
        //SERVERPART_NAME
        private string _SERVERPART_NAME;
        //SERVERPARTSHOP_ID
        private Nullable<int> _SERVERPARTSHOP_ID;
        //SERVERPARTSHOP_IDS
        private string _SERVERPARTSHOP_IDS;
        //SHOPNAME
        private string _SHOPNAME;
        //MACHINECODE
        private string _MACHINECODE;
        //SELLWORK_NAME
        private string _SELLWORK_NAME;
        //ABNORMALITY_TIME
        private string _ABNORMALITY_TIME;
        //ABNORMALITY_TYPE
        private Nullable<short> _ABNORMALITY_TYPE;
        //ABNORMALITY_TYPES
        private string _ABNORMALITY_TYPES;
        //EXCEPTION_TYPE
        private string _EXCEPTION_TYPE;
        //TICKET_CODE
        private string _TICKET_CODE;
        //COMMOTITY_COUNT
        private Nullable<decimal> _COMMOTITY_COUNT;
        //TOTALAMOUNT
        private Nullable<decimal> _TOTALAMOUNT;
        //SELLMASTER_CODE
        private string _SELLMASTER_CODE;
        //ABNORMALITY_DESC
        private string _ABNORMALITY_DESC;
        /// <summary>
        /// The two date bounds are plain strings that are never parsed, so any text is accepted and
        /// nothing checks that the start precedes the end.
        /// </summary>
        private string _Start_Date;
        private string _End_Date;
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
            // ABNORMALITY_CODE shares its name with a property of YSABNORMALITYDETAILModel, but
            // nothing in these classes ties the two values together.
            get { return this._ABNORMALITY_CODE; }
        }
        /// <summary>
        /// SERVERPART_ID
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<int> SERVERPART_ID
        {
            set
            {
                // SERVERPART_ID and SERVERPART_IDS are stored separately. Setting the int does not
                // update the string or the reverse, so a record can carry 5 alongside any string.
                if (this._SERVERPART_ID != value)
                {
                    this._SERVERPART_ID = value;
                }
            }
            get { return this._SERVERPART_ID; }
        }
        /// <summary>
        /// SERVERPART_IDS
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SERVERPART_IDS
        {
            set
            {
                if (this._SERVERPART_IDS != value)
                {
                    this._SERVERPART_IDS = value;
                }
            }
            get { return this._SERVERPART_IDS; }
        }
        /// <summary>
        /// SERVERPART_NAME
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SERVERPART_NAME
        {
            set
            {
                if (this._SERVERPART_NAME != value)
                {
                    this._SERVERPART_NAME = value;
                }
            }
            get { return this._SERVERPART_NAME; }
        }
        /// <summary>
        /// SERVERPARTSHOP_ID
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<int> SERVERPARTSHOP_ID
        {
            set
            {
                // The shop int? and the SERVERPARTSHOP_IDS string follow the same independent
                // pairing as SERVERPART_ID and SERVERPART_IDS.
                if (this._SERVERPARTSHOP_ID != value)
                {
                    this._SERVERPARTSHOP_ID = value;
                }
            }
            get { return this._SERVERPARTSHOP_ID; }
        }
        /// <summary>
        /// SERVERPARTSHOP_IDS
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SERVERPARTSHOP_IDS
        {
            set
            {
                if (this._SERVERPARTSHOP_IDS != value)
                {
                    this._SERVERPARTSHOP_IDS = value;
                }
            }
            get { return this._SERVERPARTSHOP_IDS; }
        }
        /// <summary>
        /// SHOPNAME
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SHOPNAME
        {
            set
            {
                if (this._SHOPNAME != value)
                {
                    this._SHOPNAME = value;
                }
            }
            get { return this._SHOPNAME; }
        }
        /// <summary>
        /// MACHINECODE
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string MACHINECODE
        {
            set
            {
                if (this._MACHINECODE != value)
                {
                    this._MACHINECODE = value;
                }
            }
            get { return this._MACHINECODE; }
        }
        /// <summary>
        /// SELLWORK_NAME
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SELLWORK_NAME
        {
            set
            {
                if (this._SELLWORK_NAME != value)
                {
                    this._SELLWORK_NAME = value;
                }
            }
            get { return this._SELLWORK_NAME; }
        }
        /// <summary>
        /// ABNORMALITY_TIME
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ABNORMALITY_TIME
        {
            set
            {
                // The time is a string, so no format is enforced and any text is accepted.
                if (this._ABNORMALITY_TIME != value)
                {
                    this._ABNORMALITY_TIME = value;
                }
            }
            get { return this._ABNORMALITY_TIME; }
        }
        /// <summary>
        /// ABNORMALITY_TYPE
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<short> ABNORMALITY_TYPE
        {
            set
            {
                // ABNORMALITY_TYPE and ABNORMALITY_TYPES are independent, and the short? is not
                // derived from the string.
                if (this._ABNORMALITY_TYPE != value)
                {
                    this._ABNORMALITY_TYPE = value;
                }
            }
            get { return this._ABNORMALITY_TYPE; }
        }
        /// <summary>
        /// ABNORMALITY_TYPES
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ABNORMALITY_TYPES
        {
            set
            {
                if (this._ABNORMALITY_TYPES != value)
                {
                    this._ABNORMALITY_TYPES = value;
                }
            }
            get { return this._ABNORMALITY_TYPES; }
        }
        /// <summary>
        /// EXCEPTION_TYPE
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string EXCEPTION_TYPE
        {
            set
            {
                // EXCEPTION_TYPE is a string separate from the short ABNORMALITY_TYPE, and nothing
                // maps one to the other.
                if (this._EXCEPTION_TYPE != value)
                {
                    this._EXCEPTION_TYPE = value;
                }
            }
            get { return this._EXCEPTION_TYPE; }
        }
        /// <summary>
        /// TICKET_CODE
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string TICKET_CODE
        {
            set
            {
                // Ticket and sale codes are stored as text, so leading zeros survive.
                if (this._TICKET_CODE != value)
                {
                    this._TICKET_CODE = value;
                }
            }
            get { return this._TICKET_CODE; }
        }
        /// <summary>
        /// COMMOTITY_COUNT
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<decimal> COMMOTITY_COUNT
        {
            set
            {
                // Decimal equality ignores scale, so assigning 1.00m over a stored 1.0m is skipped
                // and the stored value still prints as "1.0"; here the guard differs from a plain
                // assignment. Decimal stores 0.1 exactly, unlike the double count in the detail
                // model.
                if (this._COMMOTITY_COUNT != value)
                {
                    this._COMMOTITY_COUNT = value;
                }
            }
            get { return this._COMMOTITY_COUNT; }
        }
        /// <summary>
        /// TOTALAMOUNT
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<decimal> TOTALAMOUNT
        {
            set
            {
                // The same scale rule applies: 10.50m over a stored 10.5m keeps 10.5. The amount
                // is not summed from any detail lines.
                if (this._TOTALAMOUNT != value)
                {
                    this._TOTALAMOUNT = value;
                }
            }
            get { return this._TOTALAMOUNT; }
        }
        /// <summary>
        /// SELLMASTER_CODE
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string SELLMASTER_CODE
        {
            set
            {
                if (this._SELLMASTER_CODE != value)
                {
                    this._SELLMASTER_CODE = value;
                }
            }
            get { return this._SELLMASTER_CODE; }
        }
        /// <summary>
        /// ABNORMALITY_DESC
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ABNORMALITY_DESC
        {
            set
            {
                if (this._ABNORMALITY_DESC != value)
                {
                    this._ABNORMALITY_DESC = value;
                }
            }
            get { return this._ABNORMALITY_DESC; }
        }
        [System.Runtime.Serialization.DataMember]
        public string Start_Date
        {
            // There is no change guard here. Strings compare by value, so writing an equal string
            // gives the same result as the guarded setters.
            set { this._Start_Date = value; }
            get { return this._Start_Date; }
        }
        [System.Runtime.Serialization.DataMember]
        public string End_Date
        {
            set { this._End_Date = value; }
            get { return this._End_Date; }
        }

        /// <summary>
        /// An auto-property with no initializer, so it is null until set; like the rest, it is
        /// marked as a data member.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ApprovalComments { get; set; }
        #endregion Model

    }
}
