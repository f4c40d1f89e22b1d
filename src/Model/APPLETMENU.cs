/*
 * Holds menu data in two shapes. APPLETMENUModel is a data-contract record whose nullable fields
 * describe one stored menu. WeChatAppletMenuModel and WeChatAppletMenuModuleModel form a two-level
 * tree of named groups, where each group holds a list of entries with an id, names, two image
 * paths and a home URL. No code here maps one shape to the other or reads any value, and every
 * member only stores what it is given. Every property of APPLETMENUModel is nullable, so an unset
 * field reads as null rather than zero or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// APPLETMENU:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [DataContract]
    public class APPLETMENUModel
    {
        #region Model
        private int? _APPLETMENU_ID;
        [DataMember]
        public int? APPLETMENU_ID
        {
            // Each setter here and below assigns only when the new value differs. Nullables and
            // strings compare by value, so the outcome is the same as a plain assignment, and
            // nothing else reacts to the change.
            set { 
                if (this._APPLETMENU_ID != value) 
                {
                     this._APPLETMENU_ID = value;
                } 
            }
            get{ return this._APPLETMENU_ID; }
        }
		private int? _MODULE_ID;
        [DataMember]
        public int? MODULE_ID
        {
            set
            {
                if (this._MODULE_ID != value)
                {
                    this._MODULE_ID = value;
                }
            }
            get { return this._MODULE_ID; }
        }
		private string _APPLETMENU_NAME;
        [DataMember]
        public string APPLETMENU_NAME
        {
            set
            {
                if (this._APPLETMENU_NAME != value)
                {
                    this._APPLETMENU_NAME = value;
                }
            }
            get { return this._APPLETMENU_NAME; }
        }
        private string _APPLETMENU_IMAGEPATH;
        [DataMember]
        public string APPLETMENU_IMAGEPATH
        {
            set
            {
                if (this._APPLETMENU_IMAGEPATH != value)
                {
                    this._APPLETMENU_IMAGEPATH = value;
                }
            }
            get { return this._APPLETMENU_IMAGEPATH; }
        }
        private string _APPLETMENU_IMAGEDEFAULT;
        [DataMember]
        public string APPLETMENU_IMAGEDEFAULT
        {
            set
            {
                if (this._APPLETMENU_IMAGEDEFAULT != value)
                {
                    this._APPLETMENU_IMAGEDEFAULT = value;
                }
            }
            get { return this._APPLETMENU_IMAGEDEFAULT; }
        }
		private string _APPLETMENU_HOMEURL;
        [DataMember]
        public string APPLETMENU_HOMEURL
        {
            set
            {
                if (this._APPLETMENU_HOMEURL != value) 
                {
                    this._APPLETMENU_HOMEURL = value; 
                }
            }
            get { return this._APPLETMENU_HOMEURL; }
        }
		/// <summary>
		/// Any int or null is stored, and nothing here sorts by it or keeps it unique.
		/// </summary>
		private int? _APPLETMENU_INDEX;
        [DataMember]
        public int? APPLETMENU_INDEX
        {
            set { 
                if (this._APPLETMENU_INDEX != value) {
                     this._APPLETMENU_INDEX = value;
                 }
            }
            get { return this._APPLETMENU_INDEX; }
        }
		/// <summary>
		/// APPLETMENU_STATE takes any short; no state codes are checked in this class.
		/// </summary>
		private short? _APPLETMENU_STATE;
        [DataMember]
        public short? APPLETMENU_STATE
        {
            set { 
                if (this._APPLETMENU_STATE != value) {
                     this._APPLETMENU_STATE = value; 
                } 
            }
            get { return this._APPLETMENU_STATE; }
        }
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
		private string _APPLETMENU_DESC;
        [DataMember]
        public string APPLETMENU_DESC
        {
            set { 
                if (this._APPLETMENU_DESC != value)
                {
                     this._APPLETMENU_DESC = value;
                }
            }
            get { return this._APPLETMENU_DESC; }
        }


        #endregion Model
    }

    /// <summary>
    /// Outer group of the nested shape. The list starts as null, not empty, so readers must check
    /// it before iterating.
    /// </summary>
    public class WeChatAppletMenuModel
    {
        public string name { get; set; }
        public List<WeChatAppletMenuModuleModel> list { get; set; }


    }

    /// <summary>
    /// One entry inside a group's list. All six values are plain strings with no checks, so id is
    /// not parsed as a number here.
    /// </summary>
    public class WeChatAppletMenuModuleModel
    {
        public string name { get; set; }
        public string id { get; set; }

        public string modelName { get; set; }
        public string imagePath { get; set; }
        public string noImagePath { get; set; }

        public string homeUrl { get; set; }


    }


}
