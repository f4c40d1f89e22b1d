/*
 * A serializable record of one approval entry: approval identity, target table, applicant and
 * approver names, timing and rejection details. Each value sits in a private backing field exposed
 * through a property marked DataMember, so a DataContractSerializer reads and writes the
 * properties, not the fields. Setters compare before assigning, which only skips a redundant
 * store; no event or dirty flag is raised, so the result matches a plain assignment. Nullable
 * numbers stay null until set, which lets callers tell an absent value from zero.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// AlsaRen.Common.Model.APPLYAPPROVE
    /// </summary>
    [DataContract]
    public class APPLYAPPROVEModel
    {
        #region Model
        private int? _APPLYAPPROVE_ID;
        [DataMember]
        public int? APPLYAPPROVE_ID
        {
            // Lifted comparison on int?: null against null counts as equal and skips the store,
            // while null against 5 counts as different and assigns.
            set { if (_APPLYAPPROVE_ID != value) { _APPLYAPPROVE_ID = value; } }
            get { return _APPLYAPPROVE_ID; }
        }
        private int? _TABLE_ID;
        [DataMember]
        public int? TABLE_ID
        {
            set { if (_TABLE_ID != value) { _TABLE_ID = value; } }
            get { return _TABLE_ID; }
        }
        /// <summary>
        /// Kept as a string beside the single int? TABLE_ID; the two are separate fields and
        /// nothing in this class keeps them consistent.
        /// </summary>
        private string _TABLE_IDS;
        [DataMember]
        public string TABLE_IDS
        {
            set { if (_TABLE_IDS != value) { _TABLE_IDS = value; } }
            get { return _TABLE_IDS; }
        }
        private string _TABLE_NAME;
        [DataMember]
        public string TABLE_NAME
        {
            set { if (_TABLE_NAME != value) { _TABLE_NAME = value; } }
            get { return _TABLE_NAME; }
        }
        private int? _APPLYAPPROVE_TYPE;
        [DataMember]
        public int? APPLYAPPROVE_TYPE
        {
            set { if (_APPLYAPPROVE_TYPE != value) { _APPLYAPPROVE_TYPE = value; } }
            get { return _APPLYAPPROVE_TYPE; }
        }
        private string _APPLYAPPROVE_NAME;
        [DataMember]
        public string APPLYAPPROVE_NAME
        {
            set { if (_APPLYAPPROVE_NAME != value) { _APPLYAPPROVE_NAME = value; } }
            get { return _APPLYAPPROVE_NAME; }
        }
        private string _APPLYAPPROVE_INFO;
        [DataMember]
        public string APPLYAPPROVE_INFO
        {
            set { if (_APPLYAPPROVE_INFO != value) { _APPLYAPPROVE_INFO = value; } }
            get { return _APPLYAPPROVE_INFO; }
        }
        /// <summary>
        /// Dates are held as strings, so no parsing or format check happens in this class; whatever
        /// text the caller supplies is stored and serialized unchanged.
        /// </summary>
        private string _APPLYAPPROVE_DATE;
        [DataMember]
        public string APPLYAPPROVE_DATE
        {
            set { if (_APPLYAPPROVE_DATE != value) { _APPLYAPPROVE_DATE = value; } }
            get { return _APPLYAPPROVE_DATE; }
        }
        /// <summary>
        /// Both backing fields are declared together ahead of their properties; each property still
        /// reads and writes only its own field.
        /// </summary>
        private string _APPLYAPPROVE_DATE_Start;
        private string _APPLYAPPROVE_DATE_End;
        [DataMember]
        public string APPLYAPPROVE_DATE_Start
        {
            set { if (_APPLYAPPROVE_DATE_Start != value) _APPLYAPPROVE_DATE_Start = value; }
            get { return _APPLYAPPROVE_DATE_Start; }
        }
        [DataMember]
        public string APPLYAPPROVE_DATE_End
        {
            set { if (_APPLYAPPROVE_DATE_End != value) _APPLYAPPROVE_DATE_End = value; }
            get { return _APPLYAPPROVE_DATE_End; }
        }
        private string _APPROVED_NAME;
        [DataMember]
        public string APPROVED_NAME
        {
            set { if (_APPROVED_NAME != value) { _APPROVED_NAME = value; } }
            get { return _APPROVED_NAME; }
        }
        /// <summary>
        /// Nullable double, so fractional values are kept and null remains distinct from 0.0.
        /// </summary>
        private double? _TIME_EFFICIENCY;
        [DataMember]
        public double? TIME_EFFICIENCY
        {
            set { if (_TIME_EFFICIENCY != value) { _TIME_EFFICIENCY = value; } }
            get { return _TIME_EFFICIENCY; }
        }
        private int? _STAFF_ID;
        [DataMember]
        public int? STAFF_ID
        {
            set { if (_STAFF_ID != value) { _STAFF_ID = value; } }
            get { return _STAFF_ID; }
        }
        private string _STAFF_NAME;
        [DataMember]
        public string STAFF_NAME
        {
            set { if (_STAFF_NAME != value) { _STAFF_NAME = value; } }
            get { return _STAFF_NAME; }
        }
        /// <summary>
        /// Declared short?, narrower than the int? identifiers around it; a caller holding an int
        /// must cast it explicitly to assign it here.
        /// </summary>
        private short? _MOBILE_APPROVE;
        [DataMember]
        public short? MOBILE_APPROVE
        {
            set { if (_MOBILE_APPROVE != value) { _MOBILE_APPROVE = value; } }
            get { return _MOBILE_APPROVE; }
        }
        private int? _REJECT_ID;
        [DataMember]
        public int? REJECT_ID
        {
            set { if (_REJECT_ID != value) { _REJECT_ID = value; } }
            get { return _REJECT_ID; }
        }
        private int? _REJECT_TYPE;
        [DataMember]
        public int? REJECT_TYPE
        {
            set { if (_REJECT_TYPE != value) { _REJECT_TYPE = value; } }
            get { return _REJECT_TYPE; }
        }
        private string _REJECT_STAFF;
        [DataMember]
        public string REJECT_STAFF
        {
            set { if (_REJECT_STAFF != value) { _REJECT_STAFF = value; } }
            get { return _REJECT_STAFF; }
        }
        private string _REJECT_NAME;
        [DataMember]
        public string REJECT_NAME
        {
            set { if (_REJECT_NAME != value) { _REJECT_NAME = value; } }
            get { return _REJECT_NAME; }
        }
        #endregion Model
    }
}
