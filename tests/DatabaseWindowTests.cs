using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Engine.Events;
using Engine.Forms.Database;
using Engine.Utility.Language;
using iTextSharp.text.pdf;
using Ingest.Services;
using Ingest.Services.UI;
using MI2Database;
using Xunit;

namespace SyvoRix.Tests
{
    public class DatabaseWindowTests
    {
        /// <summary>The strings of a PDF's page contents, in the order they are drawn.</summary>
        static List<string> PdfStrings(string file)
        {
            var strings = new List<string>();
            var reader = new PdfReader(file);
            for (int page = 1; page <= reader.NumberOfPages; page++)
            {
                var tokens = new PrTokeniser(reader.GetPageContent(page));
                while (tokens.NextToken())
                    if (tokens.TokenType == PrTokeniser.TK_STRING)
                        strings.Add(tokens.StringValue);
            }
            reader.Close();
            return strings;
        }

        [Fact]
        public void ExportWritesTheReportsListAsCsvAndAsPdf()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            // The start's database and repositories, as Program.Main makes them; a language that
            // answers with the key asked for.
            var db = new SQLiteDatabase(new Provider<IObmenoLanguageProvider>(), new Provider<IReportRepository>(), new Provider<IFileRepository>(), new EventHub());
            Assert.True(db.Open(Path.Combine(folder, "Ingest.db"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database")));
            var reports = new ReportRepository(db) { StartupTime = DateTime.Now };
            reports.Information("Encoder 1", "recording started");
            reports.Error("Transfer", "target unreachable");
            IObmenoLanguageProvider language = Answering.Create<IObmenoLanguageProvider>((m, a) => m == "GetStatement" ? a[a.Length - 1] : null);

            // The UI service answers the file dialog with the file to write and keeps any message.
            string target = null;
            var messages = new List<string>();
            IFileDialog dialog = Answering.Create<IFileDialog>((m, a) => target);
            IMessageBox box = Answering.Create<IMessageBox>((m, a) => { messages.Add((string)a[0]); return DialogResult.OK; });
            IUserInterfaceService ui = Answering.Create<IUserInterfaceService>((m, a) => m == "get_FileDialog" ? dialog : m == "get_MessageBox" ? (object)box : null);
            using (var window = new FrmDatabase(language, reports, new FileRepository(db), ui))
            {
                window.Show();
                // Back from the recordings list, the reports list is read again. (The recordings
                // list cannot be built here: its icons are not in this build's resources.)
                try { ((RadioButton)typeof(FrmDatabase).GetField("rbRecordings", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window)).Checked = true; }
                catch (ArgumentNullException) { }
                ((RadioButton)typeof(FrmDatabase).GetField("rbReports", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window)).Checked = true;
                MethodInfo export = typeof(FrmDatabase).GetMethod("BtnExport_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (string name in new[] { "reports.csv", "reports.pdf" })
                {
                    target = Path.Combine(folder, name);
                    export.Invoke(window, new object[] { null, EventArgs.Empty });
                }
            }
            Assert.Empty(messages);

            var listed = reports.GetReportsBetween(DateTime.Today, DateTime.Today.AddDays(1), true, true, true, null);
            string[] header = { "#29684", "#6292", "#29696", "#29708" };
            var rows = listed.Select(r => new[] { r.ReportType.ToString(), r.Source, r.Details, r.ReportDate.ToShortDateString() + "#1032" + r.ReportDate.ToLongTimeString() }).ToList();
            Assert.Equal(new[] { "Information", "Error" }, rows.Select(r => r[0]));
            Assert.Equal(new[] { header }.Concat(rows).Select(r => string.Join(",", r)), File.ReadAllLines(Path.Combine(folder, "reports.csv")));
            // A cell's text may wrap into more than one line of the PDF.
            Assert.Equal(string.Concat(header.Concat(rows.SelectMany(r => r))), string.Concat(PdfStrings(Path.Combine(folder, "reports.pdf"))));
        }
    }
}
