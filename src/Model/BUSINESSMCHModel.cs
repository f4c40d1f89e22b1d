/*
 * BUSINESSMCHModel holds one record as private fields behind public properties so that a data
 * contract serializer can carry it. Each property has DataMember, so the serializer reads and
 * writes through the getters and setters and never touches the private fields by name. Every
 * setter stores the incoming value only when it differs from the held one under that type's !=
 * operator, and does nothing else. All value-typed fields are nullable, so a member that was never
 * set reads back as null rather than zero.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// BUSINESSMCHModel数据实体
    /// </summary>
    [DataContract]
    public class BUSINESSMCHModel
    {
        /// <summary>
        /// None of these fields has DataMember, so none is in the contract under its own name; they
        /// are reached only through the properties below.
        /// </summary>
        private int? _BUSINESSMCH_ID;
        private string _BUSINESS_NAME;
        private string _SUBBUSINESS_NAME;
        private string _CHANNELMCH_TYPE;
        private string _MERCHANT_CODE;
        private string _SUBMERCHANT_CODE;
        /// <summary>
        /// ROYALTY_RATE and SUBROYALTY_RATE hold whole numbers only, so a value such as 2.5 cannot
        /// be stored without conversion by the caller.
        /// </summary>
        private int? _ROYALTY_RATE;
        private int? _SUBROYALTY_RATE;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private DateTime? _OPERATE_DATE;
        /// <summary>
        /// short? limits the state to -32768 through 32767, or null.
        /// </summary>
        private short? _BUSINESSMCH_STATE;
        private string _BUSINESSMCH_DESC;


        #region IObjectModel 成员
        /// <summary>
        /// With no Name or Order given, each member is serialized under its exact property name,
        /// and the serializer orders members alphabetically; deserialization goes through the
        /// setter.
        /// </summary>
        [DataMember]
        public int? BUSINESSMCH_ID
        {
            set
            {
                // The lifted != on int? treats null and null as equal and null and 5 as unequal,
                // so setting null over null or 5 over 5 skips the store.
                if (_BUSINESSMCH_ID != value)
                {
                    _BUSINESSMCH_ID = value;
                

                }
            }
            get { return _BUSINESSMCH_ID; }
        }
        [DataMember]
        public string BUSINESS_NAME
        {
            set
            {
                // String != compares by ordinal value, so "ab" set over "AB" is stored, while an
                // equal copy leaves the held instance in place.
                if (_BUSINESS_NAME != value)
                {
                    _BUSINESS_NAME = value;
                

                }
            }
            get { return _BUSINESS_NAME; }
        }
        [DataMember]
        public string SUBBUSINESS_NAME
        {
            set
            {
                if (_SUBBUSINESS_NAME != value)
                {
                    _SUBBUSINESS_NAME = value;
                

                }
            }
            get { return _SUBBUSINESS_NAME; }
        }
        [DataMember]
        public string CHANNELMCH_TYPE
        {
            set
            {
                if (_CHANNELMCH_TYPE != value)
                {
                    _CHANNELMCH_TYPE = value;
                

                }
            }
            get { return _CHANNELMCH_TYPE; }
        }
        [DataMember]
        public string MERCHANT_CODE
        {
            set
            {
                if (_MERCHANT_CODE != value)
                {
                    _MERCHANT_CODE = value;
                

                }
            }
            get { return _MERCHANT_CODE; }
        }
        [DataMember]
        public string SUBMERCHANT_CODE
        {
            set
            {
                if (_SUBMERCHANT_CODE != value)
                {
                    _SUBMERCHANT_CODE = value;
                

                }
            }
            get { return _SUBMERCHANT_CODE; }
        }
        [DataMember]
        public int? ROYALTY_RATE
        {
            set
            {
                if (_ROYALTY_RATE != value)
                {
                    _ROYALTY_RATE = value;
                

                }
            }
            get { return _ROYALTY_RATE; }
        }
        [DataMember]
        public int? SUBROYALTY_RATE
        {
            set
            {
                if (_SUBROYALTY_RATE != value)
                {
                    _SUBROYALTY_RATE = value;
                

                }
            }
            get { return _SUBROYALTY_RATE; }
        }
        [DataMember]
        public int? STAFF_ID
        {
            set
            {
                if (_STAFF_ID != value)
                {
                    _STAFF_ID = value;
                

                }
            }
            get { return _STAFF_ID; }
        }
        [DataMember]
        public string STAFF_NAME
        {
            set
            {
                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;
                

                }
            }
            get { return _STAFF_NAME; }
        }
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            set
            {
                // DateTime equality compares ticks and ignores Kind: if Local 10:00 is held and
                // Utc 10:00 with the same ticks is set, they compare equal and the Local value
                // stays.
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                

                }
            }
            get { return _OPERATE_DATE; }
        }
        [DataMember]
        public short? BUSINESSMCH_STATE
        {
            set
            {
                if (_BUSINESSMCH_STATE != value)
                {
                    _BUSINESSMCH_STATE = value;
                

                }
            }
            get { return _BUSINESSMCH_STATE; }
        }
        /// <summary>
        /// Any property added to this class needs its own DataMember, or the serializer will skip
        /// it.
        /// </summary>
        [DataMember]
        public string BUSINESSMCH_DESC
        {
            set
            {
                if (_BUSINESSMCH_DESC != value)
                {
                    _BUSINESSMCH_DESC = value;
                

                }
            }
            get { return _BUSINESSMCH_DESC; }
        }



        #endregion


    }
}
