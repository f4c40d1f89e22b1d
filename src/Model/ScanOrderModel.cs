/*
 * Data-contract bundle of a nullable warehouse type, one PURCHASEModel and a list of
 * saleorderdetailModel rows; the list starts null until a caller or deserializer sets it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    [DataContract]
	public class ScanOrderModel
	{

		private short? _WAREHOUSE_TYPE;

		[DataMember]
		public short? WareHouse_Type
		{
			get
			{
				return _WAREHOUSE_TYPE;
			}
			set
			{
				if (_WAREHOUSE_TYPE != value)
				{
					_WAREHOUSE_TYPE = value;
				}
			}
		}
        [DataMember]
        public PURCHASEModel purchaseModel { get; set; }
        [DataMember]
        public List<saleorderdetailModel> t_saleorderdetail { get; set; }
	}
}
