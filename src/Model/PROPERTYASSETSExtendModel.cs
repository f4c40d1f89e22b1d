/*
 * Extends a PROPERTYASSETS record, by inheriting PROPERTYASSETSModel, with region type, shop,
 * business state, total area, business project, contract and project-period values, plus a list of
 * ServerPartShopStateExtendModel items. Each value sits in a private field and is read and written
 * only through a DataMember property, so the properties, not the fields, form the serialized
 * contract. The setters do no validation or conversion. A caller fills the object and a serializer
 * or view reads it back, and no call order is required.
 */
namespace AlsaRen.Common.Model
{
    ///<summary>
    ///表PROPERTYASSETS的扩展类
    ///</summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class PROPERTYASSETSExtendModel : PROPERTYASSETSModel
    {
        /// <summary>
        /// Sets no defaults, so every field starts as null, including ShopList; readers must handle
        /// a null list rather than expect an empty one.
        /// </summary>
        public PROPERTYASSETSExtendModel()
        {
        }

        /// <summary>
        /// Null means the region type was not supplied; the lifted != in the setters treats null
        /// and 0 as different, so assigning 0 over null is written.
        /// </summary>
        private System.Nullable<int> _SPREGIONTYPE_ID;
        private string _SPREGIONTYPE_NAME;
        private System.Nullable<int> _SPREGIONTYPE_INDEX;
        /// <summary>
        /// Held as a string, while PROPERTYSHOPModel types its same-named id as int?, so copying
        /// the id between the two models needs an explicit parse or ToString.
        /// </summary>
        private string _SERVERPARTSHOP_ID;
        private string _SHOPNAME;
        /// <summary>
        /// A short? holds -32768 to 32767 or null; nothing limits it to the codes listed on the
        /// property, so any other number passes through unchanged.
        /// </summary>
        private System.Nullable<short> _BUSINESS_STATE;

        /// <summary>
        /// The setter stores the caller's list reference, so items a caller adds to or removes from
        /// that list after assigning it show through ShopList.
        /// </summary>
        private System.Collections.Generic.List<AlsaRen.Common.Model.ServerPartShopStateExtendModel> _ShopList;

        private System.Nullable<double> _TOTAL_AREA;
        private System.Nullable<int> _BUSINESSPROJECT_ID;
        private string _BUSINESSPROJECT_NAME;
        private System.Nullable<int> _REGISTERCOMPACT_ID;
        private string _COMPACT_NAME;
        private System.Nullable<System.DateTime> _PROJECT_STARTDATE;
        private System.Nullable<System.DateTime> _PROJECT_ENDDATE;
        private System.Nullable<short> _PROJECT_VALID;//1:有效；2:无效
        ///<summary>
        ///物业类型
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> SPREGIONTYPE_ID
        {
            get
            {
                return _SPREGIONTYPE_ID;
            }
            set
            {
                // The lifted != returns false when both sides are null or hold the same number, so
                // an equal value skips the write; the stored value ends up the same either way.
                if ((_SPREGIONTYPE_ID != value))
                {
                    _SPREGIONTYPE_ID = value;
                }
            }
        }

        ///<summary>
        ///物业类型
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SPREGIONTYPE_NAME
        {
            get
            {
                return _SPREGIONTYPE_NAME;
            }
            set
            {
                // String != compares content ordinally and is case-sensitive, so "Ab" over "ab" is
                // written, while identical text leaves the earlier instance in place.
                if ((_SPREGIONTYPE_NAME != value))
                {
                    _SPREGIONTYPE_NAME = value;
                }
            }
        }

        ///<summary>
        ///物业类型排序
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> SPREGIONTYPE_INDEX
        {
            get
            {
                return _SPREGIONTYPE_INDEX;
            }
            set
            {
                if ((_SPREGIONTYPE_INDEX != value))
                {
                    _SPREGIONTYPE_INDEX = value;
                }
            }
        }

        ///<summary>
		///服务区门店编码
        ///publickey sb_serverpart_shop(serverpartshop_id)
		///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SERVERPARTSHOP_ID
        {
            get
            {
                return _SERVERPARTSHOP_ID;
            }
            set
            {
                if ((_SERVERPARTSHOP_ID != value))
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }

        ///<summary>
        ///门店名称
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SHOPNAME
        {
            get
            {
                return _SHOPNAME;
            }
            set
            {
                if ((_SHOPNAME != value))
                {
                    _SHOPNAME = value;
                }
            }
        }

        ///<summary>
        ///0 ：空置、1 ：已租
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> BUSINESS_STATE
        {
            get
            {
                return _BUSINESS_STATE;
            }
            set
            {
                if ((_BUSINESS_STATE != value))
                {
                    _BUSINESS_STATE = value;
                }
            }
        }

        /// <summary>
        ///门店列表
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<ServerPartShopStateExtendModel> ShopList
        {
            get
            {
                return _ShopList;
            }
            set
            {
                // List<T> does not overload !=, so this compares references: a different list with
                // the same items is still written, and assigning the same instance again skips the
                // write.
                if (_ShopList != value)
                {
                    _ShopList = value;
                }
            }
        }

        ///<summary>
        ///楼盘总面积
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> TOTAL_AREA
        {
            get
            {
                return _TOTAL_AREA;
            }
            set
            {
                // With double comparison, 0.0 and -0.0 compare equal, so a stored 0.0 is kept when
                // -0.0 is assigned; NaN never equals itself, so it is written every time.
                if ((_TOTAL_AREA != value))
                {
                    _TOTAL_AREA = value;
                }
            }
        }

        ///<summary>
        ///经营项目
        ///sb_businessproject(businessproject_id)
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> BUSINESSPROJECT_ID
        {
            get
            {
                return _BUSINESSPROJECT_ID;
            }
            set
            {
                if ((_BUSINESSPROJECT_ID != value))
                {
                    _BUSINESSPROJECT_ID = value;
                }
            }
        }

        ///<summary>
        ///经营项目名称
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BUSINESSPROJECT_NAME
        {
            get
            {
                return _BUSINESSPROJECT_NAME;
            }
            set
            {
                if ((_BUSINESSPROJECT_NAME != value))
                {
                    _BUSINESSPROJECT_NAME = value;
                }
            }
        }

        ///<summary>
        /// 合同与租金标准
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> REGISTERCOMPACT_ID
        {
            get
            {
                return _REGISTERCOMPACT_ID;
            }
            set
            {
                if ((_REGISTERCOMPACT_ID != value))
                {
                    _REGISTERCOMPACT_ID = value;
                }
            }
        }

        ///<summary>
        /// 合同名称
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string COMPACT_NAME
        {
            get
            {
                return _COMPACT_NAME;
            }
            set
            {
                if ((_COMPACT_NAME != value))
                {
                    _COMPACT_NAME = value;
                }
            }
        }

        ///<summary>
        ///合同开始日期
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> PROJECT_STARTDATE
        {
            get
            {
                return _PROJECT_STARTDATE;
            }
            set
            {
                // DateTime equality looks only at ticks, not Kind, so assigning a UTC value whose
                // ticks match a stored Local value skips the write and the Local Kind is kept.
                if ((_PROJECT_STARTDATE != value))
                {
                    _PROJECT_STARTDATE = value;
                }
            }
        }
        ///<summary>
        ///合同结束日期
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> PROJECT_ENDDATE
        {
            get
            {
                return _PROJECT_ENDDATE;
            }
            set
            {
                // Nothing checks that the end date falls on or after PROJECT_STARTDATE; the two
                // dates are set independently and in any order.
                if ((_PROJECT_ENDDATE != value))
                {
                    _PROJECT_ENDDATE = value;
                }
            }
        }

        /// <summary>
        /// Unlike the other properties, this one has no summary: its codes are noted only on the
        /// backing field, and any other short value is stored as given.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> PROJECT_VALID
        {
            get
            {
                return _PROJECT_VALID;
            }
            set
            {
                if ((_PROJECT_VALID != value))
                {
                    _PROJECT_VALID = value;
                }
            }
        }
}
}
