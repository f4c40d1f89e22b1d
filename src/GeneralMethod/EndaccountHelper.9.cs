using SuperMap.RealEstate.Coop.Merchant.Business;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.FrameWork.Permission.Business;
using Newtonsoft.Json;
using SuperMap.RealEstate.SendRec.Storage.Business;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.MobileServicePlatform.Interface;
using SuperMap.RealEstate.ServiceModel;
using System.Web;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 消灭超过七个工作日待办的辅助类
    /// </summary>
    public partial class EndaccountHelper
    {
    }
}
