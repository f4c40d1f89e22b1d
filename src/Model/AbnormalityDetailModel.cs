/*
 * Carries one commodity line (name, code, count, price and amount) as five nullable values. Each
 * value is kept in its own field and assigned by its setter only when the new value differs, which
 * stores the same result as a plain assignment.
 */
namespace AlsaRen.Common.Model
{
    using System.Runtime.Serialization;

    /// <summary>
    /// 异常抄表—> 抄表单详情 模型
    /// </summary>
    public class AbnormalityDetailModel
    {
        /// <summary>
        /// Fields start null, so an unset line reports null rather than an empty name or zero.
        /// </summary>
        private string _Commodity_Name;
        /// <summary>
        /// 商品名称
        /// </summary>
        [DataMember]
        public string Commodity_Name
        {
            get { return _Commodity_Name; }
            set
            {
                if (_Commodity_Name != value)
                {
                    _Commodity_Name = value;
                }
            }
        }

        private string _Commodity_BarCode;
        /// <summary>
        /// 商品编码
        /// </summary>
        [DataMember]
        public string Commodity_BarCode
        {
            get { return _Commodity_BarCode; }
            set
            {
                if (_Commodity_BarCode != value)
                {
                    _Commodity_BarCode = value;
                }
            }
        }

        /// <summary>
        /// Count is a double, so fractional quantities are stored as given.
        /// </summary>
        private double? _Commodity_Count;
        /// <summary>
        /// 商品数量
        /// </summary>
        [DataMember]
        public double? Commodity_Count
        {
            get { return _Commodity_Count; }
            set
            {
                if (_Commodity_Count != value)
                {
                    _Commodity_Count = value;
                }
            }
        }

        private double? _Commodity_Price;
        /// <summary>
        /// 商品价格
        /// </summary>
        [DataMember]
        public double? Commodity_Price
        {
            get { return _Commodity_Price; }
            set
            {
                if (_Commodity_Price != value)
                {
                    _Commodity_Price = value;
                }
            }
        }

        /// <summary>
        /// Stored as given, not computed here. With Commodity_Count 2 and Commodity_Price 3.5,
        /// Commodity_Amount stays null until a caller sets 7 or any other value.
        /// </summary>
        private double? _Commodity_Amount;
        /// <summary>
        /// 加油金额
        /// </summary>
        [DataMember]
        public double? Commodity_Amount
        {
            get { return _Commodity_Amount; }
            set
            {
                if (_Commodity_Amount != value)
                {
                    _Commodity_Amount = value;
                }
            }
        }
    }
}
