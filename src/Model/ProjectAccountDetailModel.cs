/*
 * Holds one detail line under an AccountReceivablesModel: an ACCOUNT_TYPE value, a name and a
 * payable amount. Each one sits behind the same compare-then-assign setter, which has no other
 * effect.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    public class ProjectAccountDetailModel
    {
        //ACCOUNT_TYPE
        private decimal? _ACCOUNT_TYPE;
        /// <summary>
        /// A nullable decimal, so fractional values are accepted; the class does not restrict it to
        /// whole numbers or to any set of codes.
        /// </summary>
        [DataMember]
        public decimal? ACCOUNT_TYPE
        {
            get { return _ACCOUNT_TYPE; }
            set
            {
                if (this._ACCOUNT_TYPE != value)
                {
                    this._ACCOUNT_TYPE = value;
                }
            }
        }

        //ACCOUNT_NAME
        private string _ACCOUNT_NAME;
        [DataMember]
        public string ACCOUNT_NAME
        {
            get { return _ACCOUNT_NAME; }

            set
            {
                if (this._ACCOUNT_NAME != value)
                {
                    this._ACCOUNT_NAME = value;
                }
            }
        }

        //应收金额
        private decimal? _PAYABLE_AMOUNT;
        [DataMember]
        public decimal? PAYABLE_AMOUNT
        {
            get { return _PAYABLE_AMOUNT; }
            set
            {
                if (this._PAYABLE_AMOUNT != value)
                {
                    this._PAYABLE_AMOUNT = value;
                }
            }
        }
    }
}
