/*
 * Carries one weather record keyed by SERVERPART_ID across a DataContractSerializer boundary:
 * current, day and night readings each as a text description, a picture string and a double?
 * temperature, plus identifiers, a state code and timestamps. Every DataMember property wraps one
 * private field and stores exactly what it is given; no conversion, range check or derived value
 * is computed here. The three STATISTICS_DATE fields are strings, so any parsing or comparison of
 * them happens outside this class, and SERVERPART_IDS sits beside the single SERVERPART_ID as a
 * separate text value.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Members serialize under their property names in alphabetical order unless an Order is given,
    /// so renaming any property changes the contract.
    /// </summary>
    [DataContract]
    public class WEATHERModel
    {
        /// <summary>
        /// Null until assigned; absent from incoming data means null here.
        /// </summary>
        private int? _WEATHER_ID;
        [DataMember]
        public Nullable<System.Int32> WEATHER_ID
        {
            get
            {
                return this._WEATHER_ID;
            }
            set
            {
                if ((this._WEATHER_ID != value))
                {
                    this._WEATHER_ID = value;
                }
            }
        }

        /// <summary>
        /// Held as text, not DateTime, so any string is accepted and no date format is checked by
        /// this class.
        /// </summary>
        private string _STATISTICS_DATE;
        [DataMember]
        public string STATISTICS_DATE
        {
            get
            {
                return this._STATISTICS_DATE;
            }
            set
            {
                // Ordinal string comparison: only a change in content, including letter case,
                // causes the assignment.
                if ((this._STATISTICS_DATE != value))
                {
                    this._STATISTICS_DATE = value;
                }
            }
        }

        /// <summary>
        /// STATISTICS_DATE_Start and STATISTICS_DATE_End are independent strings; nothing here
        /// requires Start to precede End or checks either against STATISTICS_DATE.
        /// </summary>
        private string _STATISTICS_DATE_Start;
        [DataMember]
        public string STATISTICS_DATE_Start
        {
            get
            {
                return this._STATISTICS_DATE_Start;
            }
            set
            {
                if ((this._STATISTICS_DATE_Start != value))
                {
                    this._STATISTICS_DATE_Start = value;
                }
            }
        }

        private string _STATISTICS_DATE_End;
        [DataMember]
        public string STATISTICS_DATE_End
        {
            get
            {
                return this._STATISTICS_DATE_End;
            }
            set
            {
                if ((this._STATISTICS_DATE_End != value))
                {
                    this._STATISTICS_DATE_End = value;
                }
            }
        }

        /// <summary>
        /// With no access modifier a class field defaults to private, so this behaves exactly like
        /// the other backing fields.
        /// </summary>
        short? _STATISTICS_HOUR;
        [DataMember]
        public Nullable<System.Int16> STATISTICS_HOUR
        {
            get
            {
                return this._STATISTICS_HOUR;
            }
            // Any Int16 value is stored; no 0 to 23 or similar hour range is enforced here.
            set
            {
                if ((this._STATISTICS_HOUR != value))
                {
                    this._STATISTICS_HOUR = value;
                }
            }
        }

        private int? _SERVERPART_ID;
        [DataMember]
        public Nullable<int> SERVERPART_ID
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

        /// <summary>
        /// Kept as a single string; it is neither split nor matched against SERVERPART_ID in this
        /// class.
        /// </summary>
        private string _SERVERPART_IDS;
        [DataMember]
        public string SERVERPART_IDS
        {
            get
            {
                return this._SERVERPART_IDS;
            }
            set
            {
                if ((this._SERVERPART_IDS != value))
                {
                    this._SERVERPART_IDS = value;
                }
            }
        }

        private string _SERVERPART_NAME;
        [DataMember]
        public string SERVERPART_NAME
        {
            get
            {
                return this._SERVERPART_NAME;
            }
            set
            {
                if ((this._SERVERPART_NAME != value))
                {
                    this._SERVERPART_NAME = value;
                }
            }
        }

        /// <summary>
        /// The current, day and night groups each pair a description string with a picture string;
        /// setting one never changes the other.
        /// </summary>
        private string _CUR_WEATHER;
        [DataMember]
        public string CUR_WEATHER
        {
            get
            {
                return this._CUR_WEATHER;
            }
            set
            {
                if ((this._CUR_WEATHER != value))
                {
                    this._CUR_WEATHER = value;
                }
            }
        }

        private string _CUR_WEATHER_PIC;
        [DataMember]
        public string CUR_WEATHER_PIC
        {
            get
            {
                return this._CUR_WEATHER_PIC;
            }
            set
            {
                if ((this._CUR_WEATHER_PIC != value))
                {
                    this._CUR_WEATHER_PIC = value;
                }
            }
        }

        /// <summary>
        /// Temperatures are stored as double? with no unit conversion or rounding.
        /// </summary>
        private double? _CUR_AIR_TEMPERATURE;
        [DataMember]
        public Nullable<double> CUR_AIR_TEMPERATURE
        {
            get
            {
                return this._CUR_AIR_TEMPERATURE;
            }
            set
            {
                // Double equality treats -0.0 and 0.0 as equal, so setting 0.0 over a stored -0.0
                // is skipped and -0.0 is kept; NaN never equals itself, so setting NaN over NaN
                // always assigns.
                if ((this._CUR_AIR_TEMPERATURE != value))
                {
                    this._CUR_AIR_TEMPERATURE = value;
                }
            }
        }

        private string _DAY_WEATHER;
        [DataMember]
        public string DAY_WEATHER
        {
            get
            {
                return this._DAY_WEATHER;
            }
            set
            {
                if ((this._DAY_WEATHER != value))
                {
                    this._DAY_WEATHER = value;
                }
            }
        }

        private string _DAY_WEATHER_PIC;
        [DataMember]
        public string DAY_WEATHER_PIC
        {
            get
            {
                return this._DAY_WEATHER_PIC;
            }
            set
            {
                if ((this._DAY_WEATHER_PIC != value))
                {
                    this._DAY_WEATHER_PIC = value;
                }
            }
        }

        /// <summary>
        /// DAY_AIR_TEMPERATURE is independent of CUR_AIR_TEMPERATURE and NIGHT_AIR_TEMPERATURE; no
        /// value is derived from the others.
        /// </summary>
        private double? _DAY_AIR_TEMPERATURE;
        [DataMember]
        public Nullable<double> DAY_AIR_TEMPERATURE
        {
            get
            {
                return this._DAY_AIR_TEMPERATURE;
            }
            set
            {
                if ((this._DAY_AIR_TEMPERATURE != value))
                {
                    this._DAY_AIR_TEMPERATURE = value;
                }
            }
        }

        private string _NIGHT_WEATHER;
        [DataMember]
        public string NIGHT_WEATHER
        {
            get
            {
                return this._NIGHT_WEATHER;
            }
            set
            {
                if ((this._NIGHT_WEATHER != value))
                {
                    this._NIGHT_WEATHER = value;
                }
            }
        }

        private string _NIGHT_WEATHER_PIC;
        [DataMember]
        public string NIGHT_WEATHER_PIC
        {
            get
            {
                return this._NIGHT_WEATHER_PIC;
            }
            set
            {
                if ((this._NIGHT_WEATHER_PIC != value))
                {
                    this._NIGHT_WEATHER_PIC = value;
                }
            }
        }

        /// <summary>
        /// Same comparison rules as the other temperatures: null to a number assigns, and an equal
        /// number skips.
        /// </summary>
        private double? _NIGHT_AIR_TEMPERATURE;
        [DataMember]
        public Nullable<double> NIGHT_AIR_TEMPERATURE
        {
            get
            {
                return this._NIGHT_AIR_TEMPERATURE;
            }
            set
            {
                if ((this._NIGHT_AIR_TEMPERATURE != value))
                {
                    this._NIGHT_AIR_TEMPERATURE = value;
                }
            }
        }

        /// <summary>
        /// Stored as an Int16 code, accepting any short or null with no check of which values are
        /// meaningful.
        /// </summary>
        private short? _WEATHER_STATE;
        [DataMember]
        public Nullable<System.Int16> WEATHER_STATE
        {
            get
            {
                return this._WEATHER_STATE;
            }
            set
            {
                if ((this._WEATHER_STATE != value))
                {
                    this._WEATHER_STATE = value;
                }
            }
        }

        /// <summary>
        /// Not stamped automatically; stays null until a caller or the serializer sets it.
        /// </summary>
        private DateTime? _RECORD_DATE;
        [DataMember]
        public Nullable<DateTime> RECORD_DATE
        {
            get
            {
                return this._RECORD_DATE;
            }
            set
            {
                // DateTime equality compares ticks only, so a same-tick value with a different
                // Kind is skipped and the earlier Kind remains.
                if ((this._RECORD_DATE != value))
                {
                    this._RECORD_DATE = value;
                }
            }
        }

    }
}
