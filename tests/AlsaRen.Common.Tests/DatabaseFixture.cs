// The tests' shared fixture: one Transaction on the stand-in database that .ci/run (or
// stubs/db/setup.sh) has started and loaded; nothing is loaded here. The transaction is
// rolled back at the end, so the tests leave no rows behind.
using System;
using System.Configuration;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

// The tests share one database and one Redis: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlsaRen.Common.Tests
{
    public class DatabaseFixture : IDisposable
    {
        public DatabaseFixture()
        {
            // The library's hosts run in zh-CN: its SQL formats dates with DateTime.ToString().
            CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            KeepAppConfig();
            Transaction = new Transaction();
        }

        // Under Mono, System.Web's first use in the tests' AppDomain swaps the configuration system for
        // the web one, which doesn't read App.config: System.Web is started here and App.config's put back.
        private static void KeepAppConfig()
        {
            RuntimeHelpers.RunClassConstructor(typeof(System.Web.HttpRuntime).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(System.Web.Configuration.WebConfigurationManager).TypeHandle);
            FieldInfo field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            Type client = typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem");
            if (field != null && client != null && !client.IsInstanceOfType(field.GetValue(null)))
                field.SetValue(null, Activator.CreateInstance(client, true));
        }

        public Transaction Transaction { get; }

        public void Dispose()
        {
            Transaction.Release();
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }
}
