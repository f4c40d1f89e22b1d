/*
 * Holds one image record as a serializable data object: every property sits on a private backing
 * field, and its setter writes only when the incoming value differs from the stored one. The
 * DataContract and DataMember attributes let DataContractSerializer carry all fourteen properties,
 * and the Nullable types let a field be absent rather than zero.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model.Seller
{
    #region IMAGEModel
    /// <summary>
    /// Only members marked DataMember are serialized, so a new property needs that attribute to
    /// cross the wire.
    /// </summary>
    [DataContract]
    public class IMAGEModel
    {
        private Nullable<int> _IMAGE_ID;
        [DataMember]
        public Nullable<int> IMAGE_ID
        {
            get { return this._IMAGE_ID; }
            set
            {
                // The lifted != on int? treats null as a value: null to null skips the write,
                // while null to 5 or 5 to null performs it.
                if (this._IMAGE_ID != value)
                {
                    this._IMAGE_ID = value;
                }
            }
        }

        private string _IMAGE_PATH;
        [DataMember]
        public string IMAGE_PATH
        {
            get { return this._IMAGE_PATH; }
            set
            {
                // String != compares contents ordinally, so "a.jpg" over "A.jpg" is written, but
                // an equal string in a different instance is not.
                if (this._IMAGE_PATH != value)
                {
                    this._IMAGE_PATH = value;
                }
            }
        }

        private Nullable<short> _IMAGE_TYPE;
        [DataMember]
        public Nullable<short> IMAGE_TYPE
        {
            get { return this._IMAGE_TYPE; }
            set
            {
                // A short? setter accepts any value from -32768 to 32767 or null, and nothing here
                // checks it against a list of types.
                if (this._IMAGE_TYPE != value)
                {
                    this._IMAGE_TYPE = value;
                }
            }
        }

        private Nullable<int> _IMAGE_INDEX;
        [DataMember]
        public Nullable<int> IMAGE_INDEX
        {
            get { return this._IMAGE_INDEX; }
            set
            {
                if (this._IMAGE_INDEX != value)
                {
                    this._IMAGE_INDEX = value;
                }
            }
        }

        /// <summary>
        /// Held as text next to the int? IMAGE_INDEX; nothing in this class parses it or ties it to
        /// IMAGE_INDEX_End.
        /// </summary>
        private string _IMAGE_INDEX_Start;
        [DataMember]
        public string IMAGE_INDEX_Start
        {
            get { return this._IMAGE_INDEX_Start; }
            set
            {
                if (this._IMAGE_INDEX_Start != value)
                {
                    this._IMAGE_INDEX_Start = value;
                }
            }
        }

        private string _IMAGE_INDEX_End;
        [DataMember]
        public string IMAGE_INDEX_End
        {
            get { return this._IMAGE_INDEX_End; }
            set
            {
                if (this._IMAGE_INDEX_End != value)
                {
                    this._IMAGE_INDEX_End = value;
                }
            }
        }

        /// <summary>
        /// A single int? key sits beside the string TABLE_IDS; the class keeps the two independent
        /// and never syncs one from the other.
        /// </summary>
        private Nullable<int> _TABLE_ID;
        [DataMember]
        public Nullable<int> TABLE_ID
        {
            get { return this._TABLE_ID; }
            set
            {
                if (this._TABLE_ID != value)
                {
                    this._TABLE_ID = value;
                }
            }
        }

        private string _TABLE_IDS;
        [DataMember]
        public string TABLE_IDS
        {
            get { return this._TABLE_IDS; }
            set
            {
                if (this._TABLE_IDS != value)
                {
                    this._TABLE_IDS = value;
                }
            }
        }

        private string _TABLE_NAME;
        [DataMember]
        public string TABLE_NAME
        {
            get { return this._TABLE_NAME; }
            set
            {
                if (this._TABLE_NAME != value)
                {
                    this._TABLE_NAME = value;
                }
            }
        }

        private string _IMAGE_CONTENT;
        [DataMember]
        public string IMAGE_CONTENT
        {
            get { return this._IMAGE_CONTENT; }
            set
            {
                if (this._IMAGE_CONTENT != value)
                {
                    this._IMAGE_CONTENT = value;
                }
            }
        }

        private string _IMAGE_DESC;
        [DataMember]
        public string IMAGE_DESC
        {
            get { return this._IMAGE_DESC; }
            set
            {
                if (this._IMAGE_DESC != value)
                {
                    this._IMAGE_DESC = value;
                }
            }
        }

        private string _IMAGE_URL;
        [DataMember]
        public string IMAGE_URL
        {
            get { return this._IMAGE_URL; }
            set
            {
                if (this._IMAGE_URL != value)
                {
                    this._IMAGE_URL = value;
                }
            }
        }

        private string _IMAGE_TITLE;
        [DataMember]
        public string IMAGE_TITLE
        {
            get { return this._IMAGE_TITLE; }
            set
            {
                if (this._IMAGE_TITLE != value)
                {
                    this._IMAGE_TITLE = value;
                }
            }
        }

        private Nullable<DateTime> _IMAGE_DATE;
        [DataMember]
        public Nullable<DateTime> IMAGE_DATE
        {
            get { return this._IMAGE_DATE; }
            set
            {
                // DateTime equality compares ticks and ignores Kind, so assigning the same instant
                // with a different Kind is skipped and the stored Kind stays.
                if (this._IMAGE_DATE != value)
                {
                    this._IMAGE_DATE = value;
                }
            }
        }

        private Nullable<int> _ISVALID;
        [DataMember]
        public Nullable<int> ISVALID
        {
            get { return this._ISVALID; }
            set
            {
                // Any int or null is stored, since no range is enforced for this flag.
                if (this._ISVALID != value)
                {
                    this._ISVALID = value;
                }
            }
        }

    }
    #endregion
}
