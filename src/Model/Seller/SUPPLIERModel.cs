/*
 * Describes one supplier as a data-contract record: each public property wraps a private field,
 * and every one of them is marked DataMember, so all of them travel together when the object is
 * serialized. The setters store the value only when it differs from the current one and do nothing
 * more, so the object carries no validation or derived values, and any rules on codes, contacts or
 * bank details belong to the code that fills it.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model.Seller
{
    /// <summary>
    /// With DataContractSerializer the member names default to the property names, so renaming a
    /// property changes what serialized supplier data must look like on either side.
    /// </summary>
    [DataContract()]
    public class SUPPLIERModel  { private Nullable<int> _SUPPLIER_ID;
        [DataMember()] public Nullable<int> SUPPLIER_ID { get { return this._SUPPLIER_ID; }
            // The Nullable<int> comparison is lifted: assigning null over a value, or a value over
            // null, counts as a change and is stored.
            set { if ((this._SUPPLIER_ID != value)) { this._SUPPLIER_ID = value; } } }
        /// <summary>
        /// SUPPLIER_IDS is a string next to the integer SUPPLIER_ID, and no code here converts or
        /// links the two, so they can disagree.
        /// </summary>
        private string _SUPPLIER_IDS;
        [DataMember()] public string SUPPLIER_IDS { get { return this._SUPPLIER_IDS; }
            // String setters compare with the string != operator, which compares contents
            // ordinally; an equal string with a different reference is not reassigned, and null
            // and the empty string are treated as different values.
            set { if ((this._SUPPLIER_IDS != value)) { this._SUPPLIER_IDS = value; } } }
        private Nullable<int> _SUPPLIER_NATURE;
        [DataMember()] public Nullable<int> SUPPLIER_NATURE { get { return this._SUPPLIER_NATURE; }
            set { if ((this._SUPPLIER_NATURE != value)) { this._SUPPLIER_NATURE = value; } } }
        private string _SUPPLIER_NAME;
        [DataMember()] public string SUPPLIER_NAME { get { return this._SUPPLIER_NAME; }
            set { if ((this._SUPPLIER_NAME != value)) { this._SUPPLIER_NAME = value; } } }
        private string _SUPPLIER_EN;
        [DataMember()] public string SUPPLIER_EN { get { return this._SUPPLIER_EN; }
            set { if ((this._SUPPLIER_EN != value)) { this._SUPPLIER_EN = value; } } }
        /// <summary>
        /// Identifier, bank and phone values are held as strings, so they are kept character for
        /// character with no numeric parsing, length check or format check in this class.
        /// </summary>
        private string _TAXPAYER_IDENTIFYCODE;
        [DataMember()] public string TAXPAYER_IDENTIFYCODE { get { return this._TAXPAYER_IDENTIFYCODE; }
            set { if ((this._TAXPAYER_IDENTIFYCODE != value)) { this._TAXPAYER_IDENTIFYCODE = value; } } }
        private string _SUPPLIER_DRAWER;
        [DataMember()] public string SUPPLIER_DRAWER { get { return this._SUPPLIER_DRAWER; }
            set { if ((this._SUPPLIER_DRAWER != value)) { this._SUPPLIER_DRAWER = value; } } }
        private string _BANK_NAME;
        [DataMember()] public string BANK_NAME { get { return this._BANK_NAME; }
            set { if ((this._BANK_NAME != value)) { this._BANK_NAME = value; } } }
        private string _BANK_ACCOUNT;
        [DataMember()] public string BANK_ACCOUNT { get { return this._BANK_ACCOUNT; }
            set { if ((this._BANK_ACCOUNT != value)) { this._BANK_ACCOUNT = value; } } }
        private string _SUPPLIER_TEL;
        [DataMember()] public string SUPPLIER_TEL { get { return this._SUPPLIER_TEL; }
            set { if ((this._SUPPLIER_TEL != value)) { this._SUPPLIER_TEL = value; } } }
        private string _SUPPLIER_MOBILE;
        [DataMember()] public string SUPPLIER_MOBILE { get { return this._SUPPLIER_MOBILE; }
            set { if ((this._SUPPLIER_MOBILE != value)) { this._SUPPLIER_MOBILE = value; } } }
        private string _SUPPLIER_PERSON;
        [DataMember()] public string SUPPLIER_PERSON { get { return this._SUPPLIER_PERSON; }
            set { if ((this._SUPPLIER_PERSON != value)) { this._SUPPLIER_PERSON = value; } } }
        private string _SUPPLIER_MAIL;
        [DataMember()] public string SUPPLIER_MAIL { get { return this._SUPPLIER_MAIL; }
            set { if ((this._SUPPLIER_MAIL != value)) { this._SUPPLIER_MAIL = value; } } }
        private string _SUPPLIER_TOPPERSON;
        [DataMember()] public string SUPPLIER_TOPPERSON { get { return this._SUPPLIER_TOPPERSON; }
            set { if ((this._SUPPLIER_TOPPERSON != value)) { this._SUPPLIER_TOPPERSON = value; } } }
        private string _SUPPLIER_TOPMOBILE;
        [DataMember()] public string SUPPLIER_TOPMOBILE { get { return this._SUPPLIER_TOPMOBILE; }
            set { if ((this._SUPPLIER_TOPMOBILE != value)) { this._SUPPLIER_TOPMOBILE = value; } } }
        private string _SUPPLIER_ADDRESS;
        [DataMember()] public string SUPPLIER_ADDRESS { get { return this._SUPPLIER_ADDRESS; }
            set { if ((this._SUPPLIER_ADDRESS != value)) { this._SUPPLIER_ADDRESS = value; } } }
        private Nullable<int> _SUPPLIER_TYPE;
        [DataMember()] public Nullable<int> SUPPLIER_TYPE { get { return this._SUPPLIER_TYPE; }
            set { if ((this._SUPPLIER_TYPE != value)) { this._SUPPLIER_TYPE = value; } } }
        private Nullable<int> _DELIVER_TYPE;
        [DataMember()] public Nullable<int> DELIVER_TYPE { get { return this._DELIVER_TYPE; }
            set { if ((this._DELIVER_TYPE != value)) { this._DELIVER_TYPE = value; } } }
        /// <summary>
        /// SUPPLIER_DAY is a plain Nullable&lt;int&gt; with no range check, so zero, negative and
        /// large values are all accepted.
        /// </summary>
        private Nullable<int> _SUPPLIER_DAY;
        [DataMember()] public Nullable<int> SUPPLIER_DAY { get { return this._SUPPLIER_DAY; }
            set { if ((this._SUPPLIER_DAY != value)) { this._SUPPLIER_DAY = value; } } }
        private Nullable<int> _SELLER_ID;
        [DataMember()] public Nullable<int> SELLER_ID { get { return this._SELLER_ID; }
            set { if ((this._SELLER_ID != value)) { this._SELLER_ID = value; } } }
        private string _SUPPLIER_CODE;
        [DataMember()] public string SUPPLIER_CODE { get { return this._SUPPLIER_CODE; }
            set { if ((this._SUPPLIER_CODE != value)) { this._SUPPLIER_CODE = value; } } }
        /// <summary>
        /// SUPPLIER_VALID uses Nullable&lt;short&gt;, unlike the int-typed codes around it, so a
        /// caller holding an int must cast it, and null is a third state besides any number.
        /// </summary>
        private Nullable<short> _SUPPLIER_VALID;
        [DataMember()] public Nullable<short> SUPPLIER_VALID { get { return this._SUPPLIER_VALID; }
            set { if ((this._SUPPLIER_VALID != value)) { this._SUPPLIER_VALID = value; } } }
        private Nullable<int> _STAFF_ID;
        [DataMember()] public Nullable<int> STAFF_ID { get { return this._STAFF_ID; }
            set { if ((this._STAFF_ID != value)) { this._STAFF_ID = value; } } }
        private string _STAFF_NAME;
        [DataMember()] public string STAFF_NAME { get { return this._STAFF_NAME; }
            set { if ((this._STAFF_NAME != value)) { this._STAFF_NAME = value; } } }
        /// <summary>
        /// OPERATE_DATE is stored as given; no time zone or DateTimeKind adjustment happens here.
        /// </summary>
        private Nullable<DateTime> _OPERATE_DATE;
        [DataMember()] public Nullable<DateTime> OPERATE_DATE { get { return this._OPERATE_DATE; }
            set { if ((this._OPERATE_DATE != value)) { this._OPERATE_DATE = value; } } }
        private string _SUPPLIER_DESC;
        [DataMember()] public string SUPPLIER_DESC { get { return this._SUPPLIER_DESC; }
            set { if ((this._SUPPLIER_DESC != value)) { this._SUPPLIER_DESC = value; } } } }
 }
