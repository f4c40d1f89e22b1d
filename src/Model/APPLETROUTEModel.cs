/*
 * Carries one applet route record as a data contract: ids, a type code, a link to another record,
 * a package code, a name, the page route, an order index, a state and audit fields. All properties
 * are nullable, and each setter simply stores its value, so the class validates nothing. Codes
 * such as APPLET_TYPE and APPLETROUTE_TYPE accept any short. Serialization picks up only the
 * members marked DataMember, under their property names, so renaming a property changes the name
 * it is written under.
 */
using System;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// APPLETROUTE:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [DataContract]
    public class APPLETROUTEModel
    {
        #region Model
        /// <summary>
        /// Setters in this class assign only when the value differs. Value comparison of nullables
        /// and strings makes this equal to a plain assignment, with no side effect.
        /// </summary>
        private int? _APPLETROUTE_ID;
        [DataMember]
        public int? APPLETROUTE_ID
        {
            set { 
                if (this._APPLETROUTE_ID != value) 
                {
                     this._APPLETROUTE_ID = value;
                } 
            }
            get{ return this._APPLETROUTE_ID; }
        }
        /// <summary>
        /// APPLETROUTE_PID holds another int id. Nothing here checks that it refers to an existing
        /// record or that it differs from APPLETROUTE_ID.
        /// </summary>
        private int? _APPLETROUTE_PID;
        [DataMember]
        public int? APPLETROUTE_PID
        {
            set
            {
                if (this._APPLETROUTE_PID != value)
                {
                    this._APPLETROUTE_PID = value;
                }
            }
            get { return this._APPLETROUTE_PID; }
        }
        private short? _APPLET_TYPE;
        /// <summary>
        ///2:小程序路由管理 of("applet-route-management");1:小程序菜单管理 of("applet-menu-management") [DataMember]
        /// </summary>
        [DataMember]
        public short? APPLET_TYPE
        {
            set { 
                if (this._APPLET_TYPE != value) {
                     this._APPLET_TYPE = value; 
                } 
            }
            get { return this._APPLET_TYPE; }
        }
        /// <summary>
        /// Which record APPLET_ID refers to depends on APPLET_TYPE, so the two must be read and set
        /// together. The class does not keep them in step.
        /// </summary>
        private int? _APPLET_ID;
        /// <summary>
        ///APPLET_TYPE=>1:[APPLETROUTEModel];2:[APPLETMENU] [DataMember]
        /// </summary>
        [DataMember]
        public int? APPLET_ID
        {
            set { 
                if (this._APPLET_ID != value) 
                {
                     this._APPLET_ID = value; 
                } 
            }
            get { return this._APPLET_ID; }
        }
        private short? _APPLETROUTE_TYPE;
		/// <summary>
        /// 1:主包;2:分包
        /// </summary>
        [DataMember]
        public short? APPLETROUTE_TYPE
        {
            set { 
                if (this._APPLETROUTE_TYPE != value) 
                {
                    this._APPLETROUTE_TYPE = value; 
                } 
            }
            get { return this._APPLETROUTE_TYPE; }
        }
        private string _APPLETROUTE_NAME;
        /// <summary>
        ///  [DataMember]
        /// </summary>
        [DataMember]
        public string APPLETROUTE_NAME
        {
            set
            {
                if (this._APPLETROUTE_NAME != value)
                {
                    this._APPLETROUTE_NAME = value;
                }
            }
            get { return this._APPLETROUTE_NAME; }
        }
		/// <summary>
		/// The route string is stored exactly as given, with no trimming or format check.
		/// </summary>
		private string _APPLETROUTE_VALUE;
		/// <summary>
        ///页面路由地址 [DataMember]
        /// </summary>
        [DataMember]
        public string APPLETROUTE_VALUE
        {
            set { 
                if (this._APPLETROUTE_VALUE != value) {
                     this._APPLETROUTE_VALUE = value;
                }
            }
            get { return this._APPLETROUTE_VALUE; }
        }
		/// <summary>
		/// Any int or null is accepted for the order, and duplicates between routes are not
		/// detected here.
		/// </summary>
		private int? _APPLETROUTE_INDEX;
        [DataMember]
        public int? APPLETROUTE_INDEX
        {
            set { 
                if (this._APPLETROUTE_INDEX != value) {
                     this._APPLETROUTE_INDEX = value;
                 }
            }
            get { return this._APPLETROUTE_INDEX; }
        }
		private short? _APPLETROUTE_STATE;
        [DataMember]
        public short? APPLETROUTE_STATE
        {
            set { 
                if (this._APPLETROUTE_STATE != value) {
                     this._APPLETROUTE_STATE = value; 
                } 
            }
            get { return this._APPLETROUTE_STATE; }
        }
		/// <summary>
		/// OPERATE_DATE is not filled automatically; it stays null unless a caller sets it.
		/// </summary>
		private DateTime? _OPERATE_DATE;
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            set { 
                if (this._OPERATE_DATE != value)
                {
                     this._OPERATE_DATE = value;
                 }
            }
            get { return this._OPERATE_DATE; }
        }
		private string _APPLETROUTE_DESC;
        [DataMember]
        public string APPLETROUTE_DESC
        {
            set { 
                if (this._APPLETROUTE_DESC != value)
                {
                     this._APPLETROUTE_DESC = value;
                }
            }
            get { return this._APPLETROUTE_DESC; }
        }

        #endregion Model
    }
}
