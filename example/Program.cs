// The library's short example: a caller reads its App.config, opens a Transaction, calls the
// library's jobs and prints what they return. Run: mono example/bin/Debug/net48/Example.exe
using System;
using System.Data;
using System.Globalization;
using System.Threading;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;

namespace Example
{
    public static class Program
    {
        public static int Main()
        {
            // The library's hosts run in zh-CN: its SQL formats dates with DateTime.ToString().
            CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            var transaction = new Transaction();
            try
            {
                DataTable now = transaction.ExecuteDataTable("SELECT SYSDATE AS NOW FROM DUAL");
                Console.WriteLine("Database time: " + now.Rows[0]["NOW"]);

                // Save a prompt, then list the prompts of its day.
                var prompt = new PROMPTModel { PROMPT_TYPE = 1, PROMPT_CONTENT = "Example prompt", PROMPT_STATE = 1, OPERATE_DATE = DateTime.Now.ToString() };
                Console.WriteLine("SynchroPROMPT: " + PROMPTHelper.SynchroPROMPT(transaction, prompt) + ", PROMPT_ID " + prompt.PROMPT_ID);
                int total = 0;
                string today = DateTime.Today.ToString("yyyy/MM/dd");
                var prompts = PROMPTHelper.GetPROMPTList(transaction, ref total, new SearchModel<PROMPTModel>
                {
                    SearchParameter = new PROMPTModel { OPERATE_DATE_Start = today, OPERATE_DATE_End = today }, PageIndex = 1, PageSize = 10
                });
                Console.WriteLine("GetPROMPTList: " + total + " prompt(s) today");
                foreach (PROMPTModel item in prompts)
                    Console.WriteLine("  " + item.PROMPT_ID + " " + item.OPERATE_DATE + " " + item.PROMPT_CONTENT);
                // An example leaves nothing behind: a caller would Commit here.
                transaction.Rollback();
                return 0;
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                Console.WriteLine("Example failed: " + ex);
                return 1;
            }
            finally
            {
                transaction.Release();
            }
        }
    }
}
