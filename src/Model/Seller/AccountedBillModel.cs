using System.Collections.Generic;
using System.Linq;

namespace AlsaRen.Common.Model.Seller
{
    /// <summary>
    /// 结算单信息
    /// </summary>
    public class AccountedBillModel
    {
        /// <summary>
        /// 客户单位
        /// </summary>
        public string CustomerUnit { get; set; }
        /// <summary>
        /// 供应商ID
        /// </summary>
        public int SupplierId { get; set; }
        /// <summary>
        /// 供应商名称
        /// </summary>
        public string SupplierName { get; set; }
        /// <summary>
        /// 结算周期
        /// </summary>
        public string SettlementPeriod { get; set; }
        /// <summary>
        /// 单据ids
        /// </summary>
        public string BillIds { get; set; }
        /// <summary>
        /// 单据总金额
        /// </summary>
        public decimal BillTaxAmount { get; set; }
        /// <summary>
        /// 单据金额
        /// </summary>
        public decimal BillAmount { get; set; }
        /// <summary>
        /// 单据税额
        /// </summary>
        public decimal TaxAmount { get; set; }
        /// <summary>
        /// 费用项目信息
        /// </summary>
        public List<PaymentProjectModel> PaymentProjectList { get; set; }
        /// <summary>
        /// 税统计信息
        /// </summary>
        public List<TaxStatisticsModel> TaxStatisticsList { get; set; }
        /// <summary>
        /// 验收清单
        /// </summary>
        public List<AcceptanceBillModel> AcceptanceBillList { get; set; }
        /// <summary>
        /// 验收物品详情
        /// </summary>
        public List<AcceptanceGoodsModel> AcceptanceGoodsList { get; set; }
    }

    /// <summary>
    /// 费用项目详情
    /// </summary>
    public class PaymentProjectModel
    {
        /// <summary>
        /// 费用项目
        /// </summary>
        public string TypeName { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public decimal StorageAmount { get; set; }
        /// <summary>
        /// 补差
        /// </summary>
        public string TaxTailDifference { get; set; }
        /// <summary>
        /// 合计
        /// </summary>
        public decimal BillAmount { get; set; }
        /// <summary>
        /// Tax-inclusive total and tax for this fee item, named as in AccountedBillModel.
        /// </summary>
        public decimal BillTaxAmount { get; set; }
        public decimal TaxAmount { get; set; }
    }

    /// <summary>
    /// 税统计详情
    /// </summary>
    public class TaxStatisticsModel
    {
        /// <summary>
        /// 税率
        /// </summary>
        public string SellDuty { get; set; }
        /// <summary>
        /// 价税分离金额
        /// </summary>
        public decimal BillAmount { get; set; }
        /// <summary>
        /// 税额
        /// </summary>
        public decimal TaxAmount { get; set; }
        /// <summary>
        /// 含税金额
        /// </summary>
        public decimal BillTaxAmount { get; set; }
    }

    /// <summary>
    /// 验收清单详情
    /// </summary>
    public class AcceptanceBillModel
    {
        /// <summary>
        /// 验收ID
        /// </summary>
        public int AcceptanceId { get; set; }
        /// <summary>
        /// 出库ID
        /// </summary>
        public int GoodsDeliverId { get; set; }
        /// <summary>
        /// 出库单
        /// </summary>
        public string GoodsDeliverCode { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public decimal StorageCount { get; set; }
        /// <summary>
        /// 价税分离金额
        /// </summary>
        public decimal BillAmount { get; set; }
        /// <summary>
        /// 含税金额
        /// </summary>
        public decimal BillTaxAmount { get; set; }
        /// <summary>
        /// 税额
        /// </summary>
        public decimal TaxAmount { get; set; }
    }

    /// <summary>
    /// 验收详情
    /// </summary>
    public class AcceptanceGoodsModel
    {
        /// <summary>
        /// 商品名称
        /// </summary>
        public string CommodityName { get; set; }
        /// <summary>
        /// 商品条码
        /// </summary>
        public string CommodityBarCode { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string StorageUnit { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        public string CommodityRule { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public decimal TotalCount { get; set; }
        /// <summary>
        /// 均价
        /// </summary>
        public decimal AveragePrice { get; set; }
        /// <summary>
        /// 采购价(不含税)
        /// </summary>
        private decimal _storagePurchasePrice { get; set; }
        /// <summary>
        /// Exposed as text. The getter formats the private decimal with N2 in the current culture,
        /// so 1234.5 reads as "1,234.50" under en-US and an unset value reads as "0.00". Reading
        /// and writing back keeps only two decimal places.
        /// </summary>
        public string StoragePurchasePrice
        {
            get { return _storagePurchasePrice.ToString("N2"); }
            // NumberStyles.Any with the current culture accepts group separators, currency symbols
            // and parentheses, so N2 text parses back. Null throws ArgumentNullException, and
            // non-numeric text throws FormatException.
            set { _storagePurchasePrice = decimal.Parse(value, System.Globalization.NumberStyles.Any); }
        }
        /// <summary>
        /// 成本价(含税)
        /// </summary>
        private decimal _storagePrice { get; set; }
        /// <summary>
        /// Same text round trip as StoragePurchasePrice: N2 on read and a culture-aware parse on
        /// write, throwing on null or non-numeric input.
        /// </summary>
        public string StoragePrice
        {
            get { return _storagePrice.ToString("N2"); }
            set { _storagePrice = decimal.Parse(value, System.Globalization.NumberStyles.Any); }
        }
        /// <summary>
        /// 含税价
        /// </summary>
        private decimal _taxPrice { get; set; }
        /// <summary>
        /// Same text round trip as StoragePurchasePrice. A value written as "12.5" reads back as
        /// "12.50".
        /// </summary>
        public string TaxPrice
        {
            get { return _taxPrice.ToString("N2"); }
            set { _taxPrice = decimal.Parse(value, System.Globalization.NumberStyles.Any); }
        }
        /// <summary>
        /// 税率
        /// </summary>
        public decimal DutyParagraph { get; set; }
    }
}
