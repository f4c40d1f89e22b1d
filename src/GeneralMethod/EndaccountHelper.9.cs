using Coop.Merchant.Business;
using AlsaRen.Common.Model;
using ExchangeData.Business;
using FrameWork.Permission.Business;
using MobileServicePlatform.Business;
using Newtonsoft.Json;
using SendRec.Storage.Business;
using SuperMap.RealEstate.ARES;
using SuperMap.RealEstate.ARES.Interface;
using SuperMap.RealEstate.ARES.Model;
using SuperMap.RealEstate.AresToWs;
using SuperMap.RealEstate.Common.Services.Interface;
using SuperMap.RealEstate.Common.Transaction;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.Exceptions;
using SuperMap.RealEstate.Express;
using SuperMap.RealEstate.Express.Interface;
using SuperMap.RealEstate.Express.Model;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.MobileServicePlatform.Interface;
using SuperMap.RealEstate.MobileServicePlatform.Model;
using SuperMap.RealEstate.PaperResult;
using SuperMap.RealEstate.PaperResult.Business;
using SuperMap.RealEstate.PaperResult.Interface;
using SuperMap.RealEstate.RosterOfInfomation;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Spring;
using SuperMap.RealEstate.Spring.Transaction;
using SuperMap.RealEstate.SupportPlatform.Business;
using SuperMap.RealEstate.SupportPlatform.Interface;
using SuperMap.RealEstate.SupportPlatform.Model;
using SuperMap.RealEstate.SupportPlatform.References;
using SuperMap.RealEstate.SystemSync.Model;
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
