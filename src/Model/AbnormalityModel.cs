/*
 * Holds one abnormality record as nullable values: an id, two codes, place, shop and worker names,
 * three timestamps, a type, a serial code, and a count with an amount. Each property reads and
 * writes the private field declared just above it. Each setter assigns only when the new value
 * differs, giving the same stored result as a plain assignment. No property computes from or
 * checks another, and a new instance has all of them null.
 */
namespace AlsaRen.Common.Model
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// 异常抄表模型
    /// </summary>
    public class AbnormalityModel
    {
        private int? _Abnormality_ID;
        [DataMember]
        public int? Abnormality_ID
        {
            get { return _Abnormality_ID; }
            set
            {
                // Lifted != on int?: going from null to 5 assigns, and from null to null does not.
                if (_Abnormality_ID != value)
                {
                    _Abnormality_ID = value;
                }
            }
        }

        private string _Abnormality_Code;
        [DataMember]
        public string Abnormality_Code
        {
            get { return _Abnormality_Code; }
            set
            {
                if (_Abnormality_Code != value)
                {
                    _Abnormality_Code = value;
                }
            }
        }

        /// <summary>
        /// Independent of Abnormality_Code; nothing checks that it names an existing record.
        /// </summary>
        private string _Abnormality_PCode;
        [DataMember]
        public string Abnormality_PCode
        {
            get { return _Abnormality_PCode; }
            set
            {
                if (_Abnormality_PCode != value)
                {
                    _Abnormality_PCode = value;
                }
            }
        }

        private string _Serverpart_Name;
        [DataMember]
        public string Serverpart_Name
        {
            get { return _Serverpart_Name; }
            set
            {
                if (_Serverpart_Name != value)
                {
                    _Serverpart_Name = value;
                }
            }
        }

        private string _ServerpartShop_Name;
        [DataMember]
        public string ServerpartShop_Name
        {
            get { return _ServerpartShop_Name; }
            set
            {
                if (_ServerpartShop_Name != value)
                {
                    _ServerpartShop_Name = value;
                }
            }
        }

        private string _SellWorker_Name;
        [DataMember]
        public string SellWorker_Name
        {
            get { return _SellWorker_Name; }
            set
            {
                if (_SellWorker_Name != value)
                {
                    _SellWorker_Name = value;
                }
            }
        }

        /// <summary>
        /// Separate from the start and end times below; none of the three is set from the others.
        /// </summary>
        private DateTime? _Abnormality_Time;
        [DataMember]
        public DateTime? Abnormality_Time
        {
            get { return _Abnormality_Time; }
            set
            {
                // DateTime equality compares ticks and ignores Kind, so a value that differs only
                // in Kind is not stored.
                if (_Abnormality_Time != value)
                {
                    _Abnormality_Time = value;
                }
            }
        }


        private DateTime? _Abnormality_EndTime;
        /// <summary>
        /// 抄表结束时间
        /// </summary>
        [DataMember]
        public DateTime? Abnormality_EndTime
        {
            get { return _Abnormality_EndTime; }
            set
            {
                if (_Abnormality_EndTime != value)
                {
                    _Abnormality_EndTime = value;
                }
            }
        }

        /// <summary>
        /// No check keeps Abnormality_StartTime at or before Abnormality_EndTime, so an end earlier
        /// than the start is stored as given.
        /// </summary>
        private DateTime? _Abnormality_StartTime;
        /// <summary>
        /// 抄表开始时间
        /// </summary>
        [DataMember]
        public DateTime? Abnormality_StartTime
        {
            get { return _Abnormality_StartTime; }
            set
            {
                if (_Abnormality_StartTime != value)
                {
                    _Abnormality_StartTime = value;
                }
            }
        }

        /// <summary>
        /// Type is free text; no set of allowed values is enforced.
        /// </summary>
        private string _Abnormality_Type;
        [DataMember]
        public string Abnormality_Type
        {
            get { return _Abnormality_Type; }
            set
            {
                if (_Abnormality_Type != value)
                {
                    _Abnormality_Type = value;
                }
            }
        }

        private string _Serial_Code;
        [DataMember]
        public string Serial_Code
        {
            get { return _Serial_Code; }
            set
            {
                if (_Serial_Code != value)
                {
                    _Serial_Code = value;
                }
            }
        }

        /// <summary>
        /// A double, so fractional quantities are allowed.
        /// </summary>
        private double? _Abnormal_Count;
        /// <summary>
        /// 异常数量
        /// </summary>
        [DataMember]
        public double? Abnormal_Count
        {
            get { return _Abnormal_Count; }
            set
            {
                if (_Abnormal_Count != value)
                {
                    _Abnormal_Count = value;
                }
            }
        }

        /// <summary>
        /// Stored as given, not derived from Abnormal_Count; either may be set without the other.
        /// </summary>
        private double? _Abnormal_Amount;
        /// <summary>
        /// 异常金额
        /// </summary>
        [DataMember]
        public double? Abnormal_Amount
        {
            get { return _Abnormal_Amount; }
            set
            {
                if (_Abnormal_Amount != value)
                {
                    _Abnormal_Amount = value;
                }
            }
        }
    }

}
