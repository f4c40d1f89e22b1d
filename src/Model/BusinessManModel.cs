/*
 * Holds one party record as a DataContract with nullable ids, codes, names, state flags and audit
 * fields, plus two related lists. It also defines a separate search-criteria class. Each scalar
 * property wraps a private field, and its setter assigns only when the new value differs from the
 * stored one, using lifted equality for nullable types and ordinal comparison for strings. The two
 * list properties are plain auto-properties with no initializer, so they stay null until a caller
 * or the deserializer fills them. No member validates ranges, formats or links between records.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    //业主单位【商家】
    //经营主体
    //合作伙伴   发行伙伴 ，联盟伙伴
    [DataContract]
    public class BusinessManModel
    {
        /// <summary>
        /// Record key. As in every setter here, assigning null over null or 7 over 7 leaves the
        /// field untouched, while null over 7 clears it.
        /// </summary>
        private int? _OWNERUNIT_ID;
        [DataMember]
        public int? OWNERUNIT_ID
        {
            get { return _OWNERUNIT_ID; }
            set
            {
                if (_OWNERUNIT_ID != value)
                {
                    _OWNERUNIT_ID = value;
                }
            }
        }

        /// <summary>
        /// Parent reference with the same int? type as OWNERUNIT_ID. Nothing in this class checks
        /// it against OWNERUNIT_ID or against any other record.
        /// </summary>
        private int? _OWNERUNIT_PID;
        [DataMember]
        public int? OWNERUNIT_PID
        {
            get { return _OWNERUNIT_PID; }
            set
            {
                if (_OWNERUNIT_PID != value)
                {
                    _OWNERUNIT_PID = value;
                }
            }
        }

        private int? _PROVINCE_CODE;
        [DataMember]
        public int? PROVINCE_CODE
        {
            get { return _PROVINCE_CODE; }
            set
            {
                if (_PROVINCE_CODE != value)
                {
                    _PROVINCE_CODE = value;
                }
            }
        }

        /// <summary>
        /// Province values are plain int? fields. Nothing here derives one from the other, so a
        /// caller must set both.
        /// </summary>
        private int? _PROVINCE_BUSINESSCODE;
        [DataMember]
        public int? PROVINCE_BUSINESSCODE
        {
            get { return _PROVINCE_BUSINESSCODE; }
            set
            {
                if (_PROVINCE_BUSINESSCODE != value)
                {
                    _PROVINCE_BUSINESSCODE = value;
                }
            }
        }

        private string _OWNERUNIT_NAME;
        [DataMember]
        public string OWNERUNIT_NAME
        {
            get { return _OWNERUNIT_NAME; }
            set
            {
                if (_OWNERUNIT_NAME != value)
                {
                    _OWNERUNIT_NAME = value;
                }
            }
        }

        private string _OWNERUNIT_EN;
        [DataMember]
        public string OWNERUNIT_EN
        {
            get { return _OWNERUNIT_EN; }
            set
            {
                if (_OWNERUNIT_EN != value)
                {
                    _OWNERUNIT_EN = value;
                }
            }
        }

        private int? _OWNERUNIT_NATURE;
        [DataMember]
        public int? OWNERUNIT_NATURE
        {
            get { return _OWNERUNIT_NATURE; }
            set
            {
                if (_OWNERUNIT_NATURE != value)
                {
                    _OWNERUNIT_NATURE = value;
                }
            }
        }

        /// <summary>
        /// Held as text rather than a Guid, so any string is accepted. The setter's ordinal
        /// comparison treats upper- and lower-case spellings of the same value as a change.
        /// </summary>
        private string _OWNERUNIT_GUID;
        [DataMember]
        public string OWNERUNIT_GUID
        {
            get { return _OWNERUNIT_GUID; }
            set
            {
                if (_OWNERUNIT_GUID != value)
                {
                    _OWNERUNIT_GUID = value;
                }
            }
        }

        /// <summary>
        /// Ordering value as an int?. A null index is a separate state from 0 and is not replaced
        /// by any default here.
        /// </summary>
        private int? _OWNERUNIT_INDEX;
        [DataMember]
        public int? OWNERUNIT_INDEX
        {
            get { return _OWNERUNIT_INDEX; }
            set
            {
                if (_OWNERUNIT_INDEX != value)
                {
                    _OWNERUNIT_INDEX = value;
                }
            }
        }

        private string _OWNERUNIT_ICO;
        [DataMember]
        public string OWNERUNIT_ICO
        {
            get { return _OWNERUNIT_ICO; }
            set
            {
                if (_OWNERUNIT_ICO != value)
                {
                    _OWNERUNIT_ICO = value;
                }
            }
        }

        /// <summary>
        /// short? holds null or -32768 to 32767. The setter treats null and 0 as different, so
        /// clearing a 0 to null does assign.
        /// </summary>
        private short? _OWNERUNIT_STATE;
        [DataMember]
        public short? OWNERUNIT_STATE
        {
            get { return _OWNERUNIT_STATE; }
            set
            {
                if (_OWNERUNIT_STATE != value)
                {
                    _OWNERUNIT_STATE = value;
                }
            }
        }

        private int? _STAFF_ID;
        [DataMember]
        public int? STAFF_ID
        {
            get { return _STAFF_ID; }
            set
            {
                if (_STAFF_ID != value)
                {
                    _STAFF_ID = value;
                }
            }
        }

        private string _STAFF_NAME;
        [DataMember]
        public string STAFF_NAME
        {
            get { return _STAFF_NAME; }
            set
            {
                if (_STAFF_NAME != value)
                {
                    _STAFF_NAME = value;
                }
            }
        }

        private DateTime? _OPERATE_DATE;
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }

        private string _OWNERUNIT_DESC;
        [DataMember]
        public string OWNERUNIT_DESC
        {
            get { return _OWNERUNIT_DESC; }
            set
            {
                if (_OWNERUNIT_DESC != value)
                {
                    _OWNERUNIT_DESC = value;
                }
            }
        }

        /// <summary>
        /// Another short? flag. Null, 0 and 1 are all distinct stored values, and no range is
        /// enforced.
        /// </summary>
        private short? _ISSUPPORTPOINT;
        [DataMember]
        public short? ISSUPPORTPOINT
        {
            get { return _ISSUPPORTPOINT; }
            set
            {
                if (_ISSUPPORTPOINT != value)
                {
                    _ISSUPPORTPOINT = value;
                }
            }
        }

        /// <summary>
        /// DateTime? equality ignores Kind. A new value with equal ticks but a different Kind
        /// leaves the old value and its Kind in place.
        /// </summary>
        private DateTime? _DOWNLOAD_DATE;
        [DataMember]
        public DateTime? DOWNLOAD_DATE
        {
            get { return _DOWNLOAD_DATE; }
            set
            {
                if (_DOWNLOAD_DATE != value)
                {
                    _DOWNLOAD_DATE = value;
                }
            }
        }

        private int? _WECHATPUBLICSIGN_ID;
        [DataMember]
        public int? WECHATPUBLICSIGN_ID
        {
            get { return _WECHATPUBLICSIGN_ID; }
            set
            {
                if (_WECHATPUBLICSIGN_ID != value)
                {
                    _WECHATPUBLICSIGN_ID = value;
                }
            }
        }

        /// <summary>
        ///关联集合
        /// </summary>
        [DataMember]
        public List<LabelValueModel> ShopList { get; set; }//门店集合   

        /// <summary>
        /// Like ShopList above, this list has no initializer and no constructor fills it. It is
        /// null unless assigned or present in the serialized data, so callers must test for null
        /// before iterating.
        /// </summary>
        [DataMember]
        public List<AUTOTYPEModel> OrganizationList { get; set; }//局属分局集合   

    }

    /// <summary>
    /// Search criteria with no DataContract or DataMember marks. Nothing here holds a state, and
    /// each property is a plain auto-property without change checks.
    /// </summary>
    public class BMSearchModel
    {
        /// <summary>
        /// Held as a string while OWNERUNIT_ID is an int?, so comparing the two needs a conversion.
        /// </summary>
        public string BusinessManId { get; set; }
        public int? ProvinceCode { get; set; }
        /// <summary>
        /// Both ids are strings, so a value can be empty, null or any text. Nothing here parses or
        /// splits them.
        /// </summary>
        public string ServerpartId { get; set; }
        public string ServerpartShopId { get; set; }
        /// <summary>
        /// Same type as OWNERUNIT_STATE, so it covers null or -32768 to 32767.
        /// </summary>
        public short? ValidState { get; set; }
        /// <summary>
        /// Named in camelCase, unlike its siblings. Binding or serialization by name sees keyWord
        /// exactly as written.
        /// </summary>
        public KeyWord keyWord { get; set; }
        /// <summary>
        /// Empty constructor, so every criterion starts at its default of null.
        /// </summary>
        public BMSearchModel()
        {

        }
    }
}
