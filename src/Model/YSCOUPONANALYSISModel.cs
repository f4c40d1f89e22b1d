/*
 * Carries one coupon analysis row for data-contract serialization. Each value sits in a private
 * field exposed by a property marked [DataMember], so a DataContractSerializer writes the
 * properties under their own names, not the fields. Every setter compares the incoming value with
 * the stored one and writes only when they differ, which leaves the field holding the same value a
 * plain assignment would. All numeric and date members are nullable, so an absent value stays
 * null.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// YSCOUPONANALYSIS:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [DataContract]
    public class YSCOUPONANALYSISModel
    {
        #region Model

        /// <summary>
        /// Fields carry no attributes; under [DataContract] only the [DataMember] properties below
        /// are serialized, so renaming a field does not change the contract but renaming a property
        /// does.
        /// </summary>
        private int? _YSCOUPONANALYSIS_ID;
        private string _COUPONANALYSIS_CODE;
        /// <summary>
        /// Held as a short, so values outside -32768 to 32767 cannot be stored; an unchecked cast
        /// of the int 40000 gives -25536.
        /// </summary>
        private short? _COUPONANALYSIS_TYPE;
        private int? _PROVINCE_CODE;
        private int? _SERVERPART_ID;
        private string _SERVERPART_CODE;
        private string _SERVERPART_NAME;
        private int? _SERVERPARTSHOP_ID;
        private string _SHOPCODE;
        private string _SHOPNAME;
        private string _MACHINECODE;
        /// <summary>
        /// Held as a long rather than a DateTime, and no conversion to a date happens in this
        /// class.
        /// </summary>
        private long? _COUPONANALYSIS_DATE;
        private int? _TICKETCOUNT;
        private double? _TOTALAMOUNT;
        private int? _COUPONCOUNT;
        private double? _COUPONAMOUNT;
        private double? _COUPONTOTALAMOUNT;
        private string _COUPONNAME;
        private DateTime? _DOWNLOAD_DATE;
        private string _COUPONANALYSIS_DESC;
        /// <summary>
        /// Without an explicit Order, DataContractSerializer emits members alphabetically, not in
        /// declaration order, so moving these properties does not change the serialized order.
        /// </summary>
        [DataMember]
        public int? YSCOUPONANALYSIS_ID
        {
            // For nullable ints the lifted != is false when both are null and true when exactly
            // one is null, so null to 5 writes and null to null skips, ending in the same stored
            // value either way.
            set
            {
                if (_YSCOUPONANALYSIS_ID != value)
                {
                    _YSCOUPONANALYSIS_ID = value;
                }
            }
            get { return _YSCOUPONANALYSIS_ID; }
        }
        [DataMember]
        public string COUPONANALYSIS_CODE
        {
            // String != compares contents, not references, so assigning an equal string with a
            // different reference leaves the old instance in place.
            set
            {
                if (_COUPONANALYSIS_CODE != value)
                {
                    _COUPONANALYSIS_CODE = value;
                }
            }
            get { return _COUPONANALYSIS_CODE; }
        }
        [DataMember]
        public short? COUPONANALYSIS_TYPE
        {
            set
            {
                if (_COUPONANALYSIS_TYPE != value)
                {
                    _COUPONANALYSIS_TYPE = value;
                }
            }
            get { return _COUPONANALYSIS_TYPE; }
        }
        [DataMember]
        public int? PROVINCE_CODE
        {
            set
            {
                if (_PROVINCE_CODE != value)
                {
                    _PROVINCE_CODE = value;
                }
            }
            get { return _PROVINCE_CODE; }
        }
        [DataMember]
        public int? SERVERPART_ID
        {
            set
            {
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;
                }
            }
            get { return _SERVERPART_ID; }
        }
        [DataMember]
        public string SERVERPART_CODE
        {
            set
            {
                if (_SERVERPART_CODE != value)
                {
                    _SERVERPART_CODE = value;
                }
            }
            get { return _SERVERPART_CODE; }
        }
        [DataMember]
        public string SERVERPART_NAME
        {
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;
                }
            }
            get { return _SERVERPART_NAME; }
        }
        [DataMember]
        public int? SERVERPARTSHOP_ID
        {
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
            get { return _SERVERPARTSHOP_ID; }
        }
        [DataMember]
        public string SHOPCODE
        {
            set
            {
                if (_SHOPCODE != value)
                {
                    _SHOPCODE = value;
                }
            }
            get { return _SHOPCODE; }
        }
        [DataMember]
        public string SHOPNAME
        {
            set
            {
                if (_SHOPNAME != value)
                {
                    _SHOPNAME = value;
                }
            }
            get { return _SHOPNAME; }
        }
        [DataMember]
        public string MACHINECODE
        {
            set
            {
                if (_MACHINECODE != value)
                {
                    _MACHINECODE = value;
                }
            }
            get { return _MACHINECODE; }
        }
        [DataMember]
        public long? COUPONANALYSIS_DATE
        {
            set
            {
                if (_COUPONANALYSIS_DATE != value)
                {
                    _COUPONANALYSIS_DATE = value;
                }
            }
            get { return _COUPONANALYSIS_DATE; }
        }
        [DataMember]
        public int? TICKETCOUNT
        {
            set
            {
                if (_TICKETCOUNT != value)
                {
                    _TICKETCOUNT = value;
                }
            }
            get { return _TICKETCOUNT; }
        }
        /// <summary>
        /// For double?, NaN != NaN is true, so assigning NaN over NaN still writes; other values
        /// follow the usual equality check.
        /// </summary>
        [DataMember]
        public double? TOTALAMOUNT
        {
            set
            {
                if (_TOTALAMOUNT != value)
                {
                    _TOTALAMOUNT = value;
                }
            }
            get { return _TOTALAMOUNT; }
        }
        [DataMember]
        public int? COUPONCOUNT
        {
            set
            {
                if (_COUPONCOUNT != value)
                {
                    _COUPONCOUNT = value;
                }
            }
            get { return _COUPONCOUNT; }
        }
        [DataMember]
        public double? COUPONAMOUNT
        {
            set
            {
                if (_COUPONAMOUNT != value)
                {
                    _COUPONAMOUNT = value;
                }
            }
            get { return _COUPONAMOUNT; }
        }
        /// <summary>
        /// Nothing computes COUPONTOTALAMOUNT from COUPONCOUNT and COUPONAMOUNT; all three are set
        /// independently.
        /// </summary>
        [DataMember]
        public double? COUPONTOTALAMOUNT
        {
            set
            {
                if (_COUPONTOTALAMOUNT != value)
                {
                    _COUPONTOTALAMOUNT = value;
                }
            }
            get { return _COUPONTOTALAMOUNT; }
        }
        [DataMember]
        public string COUPONNAME
        {
            set
            {
                if (_COUPONNAME != value)
                {
                    _COUPONNAME = value;
                }
            }
            get { return _COUPONNAME; }
        }
        /// <summary>
        /// DateTime equality compares ticks and ignores Kind, so a time equal in ticks but
        /// differing in Kind skips the write and the old Kind stays.
        /// </summary>
        [DataMember]
        public DateTime? DOWNLOAD_DATE
        {
            set
            {
                if (_DOWNLOAD_DATE != value)
                {
                    _DOWNLOAD_DATE = value;
                }
            }
            get { return _DOWNLOAD_DATE; }
        }
        /// <summary>
        /// The last data member; adding another property requires its own [DataMember] for it to be
        /// serialized.
        /// </summary>
        [DataMember]
        public string COUPONANALYSIS_DESC
        {
            set
            {
                if (_COUPONANALYSIS_DESC != value)
                {
                    _COUPONANALYSIS_DESC = value;
                }
            }
            get { return _COUPONANALYSIS_DESC; }
        }
        #endregion Model
    }
}
