/*
 * Holds one transfer row: a non-nullable decimal TRANSFER_ID, serverpart, shop and machine codes,
 * a nullable date span, and fifteen string slots from TRANSFER_FIRSTDATAS through
 * TRANSFER_FIFTEENTHDATAS.
 */
using System;
namespace AlsaRen.Common.Model.Transfer
{
    /// <summary>
    /// TransferSale:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    public class TransferSale
    {
        #region Model
        public decimal TRANSFER_ID { get; set; }
        public string SERVERPARTCODE { get; set; }
        public string SHOPCODE { get; set; }
        public string MACHINECODE { get; set; }
        public DateTime? STARTDATE { get; set; }
        public DateTime? ENDDATE { get; set; }
        /// <summary>
        /// The slots are plain strings with no format or length checks here. Each holds whatever
        /// the producer put there, and consumers tell them apart only by which property they read.
        /// </summary>
        public string TRANSFER_FIRSTDATAS { get; set; }
        public string TRANSFER_SECONDDATAS { get; set; }
        public string TRANSFER_THIRDDATAS { get; set; }
        public string TRANSFER_FORTHDATAS { get; set; }
        public string TRANSFER_FIFTHDATAS { get; set; }
        public string TRANSFER_SIXTHDATAS { get; set; }
        public string TRANSFER_SEVENTHDATAS { get; set; }
        public string TRANSFER_EIGHTHDATAS { get; set; }
        public string TRANSFER_NINTHTDATAS { get; set; }
        public string TRANSFER_TENTHDATAS { get; set; }
        public string TRANSFER_ELEVENTHDATAS { get; set; }
        public string TRANSFER_TWELFTHDATAS { get; set; }
        public string TRANSFER_THIRTEENTHDATAS { get; set; }
        public string TRANSFER_FOURTEENTHDATAS { get; set; }
        public string TRANSFER_FIFTEENTHDATAS { get; set; }
        #endregion Model

    }
}
