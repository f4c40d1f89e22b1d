/*
 * Finds the users who may approve a module's next step, and sends SMS messages through the Alibaba
 * Cloud Dysmsapi client. Both GetNextApproveStaff overloads first resolve the module GUID to a
 * MODULE_ID through MODULE.Search. They then either run an SQL query built with
 * EscapeSqlValue-quoted codes, or return a fixed system account for certain serverpart codes.
 * SendTxtMessage gets a client from CreateClient and sends one request. After a fixed wait it
 * queries delivery details for each phone number and logs each record's status to a daily log
 * file. All members are static and share no state.
 */
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Data;
using HZQR.Common;
using AlibabaCloud.TeaUtil;

using AlibabaCloud.SDK.Dysmsapi20170525.Models;
using AlibabaCloud.OpenApiClient.Models;
using AlibabaCloud.SDK.Dysmsapi20170525;
using QuerySendDetailsResponseBody = AlibabaCloud.SDK.Dysmsapi20170525.Models.QuerySendDetailsResponseBody;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 等用户体系更新后在进行调整
    /// 获取下一节点审批人，流程控制使用。
    /// 目前因为是写死的，无法获取终审人信息。
    /// </summary>
    public class FrameWorkHelper
    {
        /// <summary>
        /// 根据提交者传进来的模块编号，获取该模块下的审批人
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="ModuleGuid">模块编号</param>
        /// <returns>审批人列表</returns>
        public static DataTable GetNextApproveStaff(Transaction transaction, string ModuleGuid, string ProvinceCode)
        {
            // The result starts as an empty table, so callers get an empty table rather than null
            // when the province is blank or the module is not found.
            DataTable ApproveStaffInfo = new DataTable();
            if (!string.IsNullOrWhiteSpace(ProvinceCode))
            {
                MODULE mb = new MODULE(transaction);
                mb.AddSearchParameter("MODULE_GUID", ModuleGuid);//获取模块ID
                // Search has to succeed before mb.MODULE_ID holds the value that the query below
                // needs.
                if (mb.Search())
                {
                    // This selects active users (USER_STATUS = 1) in the given province whose
                    // membership, matched through passport info in the same province, has
                    // authority on the module. ProvinceCode is quoted and escaped, while MODULE_ID
                    // goes in unquoted.
                    string strsql = string.Format(@"SELECT 
                            A.* 
                        FROM 
                            MOBILESERVICE_PLATFORM.T_USER A 
                        WHERE 
                            EXISTS (SELECT 1 FROM MOBILESERVICE_PLATFORM.T_MODULEAUTHORITY B,
                                MOBILESERVICE_PLATFORM.T_RTPASSPORTINFO C 
                            WHERE A.PROVINCE_CODE = C.PROVINCE_CODE AND A.USER_ID = C.USER_ID AND 
                                B.MEMBERSHIP_ID = C.MEMBERSHIP_ID AND B.MODULE_ID = {0}) AND 
                            A.PROVINCE_CODE = '{1}' AND A.USER_STATUS = 1", mb.MODULE_ID, EscapeSqlValue(ProvinceCode));
                    ApproveStaffInfo = mb.ExecuteDataTable(strsql);
                }
            }
            return ApproveStaffInfo;
        }



        /// <summary>
        /// 根据提交者传进来的模块编号，获取该片区下的审批人
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="ModuleGuid">模块编号</param>
        /// <returns>审批人列表</returns>
        public static DataTable GetNextApproveStaff(Transaction transaction, string ModuleGuid, string ProvinceCode, string ServerpartCode)
        {
            // Unlike the three-argument overload, a blank ProvinceCode is not checked here. The
            // general branch then filters on PROVINCE_CODE = ''.
            DataTable ApproveStaffInfo = new DataTable();
            MODULE mb = new MODULE(transaction);
            mb.AddSearchParameter("MODULE_GUID", ModuleGuid);//获取模块ID
            if (mb.Search())
            {
                // Codes 888888 and 899999 skip the module-authority lookup and return only the
                // 'system' account of province 620000. MODULE_ID is still looked up first, but
                // these fixed branches do not use it.
                if (ServerpartCode == "888888" || ServerpartCode == "899999")
                {
                    USER user = new USER(transaction);//国家局
                    ApproveStaffInfo = user.FillDataTable("WHERE PROVINCE_CODE = 620000 AND USER_PASSPORT = 'system'");
                }
                //安徽省级和国家局的审批
                else if (ServerpartCode == "348888" || ServerpartCode == "349999")
                {
                    USER user = new USER(transaction);//国家局
                    // The same fixed-account rule applies for Anhui codes 348888 and 349999,
                    // returning the 'ahyd_system' user of province 340000.
                    ApproveStaffInfo = user.FillDataTable("WHERE PROVINCE_CODE = 340000 AND USER_PASSPORT = 'ahyd_system'");
                }
                //四川的省级和国家局的审批
                else if (ServerpartCode == "515001")
                {
                    USER user = new USER(transaction);//四川省
                    ApproveStaffInfo = user.FillDataTable("WHERE PROVINCE_CODE = 510000 AND USER_PASSPORT = 'sc_system'");
                }
                else
                {
                    // This is the general case, using the same query as the other overload but
                    // further narrowed by USER_CITYAUTHORITY containing the serverpart code. LIKE
                    // '%…%' is a substring match, so code 3401 also matches an authority string
                    // such as 340101,340102.
                    string strsql = string.Format(@"SELECT 
                                A.* 
                            FROM 
                                MOBILESERVICE_PLATFORM.T_USER A 
                            WHERE 
                                EXISTS (SELECT 1 FROM MOBILESERVICE_PLATFORM.T_MODULEAUTHORITY B,
                                    MOBILESERVICE_PLATFORM.T_RTPASSPORTINFO C 
                                WHERE A.PROVINCE_CODE = C.PROVINCE_CODE AND A.USER_ID = C.USER_ID AND 
                                    B.MEMBERSHIP_ID = C.MEMBERSHIP_ID AND B.MODULE_ID = {0}) AND 
                                A.PROVINCE_CODE = '{1}' AND A.USER_STATUS = 1 AND A.USER_CITYAUTHORITY LIKE " +
                        "'%" + EscapeSqlValue(ServerpartCode) + "%'", mb.MODULE_ID, EscapeSqlValue(ProvinceCode));
                    ApproveStaffInfo = mb.ExecuteDataTable(strsql);
                }

            }
            return ApproveStaffInfo;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // A null value becomes an empty string, and each single quote is doubled so the value
            // stays inside its SQL literal. For example, O'Neil becomes O''Neil.
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// 发送短信方法
        /// </summary>
        /// <param name="accessKeyId">密钥</param>
        /// <param name="accessKeySecret">密钥秘钥</param>
        /// <param name="PhoneNumbers">手机号</param>
        /// <param name="SignName">短信签名</param>
        /// <param name="TemplateCode">短信模板代码</param>
        /// <param name="TemplateParam">短信参数</param>
        public static void SendTxtMessage(string accessKeyId, string accessKeySecret, string PhoneNumbers, string SignName, string TemplateCode, string TemplateParam)
        {
            // A new client is built on every call from the key pair passed in.
            Client client = CreateClient(accessKeyId, accessKeySecret);
            SendSmsRequest sendSmsRequest = new SendSmsRequest
            {
                PhoneNumbers = PhoneNumbers,
                SignName = SignName,
                TemplateCode = TemplateCode,
                TemplateParam = TemplateParam
            };
            SendSmsResponse sendSmsResponse = client.SendSms(sendSmsRequest);
            // Any response code other than OK is logged with the service message, and the method
            // returns without querying delivery details.
            if (!AlibabaCloud.TeaUtil.Common.EqualString(sendSmsResponse.Body.Code, "OK"))
            {
                // The log name is the current day in yyyyMMdd form followed by _SendTxtMessage, so
                // each day's entries go to one log.
                LogUtil.WriteLog(null, "错误信息: " + sendSmsResponse.Body.Message, DateTime.Now.ToString("yyyyMMdd") + "_SendTxtMessage");
                return;
            }
            // 其中一个字段是BizId
            String bizId = sendSmsResponse.Body.BizId;

            // 2.3 如果是大批量方式发送，请勿使用客批量接口查看发送明细，否则可能会影响后续短信下发，大概影响 3 分钟左右
            AlibabaCloud.TeaUtil.Common.Sleep(10 * 1000);

            // 2.4 组装请求对象QuerySendDetailsRequest
            foreach (string _numbers in PhoneNumbers.Split(','))
            {
                // This runs after a blocking 10-second sleep. PhoneNumbers is split on commas, and
                // one detail query is made per number with the send's BizId and today's date. Only
                // the first page of up to 10 records is requested.
                var queryReq = new QuerySendDetailsRequest
                {
                    PhoneNumber = AlibabaCloud.TeaUtil.Common.AssertAsString(_numbers),
                    BizId = bizId,
                    SendDate = DateTime.Now.ToString("yyyyMMdd"),
                    PageSize = 10,//参数类型为long,PageSize Represents a 64-bit signed integer to use -> 10L(long of 10)
                    CurrentPage = 1//参数类型为long,CurrentPage Represents a 64-bit signed integer to use -> 1L(long of 1) 
                };

                var queryResp = client.QuerySendDetails(queryReq);

                // 2.4 打印返回值
                foreach (QuerySendDetailsResponseBody.QuerySendDetailsResponseBodySmsSendDetailDTOs.QuerySendDetailsResponseBodySmsSendDetailDTOsSmsSendDetailDTO dto in queryResp.Body.SmsSendDetailDTOs.SmsSendDetailDTO)
                {
                    // Status 3 is logged as delivered with its receive time, and status 2 as
                    // failed. Any other value is logged as still sending.
                    if (AlibabaCloud.TeaUtil.Common.EqualString(dto.SendStatus.ToString() ?? "", "3"))
                    {
                        LogUtil.WriteLog(null, dto.PhoneNum + " 发送成功，接收时间: " + dto.ReceiveDate, DateTime.Now.ToString("yyyyMMdd") + "_SendTxtMessage");
                    }
                    else if (AlibabaCloud.TeaUtil.Common.EqualString(dto.SendStatus.ToString() ?? "", "2"))
                    {
                        LogUtil.WriteLog(null, dto.PhoneNum + " 发送失败", DateTime.Now.ToString("yyyyMMdd") + "_SendTxtMessage");
                    }
                    else
                    {
                        LogUtil.WriteLog(null, dto.PhoneNum + " 正在发送中...", DateTime.Now.ToString("yyyyMMdd") + "_SendTxtMessage");
                    }
                }
            }
     
        }

        /// <summary>
        /// 创建Client
        /// </summary>
        /// <param name="accessKeyId"></param>
        /// <param name="accessKeySecret"></param>
        /// <returns></returns>
        public static Client CreateClient(string accessKeyId, string accessKeySecret)
        {
            // Only the caller's key pair is set on the config. The returned client is used by
            // SendTxtMessage for both the send and the detail queries.
            AlibabaCloud.OpenApiClient.Models.Config config = new AlibabaCloud.OpenApiClient.Models.Config
            {
                // 您的AccessKey ID
                AccessKeyId = accessKeyId,
                // 您的AccessKey Secret
                AccessKeySecret = accessKeySecret
            };
            return new Client(config);
        }

    }
}
