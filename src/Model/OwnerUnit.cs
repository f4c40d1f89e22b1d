/*
 * Describes one owner unit by province code, id and name, with an int flag for point support.
 */
namespace AlsaRen.Common.Model
{
    public class OwnerUnit
    {
        public int provinceCode { get; set; }
        public int ownerUnitId { get; set; }
        public string ownerName { get; set; }

        /// <summary>
        /// 0-不可用 1-可用
        /// </summary>
        public int isSupportPoint { get; set; }
    }
}
