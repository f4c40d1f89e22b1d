/*
 * Describes one interface entry as a data contract, with an int id, route, domain name,
 * controller, short verbs value, operate timestamp and description. Each property guards its
 * backing field, so an assignment writes only when the value differs. The numeric types here are
 * narrower than the decimal? members of INTERFACESubModel and INTERFACECombineModel, so
 * conversions are needed when values move between these shapes.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{    
    [DataContract]
    public class INTERFACEModel
    {
        /// <summary>
        /// int converts to decimal implicitly and without loss. Going back from the sub or combined
        /// model's decimal? needs a cast.
        /// </summary>
        private Nullable<int> _INTERFACE_ID;
        private string _INTERFACE_NAME;
        private string _INTERFACE_ROUTE;
        /// <summary>
        /// The domain name exists only in this shape. The sub and combined models have no matching
        /// member, so the value is lost when copying into them.
        /// </summary>
        private string _INTERFACE_DOMAINNAME;
        private string _INTERFACE_CONTROLLER;
        /// <summary>
        /// A decimal cast into this short? throws OverflowException above 32767 or below -32768,
        /// whatever the checked or unchecked context.
        /// </summary>
        private Nullable<short> _INTERFACE_ACCEPTVERBS;
        private Nullable<DateTime> _OPERATE_DATE;
        private string _INTERFACE_DESC;
    
        [DataMember()]
        public Nullable<int> INTERFACE_ID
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
        public string INTERFACE_DOMAINNAME
        {
          get
          {
            return this._INTERFACE_DOMAINNAME;
          }
          set
          {
            if (this._INTERFACE_DOMAINNAME != value)
            {
              this._INTERFACE_DOMAINNAME = value;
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
        public Nullable<short> INTERFACE_ACCEPTVERBS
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
        public Nullable<DateTime> OPERATE_DATE
        {
          get
          {
            return this._OPERATE_DATE;
          }
          set
          {
            // The DateTime? comparison is by ticks only, so an incoming value with equal ticks but
            // a different Kind does not replace the stored one.
            if (this._OPERATE_DATE != value)
            {
              this._OPERATE_DATE = value;
            }
          }
        }
        [DataMember()]
        public string INTERFACE_DESC
        {
          get
          {
            return this._INTERFACE_DESC;
          }
          set
          {
            if (this._INTERFACE_DESC != value)
            {
              // An empty string and null are different here, so each replaces the other on
              // assignment.
              this._INTERFACE_DESC = value;
            }
          }
        }
    }
}
