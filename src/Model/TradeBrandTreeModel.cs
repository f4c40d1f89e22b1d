/*
 * Describes a two-level tree. Each TradeBrandTreeModel is one business trade with an id, a name
 * and an icon value, and its BrandTreeList holds the BrandTreeModel entries that belong under it.
 * Neither class carries [DataContract], and BrandTreeList, unlike the other properties, has no
 * [DataMember].
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{    
    public class TradeBrandTreeModel
    {
        private Nullable<int> _BusinessTrade_Id;
        private string _BusinessTrade_Name;
        private string _BusinessTrade_ICO;

        [DataMember]
        public Nullable<int> BusinessTrade_Id
        {
            get
            {
                return this._BusinessTrade_Id;
            }
            set
            {
                // The same lifted-comparison guard as in the other models: equal values, or null
                // against null, skip the write, which matches a plain assignment.
                if ((this._BusinessTrade_Id != value))
                {
                    this._BusinessTrade_Id = value;
                }
            }
        }

        [DataMember]
        public string BusinessTrade_Name
        {
            get
            {
                return this._BusinessTrade_Name;
            }
            set
            {
                if ((this._BusinessTrade_Name != value))
                {
                    this._BusinessTrade_Name = value;
                }
            }
        }

        [DataMember]
        public string BusinessTrade_ICO
        {
            get
            {
                return this._BusinessTrade_ICO;
            }
            set
            {
                if ((this._BusinessTrade_ICO != value))
                {
                    this._BusinessTrade_ICO = value;
                }
            }
        }               

        /// <summary>
        /// BrandTreeList is null until assigned, so a trade with no brands can appear as null or as
        /// an empty list. Nothing here orders the entries or removes duplicates.
        /// </summary>
        public List<BrandTreeModel> BrandTreeList { set; get; }
    }

    /// <summary>
    /// A leaf node with no child list, so the tree never goes deeper than trade then brand.
    /// </summary>
    public class BrandTreeModel
    {
        private Nullable<int> _Brand_ID;
        private string _Brand_Name;
        private Nullable<int> _Brand_Type;
        private string _Brand_ICO;

        [DataMember]
        public Nullable<int> Brand_ID
        {
            get
            {
                return this._Brand_ID;
            }
            set
            {
                if ((this._Brand_ID != value))
                {
                    this._Brand_ID = value;
                }
            }
        }

        [DataMember]
        public string Brand_Name
        {
            get
            {
                return this._Brand_Name;
            }
            set
            {
                if ((this._Brand_Name != value))
                {
                    this._Brand_Name = value;
                }
            }
        }

        [DataMember]
        public Nullable<int> Brand_Type
        {
            get
            {
                return this._Brand_Type;
            }
            // Brand_Type is a nullable int stored without interpretation; null means no type was
            // supplied.
            set
            {
                if ((this._Brand_Type != value))
                {
                    this._Brand_Type = value;
                }
            }
        }

        [DataMember]
        public string Brand_ICO
        {
            get
            {
                return this._Brand_ICO;
            }
            set
            {
                if ((this._Brand_ICO != value))
                {
                    this._Brand_ICO = value;
                }
            }
        }      
    }
}
