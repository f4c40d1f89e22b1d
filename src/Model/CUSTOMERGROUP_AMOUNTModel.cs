/*
 * Holds one record of nullable figures together with the ids, codes and month strings they are
 * keyed by. [DataMember] is on all seventeen properties. Single values sit beside plural string
 * members, for example SERVERPART_ID beside SERVERPART_IDS and SERVERPART_CODE beside
 * SERVERPART_CODES. Nothing keeps these members consistent with each other.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// CUSTOMERGROUP_AMOUNTModel
    /// </summary>

    [DataContract]
    public class CUSTOMERGROUP_AMOUNTModel
    {
        /// <summary>
        /// Empty constructor, so all fields start null. DataContractSerializer skips constructors
        /// on deserialization, so any default added here would be lost for received objects.
        /// </summary>
        public CUSTOMERGROUP_AMOUNTModel()
        { }
        #region Model
        private int? _CUSTOMERGROUP_AMOUNT_ID;
        /// <summary>
        /// The month fields are plain strings with no parsing. Nothing compares
        /// STATISTICS_MONTH_Start with STATISTICS_MONTH_End or requires Start to come before End.
        /// </summary>
        private string _STATISTICS_MONTH;
        private string _STATISTICS_MONTH_Start;
        private string _STATISTICS_MONTH_End;
        private int? _PROVINCE_ID;
        private int? _SERVERPART_ID;
        private string _SERVERPART_IDS;
        private string _SERVERPART_CODE;
        private string _SERVERPART_CODES;
        private string _SERVERPART_NAME;
        /// <summary>
        /// The amounts are double?, so null stays distinct from 0. Arithmetic on them is lifted:
        /// 3.5 + null yields null, so sums across records turn null as soon as one value is
        /// missing.
        /// </summary>
        private double? _AMOUNT_00;
        private double? _AMOUNT_90;
        private double? _AMOUNT_80;
        private double? _AMOUNT_70;
        private double? _AMOUNT_MALE;
        private double? _AMOUNT_FEMALE;
        /// <summary>
        /// TOTAL_COUNT is stored on its own and is not computed from the AMOUNT members.
        /// </summary>
        private int? _TOTAL_COUNT;
        [DataMember]
        public int? CUSTOMERGROUP_AMOUNT_ID
        {
            set { if (_CUSTOMERGROUP_AMOUNT_ID != value) _CUSTOMERGROUP_AMOUNT_ID = value; }
            get { return _CUSTOMERGROUP_AMOUNT_ID; }
        }
        [DataMember]
        public string STATISTICS_MONTH
        {
            set { if (_STATISTICS_MONTH != value) _STATISTICS_MONTH = value; }
            get { return _STATISTICS_MONTH; }
        }
        [DataMember]
        public string STATISTICS_MONTH_Start
        {
            set { if (_STATISTICS_MONTH_Start != value) _STATISTICS_MONTH_Start = value; }
            get { return _STATISTICS_MONTH_Start; }
        }
        [DataMember]
        public string STATISTICS_MONTH_End
        {
            set { if (_STATISTICS_MONTH_End != value) _STATISTICS_MONTH_End = value; }
            get { return _STATISTICS_MONTH_End; }
        }
        [DataMember]
        public int? PROVINCE_ID
        {
            set { if (_PROVINCE_ID != value) _PROVINCE_ID = value; }
            get { return _PROVINCE_ID; }
        }
        [DataMember]
        public int? SERVERPART_ID
        {
            set { if (_SERVERPART_ID != value) _SERVERPART_ID = value; }
            get { return _SERVERPART_ID; }
        }
        [DataMember]
        public string SERVERPART_IDS
        {
            set { if (_SERVERPART_IDS != value) _SERVERPART_IDS = value; }
            get { return _SERVERPART_IDS; }
        }
        [DataMember]
        public string SERVERPART_CODE
        {
            set { if (_SERVERPART_CODE != value) _SERVERPART_CODE = value; }
            get { return _SERVERPART_CODE; }
        }
        [DataMember]
        public string SERVERPART_CODES
        {
            set { if (_SERVERPART_CODES != value) _SERVERPART_CODES = value; }
            get { return _SERVERPART_CODES; }
        }
        [DataMember]
        public string SERVERPART_NAME
        {
            set { if (_SERVERPART_NAME != value) _SERVERPART_NAME = value; }
            get { return _SERVERPART_NAME; }
        }
        [DataMember]
        public double? AMOUNT_00
        {
            // For double?, NaN != NaN is true, so assigning NaN always reassigns the field. The
            // result is still the same as a plain assignment.
            set { if (_AMOUNT_00 != value) _AMOUNT_00 = value; }
            get { return _AMOUNT_00; }
        }
        [DataMember]
        public double? AMOUNT_90
        {
            set { if (_AMOUNT_90 != value) _AMOUNT_90 = value; }
            get { return _AMOUNT_90; }
        }
        [DataMember]
        public double? AMOUNT_80
        {
            set { if (_AMOUNT_80 != value) _AMOUNT_80 = value; }
            get { return _AMOUNT_80; }
        }
        [DataMember]
        public double? AMOUNT_70
        {
            set { if (_AMOUNT_70 != value) _AMOUNT_70 = value; }
            get { return _AMOUNT_70; }
        }
        [DataMember]
        public double? AMOUNT_MALE
        {
            set { if (_AMOUNT_MALE != value) _AMOUNT_MALE = value; }
            get { return _AMOUNT_MALE; }
        }
        [DataMember]
        public double? AMOUNT_FEMALE
        {
            set { if (_AMOUNT_FEMALE != value) _AMOUNT_FEMALE = value; }
            get { return _AMOUNT_FEMALE; }
        }
        [DataMember]
        public int? TOTAL_COUNT
        {
            set { if (_TOTAL_COUNT != value) _TOTAL_COUNT = value; }
            get { return _TOTAL_COUNT; }
        }
        #endregion Model
    }
}
