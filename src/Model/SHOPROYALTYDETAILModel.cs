/*
 * Describes one shop royalty detail row that links a royalty record to a contract, a business
 * project and a shop. It also holds a turnover floor, a guarantee ratio, a daily amount, a state
 * and an operation date as nullable values. The base type is marked for data-contract
 * serialization, and every property uses the same compare-then-assign setter. A search type
 * extends the row with a string of royalty ids for queries.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    [DataContract]
    public class SHOPROYALTYDETAILModel
    {
        private int? _SHOPROYALTYDETAIL_ID;
        [DataMember]
        public int? SHOPROYALTYDETAIL_ID
        {
            get { return _SHOPROYALTYDETAIL_ID; }
            set
            {
                if (_SHOPROYALTYDETAIL_ID != value)
                {
                    _SHOPROYALTYDETAIL_ID = value;
                }
            }
        }

        private int? _SHOPROYALTY_ID;
        [DataMember]
        public int? SHOPROYALTY_ID
        {
            get { return _SHOPROYALTY_ID; }
            set
            {
                if (_SHOPROYALTY_ID != value)
                {
                    _SHOPROYALTY_ID = value;
                }
            }
        }
        private int? _REGISTERCOMPACT_ID;
        [DataMember]
        public int? REGISTERCOMPACT_ID
        {
            get { return _REGISTERCOMPACT_ID; }
            set
            {
                if (_REGISTERCOMPACT_ID != value)
                {
                    _REGISTERCOMPACT_ID = value;
                }
            }
        }

        private int? _BUSINESSPROJECT_ID;
        [DataMember]
        public int? BUSINESSPROJECT_ID
        {
            get { return _BUSINESSPROJECT_ID; }
            set
            {
                if (_BUSINESSPROJECT_ID != value)
                {
                    _BUSINESSPROJECT_ID = value;
                }
            }
        }

        private string _SERVERPARTSHOP_ID;
        [DataMember]
        public string SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }

        private string _SERVERPARTSHOP_NAME;
        [DataMember]
        public string SERVERPARTSHOP_NAME
        {
            get { return _SERVERPARTSHOP_NAME; }
            set
            {
                if (_SERVERPARTSHOP_NAME != value)
                {
                    _SERVERPARTSHOP_NAME = value;
                }
            }
        }

        /// <summary>
        /// The turnover, ratio and daily amount use double rather than decimal, so they carry
        /// binary floating-point rounding, and the != guard in the setter compares them exactly.
        /// </summary>
        private double? _MINTURNOVER;
        [DataMember]
        public double? MINTURNOVER
        {
            get { return _MINTURNOVER; }
            set
            {
                if (_MINTURNOVER != value)
                {
                    _MINTURNOVER = value;
                }
            }
        }

        private double? _GUARANTEERATIO;
        [DataMember]
        public double? GUARANTEERATIO
        {
            get { return _GUARANTEERATIO; }
            set
            {
                if (_GUARANTEERATIO != value)
                {
                    _GUARANTEERATIO = value;
                }
            }
        }

        private double? _DAILY_AMOUNT;
        /// <summary>
        /// 日租金
        /// </summary>
        [DataMember]
        public double? DAILY_AMOUNT
        {
            get { return _DAILY_AMOUNT; }
            set
            {
                if (_DAILY_AMOUNT != value)
                {
                    _DAILY_AMOUNT = value;
                }
            }
        }

        /// <summary>
        /// The state is a nullable short; no set of allowed values or transitions is defined here.
        /// </summary>
        private short? _SHOPROYALTYDETAIL_STATE;
        [DataMember]
        public short? SHOPROYALTYDETAIL_STATE
        {
            get { return _SHOPROYALTYDETAIL_STATE; }
            set
            {
                if (_SHOPROYALTYDETAIL_STATE != value)
                {
                    _SHOPROYALTYDETAIL_STATE = value;
                }
            }
        }
        /// <summary>
        /// The DateTime? comparison in the setter is lifted, so null and any date count as
        /// different, while two dates compare by value.
        /// </summary>
        private DateTime? _OPERATE_DATE;
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
        }
    }

    /// <summary>
    /// Inherits every row field and adds a plural id string. Nothing in this class parses
    /// SHOPROYALTY_IDS or relates it to the inherited single SHOPROYALTY_ID, so both can be set at
    /// once.
    /// </summary>
    public class SHOPROYALTYDETAILSearchModel : SHOPROYALTYDETAILModel
    {
        private string _SHOPROYALTY_IDS;
        [DataMember]
        public string SHOPROYALTY_IDS
        {
            get { return _SHOPROYALTY_IDS; }
            set
            {
                if (_SHOPROYALTY_IDS != value)
                {
                    _SHOPROYALTY_IDS = value;
                }
            }
        }
    }
}
