/*
 * A plain mutable holder with no data contract. Id and OperateId default to 0, while the nullable
 * ids default to null.
 */
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 基础业务model类
    /// </summary>
    public class BaseOperateModel
    {
        public int Id { get; set; }
        public int? RelatedId { get; set; }
        public int? ShopId { get; set; }
        public int OperateId { get; set; }
        public string OperateName { get; set; }
    }
}
