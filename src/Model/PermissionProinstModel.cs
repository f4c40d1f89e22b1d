/*
 * Bundles one PERMISSIONAPPLYModel with its detail rows, shop modifications and pictures so they
 * travel together. Each setter compares by reference, since none of these types overloads !=.
 * Assigning the same instance is skipped, and assigning a different list replaces the old one even
 * when its items are equal.
 */
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// This class has no DataContract attribute, so DataContractSerializer, if applied, infers the
    /// contract from all public read-write properties.
    /// </summary>
    public class PermissionProinstModel
    {
        private PERMISSIONAPPLYModel _PermissionApplyModel;
        private List<PERMISSIONAPPLYDETAILModel> _PermissionApplyDetailList;
        private List<ShopModifyModel> _ShopModifyList;
        private List<PictureModel> _PictureList;
        public PERMISSIONAPPLYModel PermissionApplyModel
        {
            get
            {
                return _PermissionApplyModel;
            }
            set
            {
                if (_PermissionApplyModel != value)
                {
                    _PermissionApplyModel = value;
                }
            }
        }
        /// <summary>
        /// The getters return the held list itself, so a caller that adds rows changes this object.
        /// All four members start as null.
        /// </summary>
        public List<PERMISSIONAPPLYDETAILModel> PermissionApplyDetailList
        {
            get
            {
                return _PermissionApplyDetailList;
            }
            set
            {
                if (_PermissionApplyDetailList != value)
                {
                    _PermissionApplyDetailList = value;
                }
            }
        }
        public List<ShopModifyModel> ShopModifyList
        {
            get
            {
                return _ShopModifyList;
            }
            set
            {
                if (_ShopModifyList != value)
                {
                    _ShopModifyList = value;
                }
            }
        }
        public List<PictureModel> PictureList
        {
            get
            {
                return _PictureList;
            }
            set
            {
                if (_PictureList != value)
                {
                    _PictureList = value;
                }
            }
        }
    }
}
