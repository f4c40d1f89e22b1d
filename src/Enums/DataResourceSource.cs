// Sources of the exchange logs that the video logs are searched by (VIDEOLOGModel.Search_Type).
namespace AlsaRen.Common.Enums.DataExchange
{
    public enum DataResourceSource
    {
        LogFromSellMaster = 1,
        Log_CheckAccount = 2,
        Log_Abnormality = 3,
        Log_EndAccount = 4,
        LogFromSellData = 5
    }
}
