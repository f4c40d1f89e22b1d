/*
 * Marks a calendar date with a numeric day-type code and an optional holiday name, as a
 * serialisable data contract with no logic of its own.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    ///月度日期类型
    /// </summary>
    [DataContract]
    public class MonthDateTypeModel
    {
        private DateTime _STATISTICS_DATE;
        private Int32? _DATA_TYPE;
        private String _HOLIDAY_NAME;
        
        /// <summary>
        ///STATISTICS_DATE
        /// </summary>
        [DataMember()]
        public DateTime STATISTICS_DATE
        {
            get { return _STATISTICS_DATE; }
            set
            {
                // DateTime inequality compares ticks only and ignores Kind, so assigning the same
                // instant with a different Kind skips the write and the old Kind remains.
                if (this._STATISTICS_DATE != value)
                {
                    _STATISTICS_DATE = value; 
                }
            }
        }
        /// <summary>
        /// 1、工作日，2、非工作日（节假日，周末）
        /// </summary>
        [DataMember()]
        public Int32? DATA_TYPE
        {
            get { return _DATA_TYPE; }
            set
            {
                // The setter accepts any integer or null, not only the two codes listed above.
                if (this._DATA_TYPE != value)
                {
                    _DATA_TYPE = value; 
                }
            }
        }
        /// <summary>
        ///节假日名称
        /// </summary>
        [DataMember()]
        public String HOLIDAY_NAME
        {
            get { return _HOLIDAY_NAME; }
            set
            {
                if (this._HOLIDAY_NAME != value)
                {
                    _HOLIDAY_NAME = value; 
                }
            }
        }
    }
}
