/*
 * Represents one interface together with its responses, as a serializable data contract. The six
 * scalar members use guarded setters that write only on change. The response list is a plain
 * auto-property, so it has no such guard.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{    
    [DataContract]
    public class INTERFACESubModel
    {
        /// <summary>
        /// The scalar members have the same names and types as the interface part of
        /// INTERFACECombineModel. A combined row can fill them directly, with its response part
        /// going into one list item.
        /// </summary>
        private Nullable<decimal> _INTERFACE_ID;
        private string _INTERFACE_NAME;
        private string _INTERFACE_ROUTE;
        private string _INTERFACE_CONTROLLER;
        private Nullable<decimal> _INTERFACE_ACCEPTVERBS;
        private Nullable<decimal> _STANDARD_TYPE;
    
        [DataMember()]
        public Nullable<decimal> INTERFACE_ID
        {
          get
          {
            return this._INTERFACE_ID;
          }
          set
          {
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
            // Decimal equality ignores trailing zeros, so 2.0m over a stored 2m keeps 2m.
            if (this._STANDARD_TYPE != value)
            {
              this._STANDARD_TYPE = value;
            }
          }
        }
        /// <summary>
        /// The list has no initializer, so a new instance, or one deserialized without this member,
        /// holds null. Callers must check for null before enumerating or adding. Because there is
        /// no change check, any assignment replaces the reference, even with the same list.
        /// </summary>
        [DataMember()]
        public List<INTERFACERESPONSESubModel> INTERFACERESPONSESubList { get; set; }
    }
}
