/*
 * Holds one commodity record plus query bounds as a flat data-contract object. It has no methods
 * beyond property accessors, and no member reads or writes another member's field. Each member is
 * a nullable value or a string with its own private field, so an instance made by new, or by
 * DataContractSerializer (which runs no constructor), starts with every member null. Identifiers
 * such as SERVERPART_ID sit beside names and plural string forms such as SERVERPART_IDS, and
 * nothing keeps them in step, so a caller that sets one must set the others. CREATE_DATE and
 * OPERATE_DATE are DateTime?, while every other date-like member is a string the class never
 * parses.
 */
using System;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Shares the AlsaRen.Common.Model contract namespace with SERVERPARTModel. Renaming or moving
    /// either class changes its wire contract. Each setter stores a value only when it differs from
    /// the current one, and absent members deserialize as null.
    /// </summary>
    [DataContract]
    public class COMMODITY_TEMPModel
    {
        private int? _COMMODITY_TEMP_ID;
        /// <summary>
        /// With no Name or Order given to [DataMember], the wire name is the property name.
        /// DataContractSerializer writes such members alphabetically rather than in declaration
        /// order, so adding a member can shift where others appear in the output.
        /// </summary>
        [DataMember]
        public int? COMMODITY_TEMP_ID
        {
            get { return this._COMMODITY_TEMP_ID; }
            set
            {
                // The lifted != on int? treats two nulls as equal and null against a number as
                // different. So null to 5 writes 5, 5 to 5 skips the write, and 5 to null writes
                // null. In every case the field ends up equal to value.
                int? _COMMODITY_TEMP_ID_t = this._COMMODITY_TEMP_ID;
                if (_COMMODITY_TEMP_ID_t != value)
                {
                    this._COMMODITY_TEMP_ID = value;

                }
            }
        }

        /// <summary>
        /// Int16? holds only -32768 to 32767. A caller holding an int must cast it, and an
        /// unchecked cast of 40000 wraps to 40000 - 65536 = -25536.
        /// </summary>
        private Int16? _DATA_TYPE;
        [DataMember]
        public Int16? DATA_TYPE
        {
            get { return this._DATA_TYPE; }
            set
            {
                // The Int16? field and the incoming value are both widened to int? for the
                // compare. Every short fits in an int, so the check is exact: 7 against 7 is equal
                // and the write is skipped.
                int? _DATA_TYPE_t = this._DATA_TYPE;
                if (_DATA_TYPE_t != value)
                {
                    this._DATA_TYPE = value;

                }
            }
        }

        private int? _COMMODITY_ID;
        [DataMember]
        public int? COMMODITY_ID
        {
            get { return this._COMMODITY_ID; }
            set
            {
                int? _COMMODITY_ID_t = this._COMMODITY_ID;
                if (_COMMODITY_ID_t != value)
                {
                    this._COMMODITY_ID = value;

                }
            }
        }

        private int? _COMMODITY_TYPE;
        [DataMember]
        public int? COMMODITY_TYPE
        {
            get { return this._COMMODITY_TYPE; }
            set
            {
                int? _COMMODITY_TYPE_t = this._COMMODITY_TYPE;
                if (_COMMODITY_TYPE_t != value)
                {
                    this._COMMODITY_TYPE = value;

                }
            }
        }

        private string _COMMODITY_TYPENAME;
        [DataMember]
        public string COMMODITY_TYPENAME
        {
            get { return this._COMMODITY_TYPENAME; }
            set
            {
                // String != compares contents ordinally and case-sensitively, not references. A
                // different string instance with the same text leaves the stored instance in
                // place, while "abc" over "ABC" replaces it. Null and empty differ, so "" replaces
                // null.
                string _COMMODITY_TYPENAME_t = this._COMMODITY_TYPENAME;
                if (_COMMODITY_TYPENAME_t != value)
                {
                    this._COMMODITY_TYPENAME = value;

                }
            }
        }

        private string _COMMODITY_NAME;
        [DataMember]
        public string COMMODITY_NAME
        {
            get { return this._COMMODITY_NAME; }
            set
            {
                string _COMMODITY_NAME_t = this._COMMODITY_NAME;
                if (_COMMODITY_NAME_t != value)
                {
                    this._COMMODITY_NAME = value;

                }
            }
        }

        /// <summary>
        /// Kept as text, so a value such as "0012" keeps its leading zeros and is compared
        /// character by character.
        /// </summary>
        private string _COMMODITY_BARCODE;
        [DataMember]
        public string COMMODITY_BARCODE
        {
            get { return this._COMMODITY_BARCODE; }
            set
            {
                string _COMMODITY_BARCODE_t = this._COMMODITY_BARCODE;
                if (_COMMODITY_BARCODE_t != value)
                {
                    this._COMMODITY_BARCODE = value;

                }
            }
        }

        /// <summary>
        /// Independent of the SERVERPART_ID in SERVERPARTModel. Copying a value between the two
        /// models is left to the caller.
        /// </summary>
        private int? _SERVERPART_ID;
        [DataMember]
        public int? SERVERPART_ID
        {
            get { return this._SERVERPART_ID; }
            set
            {
                int? _SERVERPART_ID_t = this._SERVERPART_ID;
                if (_SERVERPART_ID_t != value)
                {
                    this._SERVERPART_ID = value;

                }
            }
        }

        /// <summary>
        /// One string beside the single SERVERPART_ID. The class never splits it or checks it
        /// against SERVERPART_ID.
        /// </summary>
        private string _SERVERPART_IDS;
        [DataMember]
        public string SERVERPART_IDS
        {
            get { return this._SERVERPART_IDS; }
            set
            {
                string _SERVERPART_IDS_t = this._SERVERPART_IDS;
                if (_SERVERPART_IDS_t != value)
                {
                    this._SERVERPART_IDS = value;

                }
            }
        }

        private string _SERVERPART_NAME;
        [DataMember]
        public string SERVERPART_NAME
        {
            get { return this._SERVERPART_NAME; }
            set
            {
                string _SERVERPART_NAME_t = this._SERVERPART_NAME;
                if (_SERVERPART_NAME_t != value)
                {
                    this._SERVERPART_NAME = value;

                }
            }
        }

        private int? _BUSINESSTYPE;
        [DataMember]
        public int? BUSINESSTYPE
        {
            get { return this._BUSINESSTYPE; }
            set
            {
                int? _BUSINESSTYPE_t = this._BUSINESSTYPE;
                if (_BUSINESSTYPE_t != value)
                {
                    this._BUSINESSTYPE = value;

                }
            }
        }

        private int? _QUALIFICATION_ID;
        [DataMember]
        public int? QUALIFICATION_ID
        {
            get { return this._QUALIFICATION_ID; }
            set
            {
                int? _QUALIFICATION_ID_t = this._QUALIFICATION_ID;
                if (_QUALIFICATION_ID_t != value)
                {
                    this._QUALIFICATION_ID = value;

                }
            }
        }

        /// <summary>
        /// Text rather than DateTime, so no format is enforced or converted. Two spellings of the
        /// same moment count as different strings, and the newer one is stored.
        /// </summary>
        private string _QUALIFICATION_DATE;
        [DataMember]
        public string QUALIFICATION_DATE
        {
            get { return this._QUALIFICATION_DATE; }
            set
            {
                string _QUALIFICATION_DATE_t = this._QUALIFICATION_DATE;
                if (_QUALIFICATION_DATE_t != value)
                {
                    this._QUALIFICATION_DATE = value;

                }
            }
        }

        private string _QUALIFICATION_DELAYDATE;
        [DataMember]
        public string QUALIFICATION_DELAYDATE
        {
            get { return this._QUALIFICATION_DELAYDATE; }
            set
            {
                string _QUALIFICATION_DELAYDATE_t = this._QUALIFICATION_DELAYDATE;
                if (_QUALIFICATION_DELAYDATE_t != value)
                {
                    this._QUALIFICATION_DELAYDATE = value;

                }
            }
        }

        private string _STATISTICS_DATE;
        [DataMember]
        public string STATISTICS_DATE
        {
            get { return this._STATISTICS_DATE; }
            set
            {
                string _STATISTICS_DATE_t = this._STATISTICS_DATE;
                if (_STATISTICS_DATE_t != value)
                {
                    this._STATISTICS_DATE = value;

                }
            }
        }

        private DateTime? _CREATE_DATE;
        [DataMember]
        public DateTime? CREATE_DATE
        {
            get { return this._CREATE_DATE; }
            set
            {
                // DateTime equality compares Ticks only and ignores Kind. A Utc value with the
                // same ticks as a stored Local value is treated as equal, so the write is skipped
                // and the stored Kind stays Local, which is the Kind the serializer then sees.
                DateTime? _CREATE_DATE_t = this._CREATE_DATE;
                if (_CREATE_DATE_t != value)
                {
                    this._CREATE_DATE = value;

                }
            }
        }

        /// <summary>
        /// STAFF_ID and STAFF_NAME are set separately, and neither setter fills in or checks the
        /// other.
        /// </summary>
        private int? _STAFF_ID;
        [DataMember]
        public int? STAFF_ID
        {
            get { return this._STAFF_ID; }
            set
            {
                int? _STAFF_ID_t = this._STAFF_ID;
                if (_STAFF_ID_t != value)
                {
                    this._STAFF_ID = value;

                }
            }
        }

        private string _STAFF_NAME;
        [DataMember]
        public string STAFF_NAME
        {
            get { return this._STAFF_NAME; }
            set
            {
                string _STAFF_NAME_t = this._STAFF_NAME;
                if (_STAFF_NAME_t != value)
                {
                    this._STAFF_NAME = value;

                }
            }
        }

        private DateTime? _OPERATE_DATE;
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            get { return this._OPERATE_DATE; }
            set
            {
                DateTime? _OPERATE_DATE_t = this._OPERATE_DATE;
                if (_OPERATE_DATE_t != value)
                {
                    this._OPERATE_DATE = value;

                }
            }
        }

        /// <summary>
        /// Uses the same widening compare as DATA_TYPE, so any Int16 value is compared exactly.
        /// </summary>
        private Int16? _COMMODITY_TEMP_STATE;
        [DataMember]
        public Int16? COMMODITY_TEMP_STATE
        {
            get { return this._COMMODITY_TEMP_STATE; }
            set
            {
                int? _COMMODITY_TEMP_STATE_t = this._COMMODITY_TEMP_STATE;
                if (_COMMODITY_TEMP_STATE_t != value)
                {
                    this._COMMODITY_TEMP_STATE = value;

                }
            }
        }

        private string _COMMODITY_TEMP_DESC;
        [DataMember]
        public string COMMODITY_TEMP_DESC
        {
            get { return this._COMMODITY_TEMP_DESC; }
            set
            {
                string _COMMODITY_TEMP_DESC_t = this._COMMODITY_TEMP_DESC;
                if (_COMMODITY_TEMP_DESC_t != value)
                {
                    this._COMMODITY_TEMP_DESC = value;

                }
            }
        }
        /// <summary>
        /// The SEARCH_ and OPERATE_ start and end pairs are strings the class never compares with
        /// each other. Nothing stops an end earlier than its start, or one bound being set without
        /// the other.
        /// </summary>
        private string _SEARCH_STARTDATE;
        [DataMember]
        public string SEARCH_STARTDATE
        {
            get { return this._SEARCH_STARTDATE; }
            set
            {
                string _SEARCH_STARTDATE_t = this._SEARCH_STARTDATE;
                if (_SEARCH_STARTDATE_t != value)
                {
                    this._SEARCH_STARTDATE = value;

                }
            }
        }

        private string _SEARCH_ENDDATE;
        [DataMember]
        public string SEARCH_ENDDATE
        {
            get { return this._SEARCH_ENDDATE; }
            set
            {
                string _SEARCH_ENDDATE_t = this._SEARCH_ENDDATE;
                if (_SEARCH_ENDDATE_t != value)
                {
                    this._SEARCH_ENDDATE = value;

                }
            }
        }

        /// <summary>
        /// Unlike OPERATE_DATE, which is DateTime?, these bounds are strings, so any conversion
        /// between them is the caller's job.
        /// </summary>
        private string _OPERATE_STARTDATE;
        [DataMember]
        public string OPERATE_STARTDATE
        {
            get { return this._OPERATE_STARTDATE; }
            set
            {
                string _OPERATE_STARTDATE_t = this._OPERATE_STARTDATE;
                if (_OPERATE_STARTDATE_t != value)
                {
                    this._OPERATE_STARTDATE = value;

                }
            }
        }

        private string _OPERATE_ENDDATE;
        [DataMember]
        public string OPERATE_ENDDATE
        {
            get { return this._OPERATE_ENDDATE; }
            set
            {
                string _OPERATE_ENDDATE_t = this._OPERATE_ENDDATE;
                if (_OPERATE_ENDDATE_t != value)
                {
                    this._OPERATE_ENDDATE = value;

                }
            }
        }
    }

}
