/*
 * Holds one SERVERPART_ID as int? and three nullable decimal amounts, each behind a setter that
 * writes only on change. The members carry [DataMember] while the class itself has no
 * [DataContract] attribute. No code here relates the three amounts to one another.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    public class RevenueAmountModel
    {
        /// <summary>
        /// The explicit empty constructor leaves all four fields null.
        /// </summary>
        public RevenueAmountModel() { }
        /// <summary>
        /// SERVERPART_ID is an int? here, whereas the other models in this set hold it as a
        /// decimal?.
        /// </summary>
        private System.Nullable<int> _SERVERPART_ID;
        /// <summary>
        /// 服务部
        /// </summary>
        [DataMember]
        public System.Nullable<int> SERVERPART_ID
        {
            get { return _SERVERPART_ID; }
            set
            {
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;
                }
            }
        }

        /// <summary>
        /// Revenue_Amount is not recomputed from Revenue_Amount_A and Revenue_Amount_B, so changing
        /// any one of them leaves the others unchanged.
        /// </summary>
        private System.Nullable<decimal> _Revenue_Amount;
        /// <summary>
        /// 当前计划收入金额
        /// </summary>
        [DataMember]
        public System.Nullable<decimal> Revenue_Amount
        {
            get { return _Revenue_Amount; }
            set
            {
                if (_Revenue_Amount != value)
                {
                    _Revenue_Amount = value;
                }
            }
        }
        private System.Nullable<decimal> _Revenue_Amount_A;
        /// <summary>
        /// 现金计划收入金额
        /// </summary>
        [DataMember]
        public System.Nullable<decimal> Revenue_Amount_A
        {
            get { return _Revenue_Amount_A; }
            set
            {
                if (_Revenue_Amount_A != value)
                {
                    _Revenue_Amount_A = value;
                }
            }
        }
        private System.Nullable<decimal> _Revenue_Amount_B;
        /// <summary>
        /// 扫码计划收入金额
        /// </summary>
        [DataMember]
        public System.Nullable<decimal> Revenue_Amount_B
        {
            get { return _Revenue_Amount_B; }
            set
            {
                if (_Revenue_Amount_B != value)
                {
                    _Revenue_Amount_B = value;
                }
            }
        }
    }
}
