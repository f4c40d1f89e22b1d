/*
 * Defines a serializable log record whose properties all carry [DataMember] and wrap private
 * fields through change-checked setters. Alongside the record's own ids, user and date, it carries
 * Search_Type, Serverpart_ID and the Search_StartDate and Search_EndDate strings, which travel in
 * the same contract as the record data. Nothing is validated; every setter leaves its field equal
 * to the value passed.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract()]
    public class VIDEOLOGModel
    {
        #region Model
        /// <summary>
        /// Fields start null and are not data members; the #region around them ends before the
        /// properties, which only affects editor folding.
        /// </summary>
        private int? _VIDEOLOG_ID;
        private int? _VIDEOLOG_TYPE;
        /// <summary>
        /// Three separate nullable ids; nothing here requires any particular one of them to be set.
        /// </summary>
        private int? _CHECKACCOUNT_ID;
        private int? _ABNORMALAUDIT_ID;
        private int? _ENDACCOUNT_ID;
        private string _ABNORMALITY_CODE;
        private int? _USER_ID;
        private string _USER_NAME;
        /// <summary>
        /// DateTime? here, unlike the string operate dates in CASHWORKERModel and
        /// USERDEFINEDTYPEModel.
        /// </summary>
        private DateTime? _OPERATE_DATE;
        private string _VIDEOLOG_DESC;
        private int? _Search_Type;
        /// <summary>
        /// Serverpart_ID is a string in this class, unlike the int? SERVERPART_ID of the other
        /// models, so it can hold any text.
        /// </summary>
        private string _Serverpart_ID;
        private string _Search_StartDate;
        private string _Search_EndDate;

        #endregion Model
        [DataMember()]
        public int? VIDEOLOG_ID
        {
            set
            {
                // Lifted != on int?: null and 0 count as different, two nulls as equal, so the
                // field always ends equal to value.
                if (_VIDEOLOG_ID != value)
                {
                    _VIDEOLOG_ID = value;
                }
            }
            get { return _VIDEOLOG_ID; }
        }
        [DataMember()]
        public int? VIDEOLOG_TYPE
        {
            set
            {
                if (_VIDEOLOG_TYPE != value)
                {
                    _VIDEOLOG_TYPE = value;
                }
            }
            get { return _VIDEOLOG_TYPE; }
        }
        [DataMember()]
        public int? CHECKACCOUNT_ID
        {
            set
            {
                if (_CHECKACCOUNT_ID != value)
                {
                    _CHECKACCOUNT_ID = value;
                }
            }
            get { return _CHECKACCOUNT_ID; }
        }
        [DataMember()]
        public int? ABNORMALAUDIT_ID
        {
            set
            {
                if (_ABNORMALAUDIT_ID != value)
                {
                    _ABNORMALAUDIT_ID = value;
                }
            }
            get { return _ABNORMALAUDIT_ID; }
        }
        [DataMember()]
        public int? ENDACCOUNT_ID
        {
            set
            {
                if (_ENDACCOUNT_ID != value)
                {
                    _ENDACCOUNT_ID = value;
                }
            }
            get { return _ENDACCOUNT_ID; }
        }
        [DataMember()]
        public string ABNORMALITY_CODE
        {
            set
            {
                if (_ABNORMALITY_CODE != value)
                {
                    _ABNORMALITY_CODE = value;
                }
            }
            get { return _ABNORMALITY_CODE; }
        }
        [DataMember()]
        public int? USER_ID
        {
            set
            {
                if (_USER_ID != value)
                {
                    _USER_ID = value;
                }
            }
            get { return _USER_ID; }
        }
        [DataMember()]
        public string USER_NAME
        {
            set
            {
                if (_USER_NAME != value)
                {
                    _USER_NAME = value;
                }
            }
            get { return _USER_NAME; }
        }
        [DataMember()]
        public DateTime? OPERATE_DATE
        {
            set
            {
                // DateTime equality ignores Kind, so a value with equal ticks but another Kind
                // leaves the earlier Kind stored.
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
            get { return _OPERATE_DATE; }
        }
        [DataMember()]
        public string VIDEOLOG_DESC
        {
            set
            {
                if (_VIDEOLOG_DESC != value)
                {
                    _VIDEOLOG_DESC = value;
                }
            }
            get { return _VIDEOLOG_DESC; }
        }

        [DataMember()]
        public int? Search_Type
        {
            set
            {
                // Search_Type is an int? with no range of allowed values defined here.
                if (_Search_Type != value)
                {
                    _Search_Type = value;
                }
            }
            get { return _Search_Type; }
        }

        [DataMember()]
        public string Serverpart_ID
        {
            set
            {
                if (_Serverpart_ID != value)
                {
                    _Serverpart_ID = value;
                }
            }
            get { return _Serverpart_ID; }
        }

        [DataMember()]
        public string Search_StartDate
        {
            set
            {
                // Kept as text with no parse and no check against Search_EndDate; an end string
                // before the start string is stored as given.
                if (_Search_StartDate != value)
                {
                    _Search_StartDate = value;
                }
            }
            get { return _Search_StartDate; }
        }

        [DataMember()]
        public string Search_EndDate
        {
            set
            {
                if (_Search_EndDate != value)
                {
                    _Search_EndDate = value;
                }
            }
            get { return _Search_EndDate; }
        }
    }
}
