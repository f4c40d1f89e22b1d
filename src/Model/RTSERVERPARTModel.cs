/*
 * Holds one RTSERVERPART record describing a server part: location and contact text, coordinates,
 * dates, area and parking figures, company and operator details, and three coded short values.
 * Every value is a private field read and written only through a DataMember property, so the
 * properties define the serialized shape and their names become the element names. There are no
 * computed members and no cross-field checks; areas, counts and codes are stored exactly as
 * assigned.
 */
using System;


namespace AlsaRen.Common.Model
{
    /// <summary>
    /// RTSERVERPART:数据对象
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class RTSERVERPARTModel
    {
        /// <summary>
        /// No defaults are set, so every numeric, date and text value starts null and serializes as
        /// null until assigned.
        /// </summary>
        public RTSERVERPARTModel()
        {
        }

        /// <summary>
        /// This is the record's own key, separate from SERVERPART_ID, and nothing keeps the two in
        /// step.
        /// </summary>
        private System.Nullable<int> _RTSERVERPART_ID;
        private System.Nullable<int> _SERVERPART_ID;
        /// <summary>
        /// Free text with no structure; an empty string is stored as given and stays distinct from
        /// null.
        /// </summary>
        private string _SERVERPART_ADDRESS;
        private string _EXPRESSWAY_NAME;
        /// <summary>
        /// A nullable count with no lower bound, so negative numbers are not rejected, and null
        /// stays distinct from 0 in the setter comparison.
        /// </summary>
        private System.Nullable<int> _SELLERCOUNT;
        /// <summary>
        /// A plain double? with no range check or stated unit; X and Y are set independently, so
        /// one can be null while the other holds a value.
        /// </summary>
        private System.Nullable<double> _SERVERPART_X;
        private System.Nullable<double> _SERVERPART_Y;
        /// <summary>
        /// Stored as text, so leading zeros and separators are kept exactly as assigned.
        /// </summary>
        private string _SERVERPART_TEL;
        /// <summary>
        /// A DateTime? here, while PROPERTYSHOPModel keeps its STARTDATE as a string, so values
        /// cannot be copied across without conversion.
        /// </summary>
        private System.Nullable<DateTime> _STARTDATE;
        /// <summary>
        /// The four area fields are independent double? values; nothing enforces that BUSINESSAREA
        /// or SHAREAREA fit inside SERVERPART_AREA or FLOORAREA.
        /// </summary>
        private System.Nullable<double> _SERVERPART_AREA;
        private System.Nullable<double> _FLOORAREA;
        private System.Nullable<double> _BUSINESSAREA;
        private System.Nullable<double> _SHAREAREA;
        /// <summary>
        /// An int?, so the total can be negative or null; null means unset, not zero.
        /// </summary>
        private System.Nullable<int> _TOTALPARKING;
        /// <summary>
        /// OWNEDCOMPANY and MANAGERCOMPANY are independent strings; the same name may appear in
        /// both.
        /// </summary>
        private string _OWNEDCOMPANY;
        private string _MANAGERCOMPANY;
        /// <summary>
        /// STAFF_ID and STAFF_NAME are set separately and never synced, so a name can remain after
        /// the id changes.
        /// </summary>
        private System.Nullable<int> _STAFF_ID;
        private string _STAFF_NAME;
        /// <summary>
        /// No setter refreshes this; a caller changing the record must assign OPERATE_DATE itself.
        /// </summary>
        private System.Nullable<System.DateTime> _OPERATE_DATE;
        /// <summary>
        /// No length limit is applied here; any text is kept as assigned.
        /// </summary>
        private string _SERVERPART_INFO;
        /// <summary>
        /// Held as text, so whatever format is assigned is kept verbatim.
        /// </summary>
        private string _CENTERSTAKE_NUM;
        /// <summary>
        /// Held as text, so leading zeros and letters survive; no length or format check happens
        /// here.
        /// </summary>
        private string _TAXPAYER_IDENTIFYCODE;
        /// <summary>
        /// These three short? codes accept any value from -32768 to 32767, and null means not set.
        /// </summary>
        private System.Nullable<short> _WATERINTAKE_TYPE;
        private System.Nullable<short> _SEWAGEDISPOSAL_TYPE;
        private System.Nullable<short> _BUSINESS_REGION;
        /// <summary>
        /// Plain text; nothing parses it into coordinates or codes when it is set.
        /// </summary>
        private string _SERVERPART_TARGET;


        ///<summary>
        ///主键
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> RTSERVERPART_ID
        {
            get
            {
                return this._RTSERVERPART_ID;
            }
            set
            {
                // Assigning 7 over 7 is skipped, while 7 over null, or null over 7, is written,
                // because the lifted != treats null as unequal to any number.
                if ((this._RTSERVERPART_ID != value))
                {
                    this._RTSERVERPART_ID = value;
                }
            }
        }

        ///<summary>
        ///服务区
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> SERVERPART_ID
        {
            get
            {
                return this._SERVERPART_ID;
            }
            set
            {
                if ((this._SERVERPART_ID != value))
                {
                    this._SERVERPART_ID = value;
                }
            }
        }

        ///<summary>
        ///服务区地址
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SERVERPART_ADDRESS
        {
            get
            {
                return this._SERVERPART_ADDRESS;
            }
            set
            {
                if ((this._SERVERPART_ADDRESS != value))
                {
                    this._SERVERPART_ADDRESS = value;
                }
            }
        }

        ///<summary>
        ///高速公路
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EXPRESSWAY_NAME
        {
            get
            {
                return this._EXPRESSWAY_NAME;
            }
            set
            {
                if ((this._EXPRESSWAY_NAME != value))
                {
                    this._EXPRESSWAY_NAME = value;
                }
            }
        }

        ///<summary>
        ///商家人数
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> SELLERCOUNT
        {
            get
            {
                return this._SELLERCOUNT;
            }
            set
            {
                if ((this._SELLERCOUNT != value))
                {
                    this._SELLERCOUNT = value;
                }
            }
        }

        ///<summary>
        ///地理坐标X
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> SERVERPART_X
        {
            get
            {
                return this._SERVERPART_X;
            }
            set
            {
                // With double !=, a NaN coordinate never equals itself, so assigning NaN always
                // writes; -0.0 over 0.0 counts as equal and is skipped.
                if ((this._SERVERPART_X != value))
                {
                    this._SERVERPART_X = value;
                }
            }
        }

        ///<summary>
        ///地理坐标Y
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> SERVERPART_Y
        {
            get
            {
                return this._SERVERPART_Y;
            }
            set
            {
                if ((this._SERVERPART_Y != value))
                {
                    this._SERVERPART_Y = value;
                }
            }
        }

        ///<summary>
        ///电话
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SERVERPART_TEL
        {
            get
            {
                return this._SERVERPART_TEL;
            }
            set
            {
                if ((this._SERVERPART_TEL != value))
                {
                    this._SERVERPART_TEL = value;
                }
            }
        }

        ///<summary>
        ///建筑日期
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<DateTime> STARTDATE
        {
            get
            {
                return this._STARTDATE;
            }
            set
            {
                // DateTime equality uses ticks only, so a UTC value with the same ticks as a
                // stored Local value skips the write and keeps the Local Kind.
                if ((this._STARTDATE != value))
                {
                    this._STARTDATE = value;
                }
            }
        }

        ///<summary>
        ///服务区面积
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> SERVERPART_AREA
        {
            get
            {
                return this._SERVERPART_AREA;
            }
            set
            {
                // This uses the same double comparison as the coordinates, so an area of -0.0
                // assigned over 0.0 is skipped and 0.0 remains.
                if ((this._SERVERPART_AREA != value))
                {
                    this._SERVERPART_AREA = value;
                }
            }
        }

        ///<summary>
        ///楼面面积
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> FLOORAREA
        {
            get
            {
                return this._FLOORAREA;
            }
            set
            {
                if ((this._FLOORAREA != value))
                {
                    this._FLOORAREA = value;
                }
            }
        }

        ///<summary>
        ///营业面积
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> BUSINESSAREA
        {
            get
            {
                return this._BUSINESSAREA;
            }
            set
            {
                // Assigning null clears the area; null over null is skipped because the lifted !=
                // returns false when both sides are null.
                if ((this._BUSINESSAREA != value))
                {
                    this._BUSINESSAREA = value;
                }
            }
        }

        ///<summary>
        ///可形成商业面积
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> SHAREAREA
        {
            get
            {
                return this._SHAREAREA;
            }
            set
            {
                if ((this._SHAREAREA != value))
                {
                    this._SHAREAREA = value;
                }
            }
        }

        ///<summary>
        ///停车位总数
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> TOTALPARKING
        {
            get
            {
                return this._TOTALPARKING;
            }
            set
            {
                // Setting the same count again does nothing, and no change notification is raised,
                // so observers must re-read the property.
                if ((this._TOTALPARKING != value))
                {
                    this._TOTALPARKING = value;
                }
            }
        }

        ///<summary>
        ///权属公司
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OWNEDCOMPANY
        {
            get
            {
                return this._OWNEDCOMPANY;
            }
            set
            {
                // String != is ordinal and case-sensitive, so "Co" over "CO" is written, while
                // identical text is skipped.
                if ((this._OWNEDCOMPANY != value))
                {
                    this._OWNEDCOMPANY = value;
                }
            }
        }

        ///<summary>
        ///管理公司
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MANAGERCOMPANY
        {
            get
            {
                return this._MANAGERCOMPANY;
            }
            set
            {
                if ((this._MANAGERCOMPANY != value))
                {
                    this._MANAGERCOMPANY = value;
                }
            }
        }

        ///<summary>
        ///操作人
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> STAFF_ID
        {
            get
            {
                return this._STAFF_ID;
            }
            set
            {
                if ((this._STAFF_ID != value))
                {
                    this._STAFF_ID = value;
                }
            }
        }

        ///<summary>
        ///操作人姓名
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string STAFF_NAME
        {
            get
            {
                return this._STAFF_NAME;
            }
            set
            {
                if ((this._STAFF_NAME != value))
                {
                    this._STAFF_NAME = value;
                }
            }
        }

        ///<summary>
        ///操作时间
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> OPERATE_DATE
        {
            get
            {
                return this._OPERATE_DATE;
            }
            set
            {
                if ((this._OPERATE_DATE != value))
                {
                    this._OPERATE_DATE = value;
                }
            }
        }

        ///<summary>
        ///服务区基本资料
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SERVERPART_INFO
        {
            get
            {
                return this._SERVERPART_INFO;
            }
            set
            {
                if ((this._SERVERPART_INFO != value))
                {
                    this._SERVERPART_INFO = value;
                }
            }
        }

        ///<summary>
        ///中心桩号
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CENTERSTAKE_NUM
        {
            get
            {
                return this._CENTERSTAKE_NUM;
            }
            set
            {
                if ((this._CENTERSTAKE_NUM != value))
                {
                    this._CENTERSTAKE_NUM = value;
                }
            }
        }

        ///<summary>
        ///纳税人识别码
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TAXPAYER_IDENTIFYCODE
        {
            get
            {
                return this._TAXPAYER_IDENTIFYCODE;
            }
            set
            {
                if ((this._TAXPAYER_IDENTIFYCODE != value))
                {
                    this._TAXPAYER_IDENTIFYCODE = value;
                }
            }
        }

        ///<summary>
        ///取水方式(1自来水/2管道水/3地下水)
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> WATERINTAKE_TYPE
        {
            get
            {
                return this._WATERINTAKE_TYPE;
            }
            set
            {
                // Any short is accepted; for example, 4 is stored even though the property's
                // summary lists only 1 to 3.
                if ((this._WATERINTAKE_TYPE != value))
                {
                    this._WATERINTAKE_TYPE = value;
                }
            }
        }

        ///<summary>
        ///污水排放方式(1自择水渠/2地下放流)
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> SEWAGEDISPOSAL_TYPE
        {
            get
            {
                return this._SEWAGEDISPOSAL_TYPE;
            }
            set
            {
                if ((this._SEWAGEDISPOSAL_TYPE != value))
                {
                    this._SEWAGEDISPOSAL_TYPE = value;
                }
            }
        }

        ///<summary>
        ///行政区划(1省会/2地级市/3县份)
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> BUSINESS_REGION
        {
            get
            {
                return this._BUSINESS_REGION;
            }
            set
            {
                // Null over a value writes null, so clearing the code means assigning null rather
                // than 0.
                if ((this._BUSINESS_REGION != value))
                {
                    this._BUSINESS_REGION = value;
                }
            }
        }

        ///<summary>
        ///服务区定位
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SERVERPART_TARGET
        {
            get
            {
                return this._SERVERPART_TARGET;
            }
            set
            {
                // Free text; nothing here links it to SERVERPART_X or SERVERPART_Y.
                if ((this._SERVERPART_TARGET != value))
                {
                    this._SERVERPART_TARGET = value;
                }
            }
        }
    }
}
