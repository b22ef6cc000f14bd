using System;
using System.Collections.Generic;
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

    // The program's service locator is shared by every test of this process: a test that
    // registers its own services puts the others' back when this is disposed.
    sealed class SavedServices : IDisposable
    {
        public readonly Dictionary<Type, object> Services = (Dictionary<Type, object>)typeof(ServiceLocator).GetField("m_Services", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        readonly Dictionary<Type, object> m_Saved;

        public SavedServices() => m_Saved = new Dictionary<Type, object>(Services);

        public void Dispose()
        {
            Services.Clear();
            foreach (var s in m_Saved)
                Services.Add(s.Key, s.Value);
        }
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
