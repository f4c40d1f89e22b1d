/*
 * Holds per-day statistics rows (DATE, WEEK, AMOUNT, LOSS) as a data contract. A second row type
 * inherits those four members and adds a week name, a shop identifier and an optional area. Every
 * property is a plain get/set pair whose setter writes only when the new value differs, so the
 * classes carry state but no behaviour and need no call order.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;


namespace AlsaRen.Common.Model
{
  ///<summary>
  ///周期日统计
  ///</summary>
    [DataContract]
    public class ASSETSPROFITSDetailModel
    {
        /// <summary>
        /// The backing fields start at their defaults: DATE is null, WEEK is 0, and AMOUNT and LOSS
        /// are 0.0, so an unset row reads as zero rather than as missing.
        /// </summary>
        private String _DATE;
        private Int32 _WEEK;
        private Double _AMOUNT;
        private Double _LOSS;
        
        /// <summary>
        ///DATE
        /// </summary>
        [DataMember()]
        public String DATE
        {
            get { return _DATE; }
            set
            {
                if (this._DATE != value)
                {
                    _DATE = value; 
                }
            }
        }
        /// <summary>
        ///WEEK
        /// </summary>
        [DataMember()]
        public Int32 WEEK
        {
            get { return _WEEK; }
            set
            {
                if (this._WEEK != value)
                {
                    _WEEK = value; 
                }
            }
        }
        /// <summary>
        ///AMOUNT
        /// </summary>
        [DataMember()]
        public Double AMOUNT
        {
            get { return _AMOUNT; }
            set
            {
                // NaN compares unequal to everything, itself included, so setting NaN always takes
                // this branch; for other values the check only skips writing an identical number.
                if (this._AMOUNT != value)
                {
                    _AMOUNT = value; 
                }
            }
        }
        /// <summary>
        ///LOSS
        /// </summary>
        [DataMember()]
        public Double LOSS
        {
            get { return _LOSS; }
            set
            {
                if (this._LOSS != value)
                {
                    _LOSS = value; 
                }
            }
        }
    }

    ///<summary>
    ///周期日统计扩展
    ///</summary>
    [DataContract]
    public partial class ASSETSPROFITSDetailExtendModel : ASSETSPROFITSDetailModel
    {
        /// <summary>
        /// DataContract is not inherited, so the derived class carries its own attribute and
        /// DataMember marks for these three members; the inherited four keep the base class's
        /// marks.
        /// </summary>
        private String _WEEK_NAME;
        private String _SERVERPARTSHOP_ID;
        private double? _PROPERTYASSETS_AREA;

        /// <summary>
        /// WEEK_NAME
        /// </summary>
        [DataMember()]
        public String WEEK_NAME
        {
            get { return _WEEK_NAME; }
            set
            {
                if (this._WEEK_NAME != value)
                {
                    _WEEK_NAME = value;
                }
            }
        }
        /// <summary>
        /// SERVERPARTSHOP_ID
        /// </summary>
        [DataMember()]
        public String SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }
            set
            {
                if (this._SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }
        /// <summary>
        /// PROPERTYASSETS_AREA
        /// </summary>
        [DataMember()]
        public Double? PROPERTYASSETS_AREA
        {
            get { return _PROPERTYASSETS_AREA; }
            set
            {
                // The comparison is lifted: null against null counts as equal and skips the write,
                // while null against a number counts as different, so clearing 12.5 to null is
                // stored.
                if (this._PROPERTYASSETS_AREA != value)
                {
                    _PROPERTYASSETS_AREA = value;
                }
            }
        }
    }
}
