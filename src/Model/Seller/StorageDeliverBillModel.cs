/*
 * Holds one storage-delivery row: plain auto-properties plus a tax figure computed from two of
 * them.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Text;

namespace AlsaRen.Common.Model.Seller
{
    public class StorageDeliverBillModel {
        public string WarehouseName { get; set; }
        public string GoodsDeliverCode { get; set; }
        public decimal StorageCount { get; set; }
        public decimal AcountAmount { get; set; }
        public decimal AcountTaxAmount { get; set; }
        /// <summary>
        /// Computed on every read: 113.00 - 100.00 gives 13.00.
        /// </summary>
        public decimal TaxAmount
        {
            get { return this.AcountTaxAmount - this.AcountAmount; }
        }
        public string SupplierName { get; set; }
    }
}
