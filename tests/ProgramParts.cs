using System.Reflection;
using Engine;
using Engine.Encoding;
using Engine.Events;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
using MI2Database;

namespace SyvoRix.Tests
{
    static class Providers
    {
        // The program's providers resolve through the service locator; the tests fill them once
        // the objects that need each other exist.
        public static void Fill<T>(Provider<T> provider, T value) =>
            typeof(Provider<T>).GetField("m_Value", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(provider, value);
    }

    // The program's manager behind its licence check (the program's EncoderManager refuses every
    // encoder and answers no product type: the licence stand-in reports no licence).
    sealed class UnlicensedManager : Manager
    {
        public UnlicensedManager(IObmenoLanguageProvider lang, IReportRepository reportRep, IFileRepository fileRep, IUserInterfaceService uiServ, IIngestEncoderFactory encFactory, IEventHub evHub)
            : base(lang, reportRep, fileRep, uiServ, encFactory, evHub)
        {
        }
    }
}
