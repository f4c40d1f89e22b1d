/*
 * Defines three data holders for warehouse data. WAREHOUSEModel is a data contract for one
 * warehouse record, with nullable ids, codes, names, type and state codes, area, closing date,
 * seller id and description. WareHouseDeliverModel pairs one warehouse with shop fields and an
 * AddressList of DeliverAddressModel entries, each carrying its own shop id, name and address.
 * Every property uses the same guarded setter, which stores any value it receives. No range, code
 * or cross-field check is made anywhere.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// WAREHOUSE:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [DataContract]
    public class WAREHOUSEModel
    {
        #region Model
        /// <summary>
        /// The setter skips assignment only when the value is equal. With nullable value
        /// comparison, null to null and 5 to 5 skip while null to 5 stores, so the result always
        /// matches a plain assignment.
        /// </summary>
        private int? _WAREHOUSE_ID;
        /// <summary>
        ///  [DataMember]
        /// </summary>
        [DataMember]
        public int? WAREHOUSE_ID
        {
            set
            {
                if (this._WAREHOUSE_ID != value)
                {
                    this._WAREHOUSE_ID = value;
                }
            }
            get
            {
                return this._WAREHOUSE_ID;
            }
        }

        /// <summary>
        /// WAREHOUSE_IDS is a string next to the int? WAREHOUSE_ID, and it is not derived from or
        /// kept in step with it. Any text passes through unparsed.
        /// </summary>
        private string _WAREHOUSE_IDS;
        [DataMember]
        public string WAREHOUSE_IDS
        {
            set
            {
                if (this._WAREHOUSE_IDS != value)
                {
                    this._WAREHOUSE_IDS = value;
                }
            }
            get
            {
                return this._WAREHOUSE_IDS;
            }
        }
        /// <summary>
        /// WAREHOUSE_CODE is a string kept apart from WAREHOUSE_ID, and the uniqueness of either is
        /// not checked here.
        /// </summary>
        private string _WAREHOUSE_CODE;
        /// <summary>
        ///  [DataMember]
        /// </summary>
        [DataMember]
        public string WAREHOUSE_CODE
        {
            set
            {
                if (this._WAREHOUSE_CODE != value)
                {
                    this._WAREHOUSE_CODE = value;
                }
            }
            get
            {
                return this._WAREHOUSE_CODE;
            }
        }
        private string _WAREHOUSE_NAME;
        /// <summary>
        ///  [DataMember]
        /// </summary>
        [DataMember]
        public string WAREHOUSE_NAME
        {
            set
            {
                if (this._WAREHOUSE_NAME != value)
                {
                    this._WAREHOUSE_NAME = value;
                }
            }
            get
            {
                return this._WAREHOUSE_NAME;
            }
        }
        /// <summary>
        /// SERVERPART_ID is a string here, unlike the int? shop ids in the other classes. No
        /// conversion between the two forms is made in this file.
        /// </summary>
        private string _SERVERPART_ID;
        /// <summary>
        ///  [DataMember]
        /// </summary>
        [DataMember]
        public string SERVERPART_ID
        {
            set
            {
                if (this._SERVERPART_ID != value)
                {
                    this._SERVERPART_ID = value;
                }
            }
            get
            {
                return this._SERVERPART_ID;
            }
        }
        /// <summary>
        /// PROVINCE_CODE is stored as text, so a leading zero in a code survives, which an int
        /// field would drop.
        /// </summary>
        private string _PROVINCE_CODE;
        /// <summary>
        ///  [DataMember]
        /// </summary>
        [DataMember]
        public string PROVINCE_CODE
        {
            set
            {
                if (this._PROVINCE_CODE != value)
                {
                    this._PROVINCE_CODE = value;
                }
            }
            get
            {
                return this._PROVINCE_CODE;
            }
        }
        private string _ADDRESS;
        /// <summary>
        ///  [DataMember]
        /// </summary>
        [DataMember]
        public string ADDRESS
        {
            set
            {
                if (this._ADDRESS != value)
                {
                    this._ADDRESS = value;
                }
            }
            get
            {
                return this._ADDRESS;
            }
        }
        /// <summary>
        /// WAREHOUSE_TYPE accepts any short or null. The listed codes are not enforced, so an
        /// out-of-list value such as 5 is stored unchanged.
        /// </summary>
        private short? _WAREHOUSE_TYPE;
        /// <summary>
        /// 0:辅零件库;1:待处理半成品库;2:辅零件及半成品库 [DataMember]
        /// </summary>
        [DataMember]
        public short? WAREHOUSE_TYPE
        {
            set
            {
                if (this._WAREHOUSE_TYPE != value)
                {
                    this._WAREHOUSE_TYPE = value;
                }
            }
            get
            {
                return this._WAREHOUSE_TYPE;
            }
        }
        /// <summary>
        /// ADMINISTORAR is kept as spelled. Renaming it changes its serialized name, since
        /// DataMember without a Name uses the property name.
        /// </summary>
        private string _ADMINISTORAR;
        /// <summary>
        ///  [DataMember]
        /// </summary>
        [DataMember]
        public string ADMINISTORAR
        {
            set
            {
                if (this._ADMINISTORAR != value)
                {
                    this._ADMINISTORAR = value;
                }
            }
            get
            {
                return this._ADMINISTORAR;
            }
        }
        /// <summary>
        /// WAREHOUSE_AREA is a double? with no unit or sign check. A NaN area compares unequal to
        /// itself, so the guard still assigns it.
        /// </summary>
        private double? _WAREHOUSE_AREA;
        /// <summary>
        ///  [DataMember]
        /// </summary>
        [DataMember]
        public double? WAREHOUSE_AREA
        {
            set
            {
                if (this._WAREHOUSE_AREA != value)
                {
                    this._WAREHOUSE_AREA = value;
                }
            }
            get
            {
                return this._WAREHOUSE_AREA;
            }
        }
        /// <summary>
        /// The closing date is independent of WAREHOUSE_STATE; setting one does not change the
        /// other.
        /// </summary>
        private DateTime? _WAREHOUSE_CLOSEDATE;
        /// <summary>
        ///  [DataMember]
        /// </summary>
        [DataMember]
        public DateTime? WAREHOUSE_CLOSEDATE
        {
            set
            {
                if (this._WAREHOUSE_CLOSEDATE != value)
                {
                    this._WAREHOUSE_CLOSEDATE = value;
                }
            }
            get
            {
                return this._WAREHOUSE_CLOSEDATE;
            }
        }
        /// <summary>
        /// Like the type code, the state accepts any short, and a closed state does not require a
        /// closing date here.
        /// </summary>
        private short? _WAREHOUSE_STATE;
        /// <summary>
        /// 0:关闭;1:正常;2:冻结中 [DataMember]
        /// </summary>
        [DataMember]
        public short? WAREHOUSE_STATE
        {
            set
            {
                if (this._WAREHOUSE_STATE != value)
                {
                    this._WAREHOUSE_STATE = value;
                }
            }
            get
            {
                return this._WAREHOUSE_STATE;
            }
        }
        /// <summary>
        /// SELLER_ID is marked DataMember like the rest, so it is serialized with the record.
        /// Nothing links it to SERVERPART_ID.
        /// </summary>
        private int? _SELLER_ID;
        [DataMember]
        public int? SELLER_ID
        {
            set
            {
                if (this._SELLER_ID != value)
                {
                    this._SELLER_ID = value;
                }
            }
            get
            {
                return this._SELLER_ID;
            }
        }
        /// <summary>
        /// The description is free text, and no length limit is applied in this class.
        /// </summary>
        private string _WAREHOUSE_DESC;
        /// <summary>
        ///  [DataMember]
        /// </summary>
        [DataMember]
        public string WAREHOUSE_DESC
        {
            set
            {
                if (this._WAREHOUSE_DESC != value)
                {
                    this._WAREHOUSE_DESC = value;
                }
            }
            get
            {
                return this._WAREHOUSE_DESC;
            }
        }
        #endregion Model

    }
    /// <summary>
    /// Holds one warehouse with one shop plus a list of addresses. Its backing fields keep
    /// upper-case names while its properties use mixed case, so outside code, and any serializer
    /// working from properties, sees only names like WareHouse_ID.
    /// </summary>
    public class WareHouseDeliverModel
    {
        #region Model

        /// <summary>
        /// WareHouse_ID matches WAREHOUSE_ID in WAREHOUSEModel by meaning only; no conversion
        /// between the classes exists in this file.
        /// </summary>
        private int? _WAREHOUSE_ID;
        /// <summary>
        /// [DataMember]
        /// </summary>
        [DataMember]
        public int? WareHouse_ID
        {
            set
            {
                if (this._WAREHOUSE_ID != value)
                {
                    this._WAREHOUSE_ID = value;
                }
            }
            get
            {
                return this._WAREHOUSE_ID;
            }
        }
      
        private string _WAREHOUSE_NAME;
        /// <summary>
        ///  [DataMember]
        /// </summary>
        [DataMember]
        public string WareHouse_Name
        {
            set
            {
                if (this._WAREHOUSE_NAME != value)
                {
                    this._WAREHOUSE_NAME = value;
                }
            }
            get
            {
                return this._WAREHOUSE_NAME;
            }
        }
        /// <summary>
        /// WareHouse_Type uses the same codes as WAREHOUSE_TYPE but is a separate field, and no
        /// code here copies between the two classes.
        /// </summary>
        private short? _WAREHOUSE_TYPE;
        /// <summary>
        /// 0:辅零件库;1:待处理半成品库;2:辅零件及半成品库 [DataMember]
        /// </summary>
        [DataMember]
        public short? WareHouse_Type
        {
            set
            {
                if (this._WAREHOUSE_TYPE != value)
                {
                    this._WAREHOUSE_TYPE = value;
                }
            }
            get
            {
                return this._WAREHOUSE_TYPE;
            }
        }
      
        /// <summary>
        /// These shop fields duplicate those in each DeliverAddressModel, and nothing keeps them
        /// equal to any list entry.
        /// </summary>
        private int? _SERVERPARTSHOP_ID;
        /// <summary>
        /// [DataMember]
        /// </summary>
        [DataMember]
        public int? ServerpartShop_ID
        {
            set
            {
                if (this._SERVERPARTSHOP_ID != value)
                {
                    this._SERVERPARTSHOP_ID = value;
                }
            }
            get
            {
                return this._SERVERPARTSHOP_ID;
            }
        }

        private string _SHOPNAME;
        /// <summary>
        ///  [DataMember]
        /// </summary>
        [DataMember]
        public string ServerpartShop_Name
        {
            set
            {
                if (this._SHOPNAME != value)
                {
                    this._SHOPNAME = value;
                }
            }
            get
            {
                return this._SHOPNAME;
            }
        }
        private string _SHOPADRESS;
        /// <summary>
        ///  [DataMember]
        /// </summary>
        [DataMember]
        public string ServerpartShop_Address
        {
            set
            {
                if (this._SHOPADRESS != value)
                {
                    this._SHOPADRESS = value;
                }
            }
            get
            {
                return this._SHOPADRESS;
            }
        }
        /// <summary>
        /// AddressList compares by reference, so assigning a different list object with the same
        /// entries still stores it. The stored list is the caller's own object, so later adds or
        /// removes through either reference show in both. It stays null until set.
        /// </summary>
        private List<DeliverAddressModel> _AddressList;
        [DataMember]
        public List<DeliverAddressModel> AddressList
        {
            set
            {
                if (this._AddressList != value)
                {
                    this._AddressList = value;
                }
            }
            get
            {
                return this._AddressList;
            }
        }
        #endregion Model
    }
    /// <summary>
    /// One entry in AddressList, carrying the same three shop fields as the parent, each stored as
    /// given.
    /// </summary>
    public class DeliverAddressModel
    {
        #region Model
        private int? _SERVERPARTSHOP_ID;
        /// <summary>
        /// [DataMember]
        /// </summary>
        [DataMember]
        public int? ServerpartShop_ID
        {
            set
            {
                if (this._SERVERPARTSHOP_ID != value)
                {
                    this._SERVERPARTSHOP_ID = value;
                }
            }
            get
            {
                return this._SERVERPARTSHOP_ID;
            }
        }

        private string _SHOPNAME;
        /// <summary>
        ///  [DataMember]
        /// </summary>
        [DataMember]
        public string ServerpartShop_Name
        {
            set
            {
                if (this._SHOPNAME != value)
                {
                    this._SHOPNAME = value;
                }
            }
            get
            {
                return this._SHOPNAME;
            }
        }
        /// <summary>
        /// The address is kept as one free-text string, not split or checked.
        /// </summary>
        private string _SHOPADRESS;
        /// <summary>
        ///  [DataMember]
        /// </summary>
        [DataMember]
        public string ServerpartShop_Address
        {
            set
            {
                if (this._SHOPADRESS != value)
                {
                    this._SHOPADRESS = value;
                }
            }
            get
            {
                return this._SHOPADRESS;
            }
        }
        #endregion Model
    }
}
