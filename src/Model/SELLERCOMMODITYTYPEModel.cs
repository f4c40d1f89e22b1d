/*
 * Carries one seller commodity type record through DataContractSerializer, using the same guarded
 * setters as the commodity model. It also holds a CommodityList of TypeAndGoodModel items, so a
 * single message can nest a type with the goods listed under it. No property reads or updates
 * another, and nothing checks that the nested goods carry this type's id. SellerGoodsTypeModel is
 * a separate plain pair of an id and a name with no contract attributes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using System.Data.Common;
using System.Data.Linq;
using System.Linq.Expressions;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Member order follows ordinal name order: ADDTIME comes first and WAREHOUSE_NAME last.
    /// CommodityList follows the three AUTOTYPE_ members, and SERVERPARTSHOP_ID precedes
    /// SERVERPART_ID because 'S' sorts before '_'. Renaming any property changes the element that
    /// peers must expect.
    /// </summary>
    [DataContract]

    public class SELLERCOMMODITYTYPEModel
    {
        
        /// <summary>
        /// With no initializers and no constructor, each field stays null until it is assigned,
        /// including after deserialization of a message that omits the member.
        /// </summary>
        private System.Nullable<int> _SELLERCOMMODITYTYPE_ID;
        
        private string _SELLERCOMMODITYTYPE_IDS;
        
        private System.Nullable<int> _TYPE_PID;
        
        private string _TYPE_NAME;
        
        private System.Nullable<int> _TYPE_INDEX;
        
        private string _SELLERCOMMODITYTYPE_ICO;
        
        private System.Nullable<short> _TYPE_STATE;
        
        private string _TYPE_DESC;
        
        private System.Nullable<System.DateTime> _ADDTIME;
        
        private System.Nullable<int> _SELLER_ID;
        
        private System.Nullable<int> _SERVERPART_ID;
        
        private System.Nullable<int> _SERVERPARTSHOP_ID;
        
        private string _AUTOTYPE_STAFF;

        private System.Nullable<short> _AUTOTYPE_TYPEID;
        
        private string _AUTOTYPE_TYPENAME;

        private System.Nullable<int> _WAREHOUSE_ID;
        
        private string _WAREHOUSE_NAME;

        [DataMember]
        public System.Nullable<int> SELLERCOMMODITYTYPE_ID
        {
            get
            {
                return this._SELLERCOMMODITYTYPE_ID;
            }
            set
            {
                // Lifted != lets null-to-value, value-to-null and value-to-value changes through,
                // and skips equal values. The stored result matches a plain assignment.
                if ((this._SELLERCOMMODITYTYPE_ID != value))
                {
                    this._SELLERCOMMODITYTYPE_ID = value;
                }
            }
        }

        [DataMember]
        public string SELLERCOMMODITYTYPE_IDS
        {
            get
            {
                return this._SELLERCOMMODITYTYPE_IDS;
            }
            set
            {
                if ((this._SELLERCOMMODITYTYPE_IDS != value))
                {
                 
                    this._SELLERCOMMODITYTYPE_IDS = value;
                   
                }
            }
        }

        [DataMember]
        public System.Nullable<int> TYPE_PID
        {
            get
            {
                return this._TYPE_PID;
            }
            set
            {
                if ((this._TYPE_PID != value))
                {
                    this._TYPE_PID = value;
                }
            }
        }

        [DataMember]
        public string TYPE_NAME
        {
            get
            {
                return this._TYPE_NAME;
            }
            set
            {
                if ((this._TYPE_NAME != value))
                {

                    this._TYPE_NAME = value;
                   
                }
            }
        }

        [DataMember]
        public System.Nullable<int> TYPE_INDEX
        {
            get
            {
                return this._TYPE_INDEX;
            }
            set
            {
                if ((this._TYPE_INDEX != value))
                {
                    this._TYPE_INDEX = value;
                }
            }
        }

        [DataMember]
        public string SELLERCOMMODITYTYPE_ICO
        {
            get
            {
                return this._SELLERCOMMODITYTYPE_ICO;
            }
            set
            {
                if ((this._SELLERCOMMODITYTYPE_ICO != value))
                {
                    this._SELLERCOMMODITYTYPE_ICO = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<short> TYPE_STATE
        {
            get
            {
                return this._TYPE_STATE;
            }
            set
            {
                if ((this._TYPE_STATE != value))
                {
                    this._TYPE_STATE = value;
                }
            }
        }

        [DataMember]
        public string TYPE_DESC
        {
            get
            {
                return this._TYPE_DESC;
            }
            set
            {
                if ((this._TYPE_DESC != value))
                {
                    this._TYPE_DESC = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<System.DateTime> ADDTIME
        {
            get
            {
                return this._ADDTIME;
            }
            set
            {
         
                // DateTime comparison ignores Kind here too, so assigning the same ticks with a
                // different Kind keeps the earlier Kind.
                if ((this._ADDTIME != value))
                {
                    this._ADDTIME = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<int> SELLER_ID
        {
            get
            {
                return this._SELLER_ID;
            }
            set
            {
                if ((this._SELLER_ID != value))
                {
                    this._SELLER_ID = value;
                }
            }
        }

        [DataMember]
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

        [DataMember]
        public System.Nullable<int> SERVERPARTSHOP_ID
        {
            get
            {
                return this._SERVERPARTSHOP_ID;
            }
            set
            {
                if ((this._SERVERPARTSHOP_ID != value))
                {
                    this._SERVERPARTSHOP_ID = value;
                }
            }
        }

        [DataMember]
        public string AUTOTYPE_STAFF
        {
            get
            {
                return this._AUTOTYPE_STAFF;
            }
            set
            {
                if ((this._AUTOTYPE_STAFF != value))
                {
                    this._AUTOTYPE_STAFF = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<short> AUTOTYPE_TYPEID
        {
            get
            {
                return this._AUTOTYPE_TYPEID;
            }
            set
            {
                if ((this._AUTOTYPE_TYPEID != value))
                {
                    this._AUTOTYPE_TYPEID = value;
                }
            }
        }

        [DataMember]
        public string AUTOTYPE_TYPENAME
        {
            get
            {
                return this._AUTOTYPE_TYPENAME;
            }
            set
            {
                if ((this._AUTOTYPE_TYPENAME != value))
                {
                    this._AUTOTYPE_TYPENAME = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<int> WAREHOUSE_ID
        {
            get
            {
                return this._WAREHOUSE_ID;
            }
            set
            {
                if ((this._WAREHOUSE_ID != value))
                {
                    this._WAREHOUSE_ID = value;
                }
            }
        }

        [DataMember]
        public string WAREHOUSE_NAME
        {
            get
            {
                return this._WAREHOUSE_NAME;
            }
            set
            {
                if ((this._WAREHOUSE_NAME != value))
                {
                   
                    this._WAREHOUSE_NAME = value;
                   
                }
            }
        }

        /// <summary>
        /// CommodityList is null until set, because no initializer creates a list. The setter
        /// stores the caller's list reference, so later changes to that list show through this
        /// property. TypeAndGoodModel has no DataContract attribute, so the serializer handles each
        /// item by its public read/write properties.
        /// </summary>
        [DataMember]
        public List<TypeAndGoodModel> CommodityList { get; set; }


    }

    /// <summary>
    /// SellerGoodsTypeModel has no serialization attributes and no link to SELLERCOMMODITYTYPE_ID.
    /// Its id and name are plain auto-properties that start as null and accept any value.
    /// </summary>
    public class SellerGoodsTypeModel
    {
        /// <summary>
        /// 商品分类id
        /// </summary>
        public int? GoodsTypeId { get; set; }

        /// <summary>
        /// 商品分类名称
        /// </summary>
        public string GoodsTypeName { get; set; }

    }
}
