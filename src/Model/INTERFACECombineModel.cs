/*
 * Holds one flat record that joins an interface's fields with the fields of one of its responses,
 * for data contract serialization. Each of the ten private fields sits behind a public property
 * marked as a data member, so the serializer works through the properties and not the fields. Each
 * setter stores the incoming value only when it differs from the stored one, and nothing else runs
 * on set. The interface members match INTERFACESubModel and the response members match
 * INTERFACERESPONSESubModel in name and type, so values copy across without conversion.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{    
    /// <summary>
    /// Only members marked DataMember are serialized, so a property added without the attribute is
    /// left out of the serialized form. With no Name given, each member's serialized name is the
    /// property name itself.
    /// </summary>
    [DataContract]
    public class INTERFACECombineModel
    {
        /// <summary>
        /// Ids and the other numeric members are decimal? here, while INTERFACEModel holds the same
        /// ids as int? and short?. Copying a value there needs an explicit cast, which throws
        /// OverflowException outside the target range and drops any fraction: 7.9m becomes 7.
        /// </summary>
        private Nullable<decimal> _INTERFACE_ID;
        private string _INTERFACE_NAME;
        private string _INTERFACE_ROUTE;
        private string _INTERFACE_CONTROLLER;
        private Nullable<decimal> _INTERFACE_ACCEPTVERBS;
        private Nullable<decimal> _STANDARD_TYPE;
        private Nullable<decimal> _INTERFACERESPONSE_ID;
        private Nullable<decimal> _INTERFACERESPONSE_FORMAT;
        private string _INTERFACERESPONSE_NAME;
        private string _INTERFACERESPONSE_COMMENT;
    
        [DataMember()]
        public Nullable<decimal> INTERFACE_ID
        {
          get
          {
            return this._INTERFACE_ID;
          }
          set
          {
            // The lifted != treats null and a value as different and two nulls as equal, so
            // writing null over null, or 5 over 5, leaves the field as it was. Decimal equality
            // ignores scale: if 1.0m is stored and 1.00m is assigned, the comparison finds them
            // equal and 1.0m is kept.
            if (this._INTERFACE_ID != value)
            {
              this._INTERFACE_ID = value;
            }
          }
        }
        [DataMember()]
        public string INTERFACE_NAME
        {
          get
          {
            return this._INTERFACE_NAME;
          }
          set
          {
            // String != compares content ordinally, not by reference. Null and the empty string
            // count as different, so either one replaces the other.
            if (this._INTERFACE_NAME != value)
            {
              this._INTERFACE_NAME = value;
            }
          }
        }
        [DataMember()]
        public string INTERFACE_ROUTE
        {
          get
          {
            return this._INTERFACE_ROUTE;
          }
          set
          {
            if (this._INTERFACE_ROUTE != value)
            {
              this._INTERFACE_ROUTE = value;
            }
          }
        }
        [DataMember()]
        public string INTERFACE_CONTROLLER
        {
          get
          {
            return this._INTERFACE_CONTROLLER;
          }
          set
          {
            if (this._INTERFACE_CONTROLLER != value)
            {
              this._INTERFACE_CONTROLLER = value;
            }
          }
        }
        [DataMember()]
        public Nullable<decimal> INTERFACE_ACCEPTVERBS
        {
          get
          {
            return this._INTERFACE_ACCEPTVERBS;
          }
          set
          {
            if (this._INTERFACE_ACCEPTVERBS != value)
            {
              this._INTERFACE_ACCEPTVERBS = value;
            }
          }
        }
        [DataMember()]
        public Nullable<decimal> STANDARD_TYPE
        {
          get
          {
            return this._STANDARD_TYPE;
          }
          set
          {
            if (this._STANDARD_TYPE != value)
            {
              this._STANDARD_TYPE = value;
            }
          }
        }
        [DataMember()]
        public Nullable<decimal> INTERFACERESPONSE_ID
        {
          get
          {
            return this._INTERFACERESPONSE_ID;
          }
          set
          {
            if (this._INTERFACERESPONSE_ID != value)
            {
              this._INTERFACERESPONSE_ID = value;
            }
          }
        }
        [DataMember()]
        public Nullable<decimal> INTERFACERESPONSE_FORMAT
        {
          get
          {
            return this._INTERFACERESPONSE_FORMAT;
          }
          set
          {
            if (this._INTERFACERESPONSE_FORMAT != value)
            {
              this._INTERFACERESPONSE_FORMAT = value;
            }
          }
        }
        [DataMember()]
        public string INTERFACERESPONSE_NAME
        {
          get
          {
            return this._INTERFACERESPONSE_NAME;
          }
          set
          {
            if (this._INTERFACERESPONSE_NAME != value)
            {
              this._INTERFACERESPONSE_NAME = value;
            }
          }
        }
        [DataMember()]
        public string INTERFACERESPONSE_COMMENT
        {
          get
          {
            return this._INTERFACERESPONSE_COMMENT;
          }
          set
          {
            // Like every setter in the class, an equal value is discarded, so the field changes
            // only when the content changes.
            if (this._INTERFACERESPONSE_COMMENT != value)
            {
              this._INTERFACERESPONSE_COMMENT = value;
            }
          }
        }
    }
}
