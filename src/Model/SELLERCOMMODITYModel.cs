/*
 * Carries one seller commodity record as nullable numbers, a nullable date and strings, exchanged
 * through DataContractSerializer as its attributes declare. It has no methods and no constructor.
 * Each property reads its private backing field, and each setter writes only when the new value
 * differs by that type's != operator. No setter reads or changes another field, so members can be
 * set in any order, and no value is checked for range, sign or format. Whatever pairs of codes,
 * prices or state fields must agree is left entirely to the callers that fill the object.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;
using System.Data.Common;
using System.Data.Linq;
using System.Linq.Expressions;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Only members marked DataMember are serialized. With no Name or Order given, each one is
    /// written under its property name in ordinal alphabetical order, so ADDTIME comes first and
    /// SUPPLIER_ID last. Renaming a property changes the contract that both sides must share. The
    /// contract namespace comes from AlsaRen.Common.Model, so moving the class also changes what
    /// peers expect. Deserialization runs no constructor, so any member missing from the message
    /// keeps its default.
    /// </summary>
    [DataContract]
    public class SELLERCOMMODITYModel
    {
        
        /// <summary>
        /// Every backing field starts as null because no field has an initializer and no
        /// constructor sets one, so a fresh instance reports null for each property until a caller
        /// or the serializer assigns it.
        /// </summary>
        private System.Nullable<int> _SELLERCOMMODITY_ID;

        private string _COMMODITY_NAME;

        private string _COMMODITY_BARCODE;

        private string _COMMODITY_BOXCODE;

        private string _COMMODITY_UNITCODE;

        private string _COMMODITY_ALLNAME;

        private string _COMMODITY_EN;

        private string _COMMODITY_UNIT;

        private string _COMMODITY_RULE;

        private string _COMMODITY_ORI;

        private string _COMMODITY_GRADE;

        private System.Nullable<int> _ISBULK;

        private System.Nullable<int> _METERINGMETHOD;

        private System.Nullable<short> _DELIVER_TYPE;

        private System.Nullable<short> _PURCHASE_STATE;

        private System.Nullable<int> _SELLERBUSINESSTYPE;

        private string _COMMODITY_CODE;

        /// <summary>
        /// Prices are binary doubles, so a sum such as 0.1 + 0.2 is stored as 0.30000000000000004,
        /// and the setter's != treats it as different from a literal 0.3.
        /// </summary>
        private System.Nullable<double> _COMMODITY_BOXSELLPRICE;

        private System.Nullable<double> _SELLPRICE;

        private System.Nullable<double> _COMMODITY_SELLPRICE;

        private System.Nullable<int> _SELLDUTY_PARAGRAPH;

        private System.Nullable<double> _PURCHASE_BOXPRICE;

        private System.Nullable<double> _COMMODITY_CURRPRICE;

        private System.Nullable<double> _COMMODITY_PURCHASEPRICE;

        private System.Nullable<int> _DUTY_PARAGRAPH;

        private System.Nullable<double> _MOVING_AVERAGEPRICE;

        private System.Nullable<double> _MOVING_PURCHASEPRICE;

        private System.Nullable<int> _COMMODITY_STATE;

        private string _COMMODITY_STATES;

        private string _COMMODITY_DESC;

        private System.Nullable<System.DateTime> _ADDTIME;

        private System.Nullable<int> _SELLER_ID;

        private System.Nullable<int> _SELLERCOMMODITYTYPE_ID;

        private string _SELLERCOMMODITYTYPE_IDS;

        private string _SELLERCOMMODITYTYPE_NAME;

        private System.Nullable<double> _BOXENTRY_COUNT;

        private System.Nullable<int> _SUPPLIER_ID;


        /// <summary>
        /// DataMember sits on the property rather than the field, so the serializer reads through
        /// the getter and, on deserialization, writes through the setter, where each comparison
        /// starts from the null default.
        /// </summary>
        [DataMember]
        public System.Nullable<int> SELLERCOMMODITY_ID
        {
            get
            {
                return this._SELLERCOMMODITY_ID;
            }
            set
            {
                // Lifted != on Nullable<int>: null against null is false, null against 5 is true,
                // and 5 against 5 is false. So only a real change of value or of nullness reaches
                // the assignment, and the stored value ends up the same as with a plain
                // assignment.
                if ((this._SELLERCOMMODITY_ID != value))
                {
                    this._SELLERCOMMODITY_ID = value;
                }
            }
        }

        [DataMember]
        public string COMMODITY_NAME
        {
            get
            {
                return this._COMMODITY_NAME;
            }
            set
            {
                // String != compares content ordinally, not references. If the field holds "ABC"
                // and a different "ABC" instance is set, the old instance stays. Null and ""
                // differ, so setting "" over null stores "", and the reverse also stores the new
                // value.
                if ((this._COMMODITY_NAME != value))
                {
                    this._COMMODITY_NAME = value;
                }
            }
        }

        [DataMember]
        public string COMMODITY_BARCODE
        {
            get
            {
                return this._COMMODITY_BARCODE;
            }
            set
            {
                if ((this._COMMODITY_BARCODE != value))
                {
                    this._COMMODITY_BARCODE = value;
                }
            }
        }

        [DataMember]
        public string COMMODITY_BOXCODE
        {
            get
            {
                return this._COMMODITY_BOXCODE;
            }
            set
            {
                if ((this._COMMODITY_BOXCODE != value))
                {
                  
                    this._COMMODITY_BOXCODE = value;
                    
                }
            }
        }

        [DataMember]
        public string COMMODITY_UNITCODE
        {
            get
            {
                return this._COMMODITY_UNITCODE;
            }
            set
            {
                if ((this._COMMODITY_UNITCODE != value))
                {
                   
                    this._COMMODITY_UNITCODE = value;
                    
                }
            }
        }

        [DataMember]
        public string COMMODITY_ALLNAME
        {
            get
            {
                return this._COMMODITY_ALLNAME;
            }
            set
            {
                if ((this._COMMODITY_ALLNAME != value))
                {
                   
                    this._COMMODITY_ALLNAME = value;
                    
                }
            }
        }

        [DataMember]
        public string COMMODITY_EN
        {
            get
            {
                return this._COMMODITY_EN;
            }
            set
            {
                if ((this._COMMODITY_EN != value))
                {
                    this._COMMODITY_EN = value;
                }
            }
        }

        [DataMember]
        public string COMMODITY_UNIT
        {
            get
            {
                return this._COMMODITY_UNIT;
            }
            set
            {
                if ((this._COMMODITY_UNIT != value))
                {
                    this._COMMODITY_UNIT = value;
                }
            }
        }

        [DataMember]
        public string COMMODITY_RULE
        {
            get
            {
                return this._COMMODITY_RULE;
            }
            set
            {
                if ((this._COMMODITY_RULE != value))
                {
                    this._COMMODITY_RULE = value;
                }
            }
        }

        [DataMember]
        public string COMMODITY_ORI
        {
            get
            {
                return this._COMMODITY_ORI;
            }
            set
            {
                if ((this._COMMODITY_ORI != value))
                {
                    this._COMMODITY_ORI = value;
                }
            }
        }

        [DataMember]
        public string COMMODITY_GRADE
        {
            get
            {
                return this._COMMODITY_GRADE;
            }
            set
            {
                if ((this._COMMODITY_GRADE != value))
                {
                    this._COMMODITY_GRADE = value;
                }
            }
        }

        /// <summary>
        /// ISBULK is a nullable int rather than a bool, so any integer, including negatives, is
        /// accepted and stored as given.
        /// </summary>
        [DataMember]
        public System.Nullable<int> ISBULK
        {
            get
            {
                return this._ISBULK;
            }
            set
            {
                if ((this._ISBULK != value))
                {
                    this._ISBULK = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<int> METERINGMETHOD
        {
            get
            {
                return this._METERINGMETHOD;
            }
            set
            {
                if ((this._METERINGMETHOD != value))
                {
                    this._METERINGMETHOD = value;
                }
            }
        }

        /// <summary>
        /// DELIVER_TYPE and PURCHASE_STATE are short, so their range is -32768 to 32767. A caller
        /// holding an int needs an explicit cast before assigning, and an unchecked cast wraps
        /// out-of-range values rather than failing.
        /// </summary>
        [DataMember]
        public System.Nullable<short> DELIVER_TYPE
        {
            get
            {
                return this._DELIVER_TYPE;
            }
            set
            {
                if ((this._DELIVER_TYPE != value))
                {
                    this._DELIVER_TYPE = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<short> PURCHASE_STATE
        {
            get
            {
                return this._PURCHASE_STATE;
            }
            set
            {
                if ((this._PURCHASE_STATE != value))
                {
                    this._PURCHASE_STATE = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<int> SELLERBUSINESSTYPE
        {
            get
            {
                return this._SELLERBUSINESSTYPE;
            }
            set
            {
                if ((this._SELLERBUSINESSTYPE != value))
                {
                    this._SELLERBUSINESSTYPE = value;
                }
            }
        }

        [DataMember]
        public string COMMODITY_CODE
        {
            get
            {
                return this._COMMODITY_CODE;
            }
            set
            {
                if ((this._COMMODITY_CODE != value))
                {
                    this._COMMODITY_CODE = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<double> COMMODITY_BOXSELLPRICE
        {
            get
            {
                return this._COMMODITY_BOXSELLPRICE;
            }
            set
            {
                // For doubles, 0.0 and -0.0 compare equal, so setting -0.0 over 0.0 keeps 0.0. NaN
                // never equals itself, so NaN is always assigned, even when the field already
                // holds NaN.
                if ((this._COMMODITY_BOXSELLPRICE != value))
                {
                    this._COMMODITY_BOXSELLPRICE = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<double> SELLPRICE
        {
            get
            {
                return this._SELLPRICE;
            }
            set
            {
                if ((this._SELLPRICE != value))
                {
                    this._SELLPRICE = value;
                }
            }
        }

        /// <summary>
        /// SELLPRICE, COMMODITY_SELLPRICE, COMMODITY_BOXSELLPRICE and the purchase prices are
        /// separate fields. None is computed from another, so changing one leaves the rest as they
        /// were.
        /// </summary>
        [DataMember]
        public System.Nullable<double> COMMODITY_SELLPRICE
        {
            get
            {
                return this._COMMODITY_SELLPRICE;
            }
            set
            {
                if ((this._COMMODITY_SELLPRICE != value))
                {
                    this._COMMODITY_SELLPRICE = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<int> SELLDUTY_PARAGRAPH
        {
            get
            {
                return this._SELLDUTY_PARAGRAPH;
            }
            set
            {
                if ((this._SELLDUTY_PARAGRAPH != value))
                {
                    this._SELLDUTY_PARAGRAPH = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<double> PURCHASE_BOXPRICE
        {
            get
            {
                return this._PURCHASE_BOXPRICE;
            }
            set
            {
                if ((this._PURCHASE_BOXPRICE != value))
                {
                    this._PURCHASE_BOXPRICE = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<double> COMMODITY_CURRPRICE
        {
            get
            {
                return this._COMMODITY_CURRPRICE;
            }
            set
            {
                if ((this._COMMODITY_CURRPRICE != value))
                {
                    this._COMMODITY_CURRPRICE = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<double> COMMODITY_PURCHASEPRICE
        {
            get
            {
                return this._COMMODITY_PURCHASEPRICE;
            }
            set
            {
                if ((this._COMMODITY_PURCHASEPRICE != value))
                {
                    this._COMMODITY_PURCHASEPRICE = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<int> DUTY_PARAGRAPH
        {
            get
            {
                return this._DUTY_PARAGRAPH;
            }
            set
            {
                if ((this._DUTY_PARAGRAPH != value))
                {
                    this._DUTY_PARAGRAPH = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<double> MOVING_AVERAGEPRICE
        {
            get
            {
                return this._MOVING_AVERAGEPRICE;
            }
            set
            {
                if ((this._MOVING_AVERAGEPRICE != value))
                {
                    this._MOVING_AVERAGEPRICE = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<double> MOVING_PURCHASEPRICE
        {
            get
            {
                return this._MOVING_PURCHASEPRICE;
            }
            set
            {
                if ((this._MOVING_PURCHASEPRICE != value))
                {
                    this._MOVING_PURCHASEPRICE = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<int> COMMODITY_STATE
        {
            get
            {
                return this._COMMODITY_STATE;
            }
            set
            {
                if ((this._COMMODITY_STATE != value))
                {
                    this._COMMODITY_STATE = value;
                }
            }
        }

        /// <summary>
        /// COMMODITY_STATES is a string kept apart from the int COMMODITY_STATE. Setting either one
        /// leaves the other unchanged.
        /// </summary>
        [DataMember]
        public string COMMODITY_STATES
        {
            get
            {
                return this._COMMODITY_STATES;
            }
            set
            {
                if ((this._COMMODITY_STATES != value))
                {
                    this._COMMODITY_STATES = value;
                }
            }
        }

        [DataMember]
        public string COMMODITY_DESC
        {
            get
            {
                return this._COMMODITY_DESC;
            }
            set
            {
                if ((this._COMMODITY_DESC != value))
                {
                    this._COMMODITY_DESC = value;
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
               
                // DateTime equality compares ticks only and ignores Kind. If the field holds 10:00
                // Local and 10:00 Utc is set, != is false and the Local value stays, so later
                // serialization writes the date with the old Kind's time zone information.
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
        public System.Nullable<int> SELLERCOMMODITYTYPE_ID
        {
            get
            {
                return this._SELLERCOMMODITYTYPE_ID;
            }
            set
            {
                if ((this._SELLERCOMMODITYTYPE_ID != value))
                {
                    this._SELLERCOMMODITYTYPE_ID = value;
                }
            }
        }

        /// <summary>
        /// SELLERCOMMODITYTYPE_IDS and SELLERCOMMODITYTYPE_NAME are stored independently of
        /// SELLERCOMMODITYTYPE_ID. Assigning the id does not refresh them, so a caller that changes
        /// the type must set all three itself.
        /// </summary>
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
        public string SELLERCOMMODITYTYPE_NAME
        {
            get
            {
                return this._SELLERCOMMODITYTYPE_NAME;
            }
            set
            {
                if ((this._SELLERCOMMODITYTYPE_NAME != value))
                {
                    this._SELLERCOMMODITYTYPE_NAME = value;
                }
            }
        }

        /// <summary>
        /// BOXENTRY_COUNT is a double, so fractional and negative counts are stored as given. It is
        /// not multiplied into any box or unit price here.
        /// </summary>
        [DataMember]
        public System.Nullable<double> BOXENTRY_COUNT
        {
            get
            {
                return this._BOXENTRY_COUNT;
            }
            set
            {
                if ((this._BOXENTRY_COUNT != value))
                {
                    this._BOXENTRY_COUNT = value;
                }
            }
        }

        [DataMember]
        public System.Nullable<int> SUPPLIER_ID
        {
            get
            {
                return this._SUPPLIER_ID;
            }
            set
            {
                if ((this._SUPPLIER_ID != value))
                {
                    this._SUPPLIER_ID = value;
                }
            }
        }

        /// <summary>
        /// IMAGE_URL is an auto-property with no comparison guard. Its compiler-generated field is
        /// still serialized through the DataMember on the property, and by ordinal order it comes
        /// after DUTY_PARAGRAPH and before ISBULK.
        /// </summary>
        [DataMember]
        public string IMAGE_URL { get; set; }

    }
}
