/*
 * Adds four AUTOSTATISTICS values to the properties inherited from SUPPLIERModel. Each is a
 * private field behind a property whose setter writes only when the new value differs from the
 * stored one.
 */
using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Nothing here reads or fills the inherited fields. An instance starts with all four
    /// AUTOSTATISTICS values null, and callers set them separately from the base properties.
    /// </summary>
    public class SUPPLIERExtendModel : SUPPLIERModel
    {
        //AUTOSTATISTICS_ID
        private Nullable<int> _AUTOSTATISTICS_ID;
        //AUTOSTATISTICS_PID
        private Nullable<int> _AUTOSTATISTICS_PID;
        //AUTOSTATISTICS_NAME
        private string _AUTOSTATISTICS_NAME;
        //AUTOSTATISTICS_ICO
        private string _AUTOSTATISTICS_ICO;
        [System.Runtime.Serialization.DataMember]
        public Nullable<int> AUTOSTATISTICS_ID
        {
            set
            {
                // The lifted != on int? treats two nulls as equal and null against any number as
                // different. So assigning null over 5 clears the field, while null over null skips
                // the write.
                if (this._AUTOSTATISTICS_ID != value)
                {
                    this._AUTOSTATISTICS_ID = value;
                }
            }
            get { return this._AUTOSTATISTICS_ID; }
        }
        /// <summary>
        /// AUTOSTATISTICS_PID
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Nullable<int> AUTOSTATISTICS_PID
        {
            set
            {
                if (this._AUTOSTATISTICS_PID != value)
                {
                    this._AUTOSTATISTICS_PID = value;
                }
            }
            get { return this._AUTOSTATISTICS_PID; }
        }
        /// <summary>
        /// AUTOSTATISTICS_NAME
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string AUTOSTATISTICS_NAME
        {
            set
            {
                if (this._AUTOSTATISTICS_NAME != value)
                {
                    this._AUTOSTATISTICS_NAME = value;
                }
            }
            get { return this._AUTOSTATISTICS_NAME; }
        }
        /// <summary>
        /// AUTOSTATISTICS_ICO
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string AUTOSTATISTICS_ICO
        {
            set
            {
                if (this._AUTOSTATISTICS_ICO != value)
                {
                    this._AUTOSTATISTICS_ICO = value;
                }
            }
            get { return this._AUTOSTATISTICS_ICO; }
        }
    }
}
