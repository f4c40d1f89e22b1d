/*
 * Holds the four response members, an id, a format, a name and a comment, as a serializable data
 * contract. INTERFACESubModel nests a list of these, and the same four members appear flattened in
 * INTERFACECombineModel. Each setter assigns only when the value differs.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{    
    [DataContract]
    public class INTERFACERESPONSESubModel
    {
        /// <summary>
        /// Id and format are decimal?, the same as in INTERFACECombineModel, so these members copy
        /// across with no cast.
        /// </summary>
        private Nullable<decimal> _INTERFACERESPONSE_ID;
        private Nullable<decimal> _INTERFACERESPONSE_FORMAT;
        private string _INTERFACERESPONSE_NAME;
        private string _INTERFACERESPONSE_COMMENT;
    
        [DataMember()]
        public Nullable<decimal> INTERFACERESPONSE_ID
        {
          get
          {
            return this._INTERFACERESPONSE_ID;
          }
          set
          {
            // Null against a value counts as a change, so clearing a stored id to null is stored.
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
            if (this._INTERFACERESPONSE_COMMENT != value)
            {
              // Null and empty comments count as distinct values.
              this._INTERFACERESPONSE_COMMENT = value;
            }
          }
        }
    }
}
