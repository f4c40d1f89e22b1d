/*
 * Adds to PROPERTYASSETSModel a single shop object and a list of BUSINESSPROJECT_SimpleModel
 * entries, both exposed as DataMember properties. The constructor starts the list empty, so code
 * that builds the object directly can call Add without a null check.
 */
using System.Collections.Generic;

using AlsaRen.Common.Model;

namespace AlsaRen.Common.Model
{
    ///<summary>
    ///表PROPERTYASSETS的详细类
    ///</summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class PROPERTYASSETSModelDetail : PROPERTYASSETSModel
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public PROPERTYASSETSModelDetail()
        {
            // DataContractSerializer creates objects without running constructors, so after
            // deserialization this list stays null if the payload omits BusinessProjectList.
            BusinessProjectList = new System.Collections.Generic.List<BUSINESSPROJECT_SimpleModel>();
        }

        private SERVERPARTSHOPModel _PropertyShop;
        /// <summary>
        /// 门店对象
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SERVERPARTSHOPModel PropertyShop
        {
            get
            {
                return _PropertyShop;
            }
            set
            {
                if ((_PropertyShop != value))
                {
                    _PropertyShop = value;
                }
            }
        }

        /// <summary>
        /// 经营项目列表
        /// </summary>
        private System.Collections.Generic.List<BUSINESSPROJECT_SimpleModel> _BusinessProjectList;
        /// <summary>
        /// 经营项目列表
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<BUSINESSPROJECT_SimpleModel> BusinessProjectList
        {
            get
            {
                return this._BusinessProjectList;
            }
            set
            {
                // List<T> has no != overload, so this is a reference check; assigning null
                // replaces the empty list created in the constructor.
                if ((this._BusinessProjectList != value))
                {
                    this._BusinessProjectList = value;
                }
            }
        }

    }
}
