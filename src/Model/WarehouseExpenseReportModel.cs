/*
 * Holds expense figures tagged with a month, warehouse and shop, and derives the remaining balance
 * from the granted and used amounts. The stored fields keep whatever they receive. The balance has
 * no setter and is computed on each read.
 */
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    public class WarehouseExpenseReportModel
    {
       /// <summary>
       /// STATISTICS_MONTH is free text with no date format check, so any string is kept as is.
       /// </summary>
       private string _STATISTICS_MONTH;
       /// <summary>
       /// STATISTICS_MONTH  
       /// </summary>
       [DataMember]
       public string STATISTICS_MONTH
       {
           get { return _STATISTICS_MONTH; }
           set
           {
               if (this._STATISTICS_MONTH != value)
               {
                   this._STATISTICS_MONTH = value;
               }
           }
       }
       private int? _WAREHOUSE_ID;
       /// <summary>
       /// WAREHOUSE_ID  
       /// </summary>
       [DataMember]
       public int? WAREHOUSE_ID
       {
           get { return _WAREHOUSE_ID; }
           set
           {
               if (this._WAREHOUSE_ID != value)
               {
                   this._WAREHOUSE_ID = value;
               }
           }
       }
       private string _WAREHOUSE_NAME;
       /// <summary>
       /// WAREHOUSE_NAME  
       /// </summary>
       [DataMember]
       public string WAREHOUSE_NAME
       {
           get { return _WAREHOUSE_NAME; }
           set
           {
               if (this._WAREHOUSE_NAME != value)
               {
                   this._WAREHOUSE_NAME = value;
               }
           }
       }
       private int? _SERVERPARTSHOP_ID;
       /// <summary>
       /// SERVERPARTSHOP_ID  
       /// </summary>
       [DataMember]
       public int? SERVERPARTSHOP_ID
       {
           get { return _SERVERPARTSHOP_ID; }
           set
           {
               if (this._SERVERPARTSHOP_ID != value)
               {
                   this._SERVERPARTSHOP_ID = value;
               }
           }
       }
       private string _SHOPNAME;
       /// <summary>
       /// SHOPNAME  
       /// </summary>
       [DataMember]
       public string SHOPNAME
       {
           get { return _SHOPNAME; }
           set
           {
               if (this._SHOPNAME != value)
               {
                   this._SHOPNAME = value;
               }
           }
       }
       /// <summary>
       /// EXPENSE_AMOUNT uses decimal, so the subtraction below is exact for currency-style values
       /// such as 0.1.
       /// </summary>
       private decimal? _EXPENSE_AMOUNT;
       /// <summary>
       /// EXPENSE_AMOUNT  
       /// </summary>
       [DataMember]
       public decimal? EXPENSE_AMOUNT
       {
           get { return _EXPENSE_AMOUNT; }
           set
           {
               if (this._EXPENSE_AMOUNT != value)
               {
                   this._EXPENSE_AMOUNT = value;
               }
           }
       }
       /// <summary>
       /// UsedEXPENSE_AMOUNT is a plain auto-property with no guard, and it is the second input to
       /// the balance.
       /// </summary>
       [DataMember]
       /// <summary>
       /// 已使用费用
       /// </summary>
       public decimal? UsedEXPENSE_AMOUNT { set; get; }

        /// <summary>
        /// The balance is EXPENSE_AMOUNT minus UsedEXPENSE_AMOUNT, recomputed on every read. For
        /// example, 500.00 and 120.50 give 379.50, and used above granted, such as 100 and 150,
        /// gives -50 with no clamp. If either amount is null the result is null, rather than
        /// treating the missing value as zero.
        /// </summary>
        [DataMember]
        /// <summary>
        /// 剩余金额
        /// </summary>
        public decimal? BalanceEXPENSE_AMOUNT { get { return EXPENSE_AMOUNT != null && UsedEXPENSE_AMOUNT != null ? EXPENSE_AMOUNT.Value - UsedEXPENSE_AMOUNT.Value : (decimal?)null; } }
    }
}
