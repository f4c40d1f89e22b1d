/*
 * Adds to PROPERTYSHOPModel one SERVERPARTSHOPModel, exposed as the DataMember ServerpartShop, so
 * a shop record can travel with the property-shop row.
 */
using AlsaRen.Common.Model;

namespace AlsaRen.Common.Model
{
    ///<summary>
    ///表PROPERTYSHOP的详细类
    ///</summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class PROPERTYSHOPModelDetail : PROPERTYSHOPModel
    {
        /// <summary>
        /// Leaves ServerpartShop null; code reading a fresh or partly deserialized object must
        /// check for null.
        /// </summary>
        public PROPERTYSHOPModelDetail()
        {
        }

        private SERVERPARTSHOPModel _ServerpartShop;
        /// <summary>
        /// 门店对象
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SERVERPARTSHOPModel ServerpartShop
        {
            get
            {
                return _ServerpartShop;
            }
            set
            {
                if ((_ServerpartShop != value))
                {
                    _ServerpartShop = value;
                }
            }
        }
    }
}
