/*
 * Holds one record of scalar members with mixed nullable types, plus two nested members,
 * RtServerPart and ServerPartInfo, as a flat data-contract object. The scalar members use the same
 * guarded setter shape as COMMODITY_TEMPModel: each compares the incoming value with the stored
 * one before writing. The two nested members are plain auto-properties with no such check. No
 * member reads or updates another, so ID, code and name members that travel together must be kept
 * consistent by whoever fills the object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// [DataContract] makes serialization opt-in, so only members marked [DataMember] are written.
    /// A new property without the attribute stays off the wire. With no Name set, the contract name
    /// is the class name.
    /// </summary>
    [DataContract]
    public class SERVERPARTModel
    {
        /// <summary>
        /// Being int?, this keeps 0 and null apart. A caller using it as a key must check HasValue
        /// first rather than rely on a default of 0.
        /// </summary>
        private int? _SERVERPART_ID;
        [DataMember]
        public int? SERVERPART_ID
        {
            get { return this._SERVERPART_ID; }
            set
            {
                // This is the same lifted compare as the other guarded setters: null to 3 writes,
                // 3 to 3 skips, and 3 to null writes. After the setter runs, the field equals
                // value.
                int? _SERVERPART_ID_t = this._SERVERPART_ID;
                if (_SERVERPART_ID_t != value)
                {
                    this._SERVERPART_ID = value;

                }
            }
        }

        /// <summary>
        /// A string kept separately from SERVERPART_ID. It is not split, parsed or checked against
        /// the single ID.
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

        /// <summary>
        /// Free text with no length or format check.
        /// </summary>
        private string _SERVERPART_ADDRESS;
        [DataMember]
        public string SERVERPART_ADDRESS
        {
            get { return this._SERVERPART_ADDRESS; }
            set
            {
                string _SERVERPART_ADDRESS_t = this._SERVERPART_ADDRESS;
                if (_SERVERPART_ADDRESS_t != value)
                {
                    this._SERVERPART_ADDRESS = value;

                }
            }
        }

        /// <summary>
        /// Any int, including negatives, is accepted, since the setter checks no range.
        /// </summary>
        private int? _SERVERPART_INDEX;
        [DataMember]
        public int? SERVERPART_INDEX
        {
            get { return this._SERVERPART_INDEX; }
            set
            {
                int? _SERVERPART_INDEX_t = this._SERVERPART_INDEX;
                if (_SERVERPART_INDEX_t != value)
                {
                    this._SERVERPART_INDEX = value;

                }
            }
        }

        private string _EXPRESSWAY_NAME;
        [DataMember]
        public string EXPRESSWAY_NAME
        {
            get { return this._EXPRESSWAY_NAME; }
            set
            {
                string _EXPRESSWAY_NAME_t = this._EXPRESSWAY_NAME;
                if (_EXPRESSWAY_NAME_t != value)
                {
                    this._EXPRESSWAY_NAME = value;

                }
            }
        }

        /// <summary>
        /// long? rather than int?, so values above 2147483647 fit. Moving the value into an int
        /// needs an explicit cast, which wraps or throws past that limit depending on checked
        /// context.
        /// </summary>
        private long? _SELLERCOUNT;
        [DataMember]
        public long? SELLERCOUNT
        {
            get { return this._SELLERCOUNT; }
            set
            {
                long? _SELLERCOUNT_t = this._SELLERCOUNT;
                if (_SELLERCOUNT_t != value)
                {
                    this._SELLERCOUNT = value;

                }
            }
        }

        /// <summary>
        /// double? area value. Like the other area members it has no sign or range check.
        /// </summary>
        private double? _SERVERPART_AREA;
        [DataMember]
        public double? SERVERPART_AREA
        {
            get { return this._SERVERPART_AREA; }
            set
            {
                // double? != follows IEEE rules. NaN never equals itself, so assigning NaN always
                // writes. 0.0 equals -0.0, so assigning -0.0 over a stored 0.0 is skipped and the
                // field keeps +0.0.
                double? _SERVERPART_AREA_t = this._SERVERPART_AREA;
                if (_SERVERPART_AREA_t != value)
                {
                    this._SERVERPART_AREA = value;

                }
            }
        }

        /// <summary>
        /// decimal? keeps the exact digits given rather than a binary approximation as double
        /// would.
        /// </summary>
        private decimal? _SERVERPART_X;
        [DataMember]
        public decimal? SERVERPART_X
        {
            get { return this._SERVERPART_X; }
            set
            {
                // Decimal equality ignores scale: 1.50m equals 1.5m. Assigning 1.50m over a stored
                // 1.5m is therefore skipped, the field keeps scale 1, and ToString then gives
                // "1.5", not "1.50".
                decimal? _SERVERPART_X_t = this._SERVERPART_X;
                if (_SERVERPART_X_t != value)
                {
                    this._SERVERPART_X = value;

                }
            }
        }

        /// <summary>
        /// Set independently of SERVERPART_X, so one coordinate may be null while the other holds a
        /// value.
        /// </summary>
        private decimal? _SERVERPART_Y;
        [DataMember]
        public decimal? SERVERPART_Y
        {
            get { return this._SERVERPART_Y; }
            set
            {
                decimal? _SERVERPART_Y_t = this._SERVERPART_Y;
                if (_SERVERPART_Y_t != value)
                {
                    this._SERVERPART_Y = value;

                }
            }
        }

        /// <summary>
        /// Text, so leading zeros, spaces and plus signs are kept exactly as given.
        /// </summary>
        private string _SERVERPART_TEL;
        [DataMember]
        public string SERVERPART_TEL
        {
            get { return this._SERVERPART_TEL; }
            set
            {
                string _SERVERPART_TEL_t = this._SERVERPART_TEL;
                if (_SERVERPART_TEL_t != value)
                {
                    this._SERVERPART_TEL = value;

                }
            }
        }

        private string _SERVERPART_INFO;
        [DataMember]
        public string SERVERPART_INFO
        {
            get { return this._SERVERPART_INFO; }
            set
            {
                string _SERVERPART_INFO_t = this._SERVERPART_INFO;
                if (_SERVERPART_INFO_t != value)
                {
                    this._SERVERPART_INFO = value;

                }
            }
        }

        /// <summary>
        /// PROVINCE_CODE, CITY_CODE and COUNTY_CODE are int?, so leading zeros cannot be
        /// represented: 0123 and 123 are the same value. PROVINCE_NAME is a separate member that is
        /// not derived from this code.
        /// </summary>
        private int? _PROVINCE_CODE;
        [DataMember]
        public int? PROVINCE_CODE
        {
            get { return this._PROVINCE_CODE; }
            set
            {
                int? _PROVINCE_CODE_t = this._PROVINCE_CODE;
                if (_PROVINCE_CODE_t != value)
                {
                    this._PROVINCE_CODE = value;

                }
            }
        }

        private int? _CITY_CODE;
        [DataMember]
        public int? CITY_CODE
        {
            get { return this._CITY_CODE; }
            set
            {
                int? _CITY_CODE_t = this._CITY_CODE;
                if (_CITY_CODE_t != value)
                {
                    this._CITY_CODE = value;

                }
            }
        }

        private int? _COUNTY_CODE;
        [DataMember]
        public int? COUNTY_CODE
        {
            get { return this._COUNTY_CODE; }
            set
            {
                int? _COUNTY_CODE_t = this._COUNTY_CODE;
                if (_COUNTY_CODE_t != value)
                {
                    this._COUNTY_CODE = value;

                }
            }
        }

        /// <summary>
        /// Unlike PROVINCE_CODE, this code is a string, so its text is kept exactly, including
        /// leading zeros.
        /// </summary>
        private string _SERVERPART_CODE;
        [DataMember]
        public string SERVERPART_CODE
        {
            get { return this._SERVERPART_CODE; }
            set
            {
                string _SERVERPART_CODE_t = this._SERVERPART_CODE;
                if (_SERVERPART_CODE_t != value)
                {
                    this._SERVERPART_CODE = value;

                }
            }
        }

        /// <summary>
        /// The plural string form beside SERVERPART_CODE. The two are never compared or
        /// synchronised.
        /// </summary>
        private string _SERVERPART_CODES;
        [DataMember]
        public string SERVERPART_CODES
        {
            get { return this._SERVERPART_CODES; }
            set
            {
                string _SERVERPART_CODES_t = this._SERVERPART_CODES;
                if (_SERVERPART_CODES_t != value)
                {
                    this._SERVERPART_CODES = value;

                }
            }
        }

        private int? _FIELDENUM_ID;
        [DataMember]
        public int? FIELDENUM_ID
        {
            get { return this._FIELDENUM_ID; }
            set
            {
                int? _FIELDENUM_ID_t = this._FIELDENUM_ID;
                if (_FIELDENUM_ID_t != value)
                {
                    this._FIELDENUM_ID = value;

                }
            }
        }

        /// <summary>
        /// A plain string. It is not parsed or validated as an IP address, so any text is accepted.
        /// </summary>
        private string _SERVERPART_IPADDRESS;
        [DataMember]
        public string SERVERPART_IPADDRESS
        {
            get { return this._SERVERPART_IPADDRESS; }
            set
            {
                string _SERVERPART_IPADDRESS_t = this._SERVERPART_IPADDRESS;
                if (_SERVERPART_IPADDRESS_t != value)
                {
                    this._SERVERPART_IPADDRESS = value;

                }
            }
        }

        /// <summary>
        /// The three type-like members have different types: SERVERPART_TYPE is int?,
        /// STATISTIC_TYPE is short?, and STATISTICS_TYPE is string.
        /// </summary>
        private int? _SERVERPART_TYPE;
        [DataMember]
        public int? SERVERPART_TYPE
        {
            get { return this._SERVERPART_TYPE; }
            set
            {
                int? _SERVERPART_TYPE_t = this._SERVERPART_TYPE;
                if (_SERVERPART_TYPE_t != value)
                {
                    this._SERVERPART_TYPE = value;

                }
            }
        }

        /// <summary>
        /// double?, so fractional values are allowed and no range is checked.
        /// </summary>
        private double? _DAYINCAR;
        [DataMember]
        public double? DAYINCAR
        {
            get { return this._DAYINCAR; }
            set
            {
                double? _DAYINCAR_t = this._DAYINCAR;
                if (_DAYINCAR_t != value)
                {
                    this._DAYINCAR = value;

                }
            }
        }

        /// <summary>
        /// Kept as text, and the class neither parses nor validates it.
        /// </summary>
        private string _HKBL;
        [DataMember]
        public string HKBL
        {
            get { return this._HKBL; }
            set
            {
                string _HKBL_t = this._HKBL;
                if (_HKBL_t != value)
                {
                    this._HKBL = value;

                }
            }
        }

        /// <summary>
        /// DateTime? and not a string, unlike the date strings in COMMODITY_TEMPModel.
        /// </summary>
        private DateTime? _STARTDATE;
        [DataMember]
        public DateTime? STARTDATE
        {
            get { return this._STARTDATE; }
            set
            {
                // Equality looks at ticks only. A stored Unspecified 08:00 and an incoming Local
                // 08:00 compare equal, so the write is skipped and the stored value keeps Kind
                // Unspecified.
                DateTime? _STARTDATE_t = this._STARTDATE;
                if (_STARTDATE_t != value)
                {
                    this._STARTDATE = value;

                }
            }
        }

        private string _OWNEDCOMPANY;
        [DataMember]
        public string OWNEDCOMPANY
        {
            get { return this._OWNEDCOMPANY; }
            set
            {
                string _OWNEDCOMPANY_t = this._OWNEDCOMPANY;
                if (_OWNEDCOMPANY_t != value)
                {
                    this._OWNEDCOMPANY = value;

                }
            }
        }

        /// <summary>
        /// FLOORAREA, BUSINESSAREA and SHAREAREA are set independently. No check ties any one of
        /// them to the others.
        /// </summary>
        private double? _FLOORAREA;
        [DataMember]
        public double? FLOORAREA
        {
            get { return this._FLOORAREA; }
            set
            {
                double? _FLOORAREA_t = this._FLOORAREA;
                if (_FLOORAREA_t != value)
                {
                    this._FLOORAREA = value;

                }
            }
        }

        private double? _BUSINESSAREA;
        [DataMember]
        public double? BUSINESSAREA
        {
            get { return this._BUSINESSAREA; }
            set
            {
                double? _BUSINESSAREA_t = this._BUSINESSAREA;
                if (_BUSINESSAREA_t != value)
                {
                    this._BUSINESSAREA = value;

                }
            }
        }

        private double? _SHAREAREA;
        [DataMember]
        public double? SHAREAREA
        {
            get { return this._SHAREAREA; }
            set
            {
                double? _SHAREAREA_t = this._SHAREAREA;
                if (_SHAREAREA_t != value)
                {
                    this._SHAREAREA = value;

                }
            }
        }

        /// <summary>
        /// int? with no check against negative values.
        /// </summary>
        private int? _TOTALPARKING;
        [DataMember]
        public int? TOTALPARKING
        {
            get { return this._TOTALPARKING; }
            set
            {
                int? _TOTALPARKING_t = this._TOTALPARKING;
                if (_TOTALPARKING_t != value)
                {
                    this._TOTALPARKING = value;

                }
            }
        }

        private string _MANAGERCOMPANY;
        [DataMember]
        public string MANAGERCOMPANY
        {
            get { return this._MANAGERCOMPANY; }
            set
            {
                string _MANAGERCOMPANY_t = this._MANAGERCOMPANY;
                if (_MANAGERCOMPANY_t != value)
                {
                    this._MANAGERCOMPANY = value;

                }
            }
        }

        /// <summary>
        /// Independent of SERVERPART_NAME. Setting one does not fill in the other.
        /// </summary>
        private string _SHORTNAME;
        [DataMember]
        public string SHORTNAME
        {
            get { return this._SHORTNAME; }
            set
            {
                string _SHORTNAME_t = this._SHORTNAME;
                if (_SHORTNAME_t != value)
                {
                    this._SHORTNAME = value;

                }
            }
        }

        /// <summary>
        /// REGIONTYPE_ID and REGIONTYPE_NAME are separate members declared apart. The SPREGIONTYPE_
        /// ID, name and index trio is also unrelated to them in code.
        /// </summary>
        private int? _REGIONTYPE_ID;
        [DataMember]
        public int? REGIONTYPE_ID
        {
            get { return this._REGIONTYPE_ID; }
            set
            {
                int? _REGIONTYPE_ID_t = this._REGIONTYPE_ID;
                if (_REGIONTYPE_ID_t != value)
                {
                    this._REGIONTYPE_ID = value;

                }
            }
        }

        /// <summary>
        /// short? holds only -32768 to 32767. Casting a larger int into it needs an explicit cast,
        /// and an unchecked cast wraps.
        /// </summary>
        private short? _STATISTIC_TYPE;
        [DataMember]
        public short? STATISTIC_TYPE
        {
            get { return this._STATISTIC_TYPE; }
            set
            {
                // The short field and value widen to int? for the compare. Every short fits in an
                // int, so the result is exact.
                int? _STATISTIC_TYPE_t = this._STATISTIC_TYPE;
                if (_STATISTIC_TYPE_t != value)
                {
                    this._STATISTIC_TYPE = value;

                }
            }
        }

        private string _PROVINCE_NAME;
        [DataMember]
        public string PROVINCE_NAME
        {
            get { return this._PROVINCE_NAME; }
            set
            {
                string _PROVINCE_NAME_t = this._PROVINCE_NAME;
                if (_PROVINCE_NAME_t != value)
                {
                    this._PROVINCE_NAME = value;

                }
            }
        }

        private int? _SPREGIONTYPE_ID;
        [DataMember]
        public int? SPREGIONTYPE_ID
        {
            get { return this._SPREGIONTYPE_ID; }
            set
            {
                int? _SPREGIONTYPE_ID_t = this._SPREGIONTYPE_ID;
                if (_SPREGIONTYPE_ID_t != value)
                {
                    this._SPREGIONTYPE_ID = value;

                }
            }
        }

        private string _SPREGIONTYPE_NAME;
        [DataMember]
        public string SPREGIONTYPE_NAME
        {
            get { return this._SPREGIONTYPE_NAME; }
            set
            {
                string _SPREGIONTYPE_NAME_t = this._SPREGIONTYPE_NAME;
                if (_SPREGIONTYPE_NAME_t != value)
                {
                    this._SPREGIONTYPE_NAME = value;

                }
            }
        }

        private int? _SPREGIONTYPE_INDEX;
        [DataMember]
        public int? SPREGIONTYPE_INDEX
        {
            get { return this._SPREGIONTYPE_INDEX; }
            set
            {
                int? _SPREGIONTYPE_INDEX_t = this._SPREGIONTYPE_INDEX;
                if (_SPREGIONTYPE_INDEX_t != value)
                {
                    this._SPREGIONTYPE_INDEX = value;

                }
            }
        }

        private string _REGIONTYPE_NAME;
        [DataMember]
        public string REGIONTYPE_NAME
        {
            get { return this._REGIONTYPE_NAME; }
            set
            {
                string _REGIONTYPE_NAME_t = this._REGIONTYPE_NAME;
                if (_REGIONTYPE_NAME_t != value)
                {
                    this._REGIONTYPE_NAME = value;

                }
            }
        }

        /// <summary>
        /// Its name differs from STATISTIC_TYPE by one letter, but it is a separate string member
        /// serialized under its own name. Neither one sets the other.
        /// </summary>
        private string _STATISTICS_TYPE;
        [DataMember]
        public string STATISTICS_TYPE
        {
            get { return this._STATISTICS_TYPE; }
            set
            {
                string _STATISTICS_TYPE_t = this._STATISTICS_TYPE;
                if (_STATISTICS_TYPE_t != value)
                {
                    this._STATISTICS_TYPE = value;

                }
            }
        }

        /// <summary>
        /// These share names with members of COMMODITY_TEMPModel but are separate storage. Nothing
        /// copies values between the two classes.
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

        private string _SERVERPART_DESC;
        [DataMember]
        public string SERVERPART_DESC
        {
            get { return this._SERVERPART_DESC; }
            set
            {
                string _SERVERPART_DESC_t = this._SERVERPART_DESC;
                if (_SERVERPART_DESC_t != value)
                {
                    this._SERVERPART_DESC = value;

                }
            }
        }

        /// <summary>
        /// OWNERUNIT_ID and OWNERUNIT_NAME are set separately, and neither is derived from the
        /// other.
        /// </summary>
        private int? _OWNERUNIT_ID;
        [DataMember]
        public int? OWNERUNIT_ID
        {
            get { return this._OWNERUNIT_ID; }
            set
            {
                int? _OWNERUNIT_ID_t = this._OWNERUNIT_ID;
                if (_OWNERUNIT_ID_t != value)
                {
                    this._OWNERUNIT_ID = value;

                }
            }
        }

        private string _OWNERUNIT_NAME;
        [DataMember]
        public string OWNERUNIT_NAME
        {
            get { return this._OWNERUNIT_NAME; }
            set
            {
                string _OWNERUNIT_NAME_t = this._OWNERUNIT_NAME;
                if (_OWNERUNIT_NAME_t != value)
                {
                    this._OWNERUNIT_NAME = value;

                }
            }
        }
        /// <summary>
        /// An auto-property, so every assignment replaces the reference with no equality check. It
        /// stays null until assigned or deserialized, and its type must itself be serializable for
        /// this class to serialize.
        /// </summary>
        [DataMember]
        public RTSERVERPARTModel RtServerPart { get; set; }
        /// <summary>
        /// The list is not created by the class, so it is null until assigned. Calling Add on a
        /// fresh instance throws NullReferenceException. After deserialization, a missing element
        /// leaves it null, while an empty element gives an empty list.
        /// </summary>
        [DataMember]
        public List<SERVERPARTINFOModel> ServerPartInfo { get; set; }
    }

}
