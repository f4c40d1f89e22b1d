/*
 * Carries one record of nine nullable values between layers (four int? IDs, a double? amount, a
 * staff name, a DateTime?, a short? state and a description) and does nothing else with them. Each
 * property wraps a private backing field. Because the [DataMember] attributes sit on the
 * properties, a DataContractSerializer reads and writes through the getters and setters, not the
 * fields. No value is checked or tied to another, so any mix of values, including all nulls, forms
 * a valid instance.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Only members marked [DataMember] take part in serialization, so a new property without that
    /// attribute is silently left out of the wire format.
    /// </summary>
    [DataContract()]
    public class EXPENSESSEPARATEModel
    {
        private int? _EXPENSESSEPARATE_ID;
        [DataMember()]
        public int? EXPENSESSEPARATE_ID
        {
            set
            {
                // The inequality check guards only the assignment and nothing else runs on a
                // change, so the outcome is the same as a plain assignment. With lifted nullable
                // operators, null against null counts as equal and null against 5 counts as
                // different.
                if (this._EXPENSESSEPARATE_ID != value)
                {
                    this._EXPENSESSEPARATE_ID = value;
                }
            }
            get { return this._EXPENSESSEPARATE_ID; }
        }

        private int? _EXPENSESPREPAID_ID;
        [DataMember()]
        public int? EXPENSESPREPAID_ID
        {
            set
            {
                if (this._EXPENSESPREPAID_ID != value)
                {
                    this._EXPENSESPREPAID_ID = value;
                }
            }
            get { return this._EXPENSESPREPAID_ID; }
        }

        private int? _SEPARATE_ID;
        [DataMember()]
        public int? SEPARATE_ID
        {
            set
            {
                if (this._SEPARATE_ID != value)
                {
                    this._SEPARATE_ID = value;
                }
            }
            get { return this._SEPARATE_ID; }
        }

        private double? _SEPARATE_AMOUNT;
        [DataMember()]
        public double? SEPARATE_AMOUNT
        {
            set
            {
                // Under double comparison NaN != NaN is true, so assigning NaN over a stored NaN
                // still writes the field.
                if (this._SEPARATE_AMOUNT != value)
                {
                    this._SEPARATE_AMOUNT = value;
                }
            }
            get { return this._SEPARATE_AMOUNT; }
        }

        private int? _STAFF_ID;
        [DataMember()]
        public int? STAFF_ID
        {
            set
            {
                if (this._STAFF_ID != value)
                {
                    this._STAFF_ID = value;
                }
            }
            get { return this._STAFF_ID; }
        }

        private string _STAFF_NAME;
        [DataMember()]
        public string STAFF_NAME
        {
            set
            {
                if (this._STAFF_NAME != value)
                {
                    this._STAFF_NAME = value;
                }
            }
            get { return this._STAFF_NAME; }
        }

        private DateTime? _OPERATE_DATE;
        [DataMember()]
        public DateTime? OPERATE_DATE
        {
            set
            {
                // DateTime equality compares ticks and ignores Kind. Setting a Utc value with the
                // same ticks as a stored Local value is therefore skipped, and the stored Kind
                // stays.
                if (this._OPERATE_DATE != value)
                {
                    this._OPERATE_DATE = value;
                }
            }
            get { return this._OPERATE_DATE; }
        }

        private short? _EXPENSESSEPARATE_STATE;
        [DataMember()]
        public short? EXPENSESSEPARATE_STATE
        {
            set
            {
                if (this._EXPENSESSEPARATE_STATE != value)
                {
                    this._EXPENSESSEPARATE_STATE = value;
                }
            }
            get { return this._EXPENSESSEPARATE_STATE; }
        }

        private string _EXPENSESSEPARATE_DESC;
        [DataMember()]
        public string EXPENSESSEPARATE_DESC
        {
            set
            {
                if (this._EXPENSESSEPARATE_DESC != value)
                {
                    this._EXPENSESSEPARATE_DESC = value;
                }
            }
            get { return this._EXPENSESSEPARATE_DESC; }
        }

        /// <summary>
        /// The constructor does nothing, so every field starts as null until a setter or the
        /// serializer fills it.
        /// </summary>
        public EXPENSESSEPARATEModel()
        {
        }
    }
}
