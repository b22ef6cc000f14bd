/*
 * Exercises the metadata model, its exporters and its editing controls end to end. The helper
 * MetadataWithMarkers builds a set whose EvaluateExpression handler answers MarkerInT with a
 * timecode. The helper moves that timecode forward before each AddMarker call, so the three
 * markers land at 1, 2 and 4 seconds. Most exporter tests start from this set and compare the file
 * written. Field packages and project XML are round-tripped through temp folders made by NewDir.
 * The control tests first put a language provider and an event hub into the shared service locator
 * through EnsureServices, and the last class runs alone because it takes the language provider
 * out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using System.Windows.Forms;
using Engine.Events;
using Engine.Utility;
using Engine.Utility.Language;
using Ingest.Events;
using Ingest.Services;
using MLIntegration;
using MLIntegration.Controls;
using MLIntegration.Forms;
using Xunit;

namespace SyvoRix.Tests
{
    public class MetadataTests
    {
        /// <summary>
        /// Exporter ids passed as the first argument of MLMetadata.Export; each one picks the
        /// exporter that the test of the same name checks.
        /// </summary>
        const string CsvGuid = "14E8707E-4523-4C8F-8AEC-971FE75439F5";
        const string AvidGuid = "F19C2D08-271B-4813-B8C3-67E31E5D264D";
        const string XmlGuid = "977F810A-A42B-429c-88F8-208F7CC3E191";
        const string XspfGuid = "87C19898-87C1-4E66-871C-C2DF1C197B47";
        const string XmpGuid = "042A6CED-3517-471D-B892-8FEA9325A666";
        const string AvecoGuid = "65D68380-0DCE-4040-9062-27123404E603";

        /// <summary>
        /// Each call makes a fresh folder under the temp path, named with a new GUID, so tests
        /// never share or overwrite each other's files; nothing here removes the folders.
        /// </summary>
        static string NewDir()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        /// <summary>
        /// A set owned by a stand-in profile that answers MarkerInT with the next timecode given
        /// and [DATE] with a fixed text, holding a title and three markers: a regular one at 1 s,
        /// an In at 2 s and its Out at 4 s.
        /// </summary>
        static MLMetadata MetadataWithMarkers(MLFieldCollection customFields)
        {
            MLMetadata metadata = new MLMetadata();
            // Captured by the handler below, so each reassignment before an AddMarker call changes
            // the timecode the next marker is given.
            TimeCode next = new TimeCode(0L);
            metadata.EvaluateExpression += (s, e) =>
            {
                // Expressions that match neither tag leave Evaluated false, so Evaluate reports
                // false for them.
                if (e.Expression == "MarkerInT") { e.Value = next; e.Evaluated = true; }
                else if (e.Expression == "[DATE]") { e.Value = "131226"; e.Evaluated = true; }
            };
            // The title keeps its [DATE] tag in the item itself; the XML exporter test sees it
            // replaced with the handler's text, while the XMP test finds it unchanged.
            MLField title = new MLField { ID = -1, GUID = Guid.NewGuid().ToString(), Name = "Title", FieldType = CasFieldType.String, IsCustom = true };
            metadata.Add(new MLMetadataItem(title, "News [DATE]"));
            next = new TimeCode(0, 0, 1, 0, 25.0);
            // AddMarker returns true here only because MarkerInT is answered; a set with no
            // handler returns false, as the AddMarker test checks.
            Assert.True(metadata.AddMarker("Regular", "Goal, first", "", customFields));
            next = new TimeCode(0, 0, 2, 0, 25.0);
            // Marker In at 2 s and Marker Out at 4 s form a pair; at 25 fps they are 50 frames
            // apart, the duration that the AvidGuid and XMP exporters write.
            Assert.True(metadata.AddMarker("Marker In", "Interview", "start", customFields));
            next = new TimeCode(0, 0, 4, 0, 25.0);
            Assert.True(metadata.AddMarker("Marker Out", "end", "", customFields));
            return metadata;
        }

        [Fact]
        public void FieldPackageExportAndImportRoundTrip()
        {
            // A text field, a decimal field and a list field whose two columns reuse them by GUID;
            // after import, the first column must come back with ReadOnly true and Visible false.
            MLField text = new MLField { ID = -1, GUID = "F-TEXT", Name = "Reporter", Description = "Who", FieldType = CasFieldType.Text, ColumnCount = 3, IsCustom = true };
            MLField number = new MLField { ID = -1, GUID = "F-NUM", Name = "Take", FieldType = CasFieldType.Decimal, ControlType = CasControlType.NumericBox, DecimalDigits = 2, IsCustom = true };
            MLField list = new MLField { ID = -1, GUID = "F-LIST", Name = "Shots", FieldType = CasFieldType.List, ControlType = CasControlType.List, IsCustom = true, Columns = new MLFieldColumnList() };
            list.Columns.Add(new MLFieldColumn(text, "[DATE]", true, false));
            list.Columns.Add(new MLFieldColumn(number, null, false, true));
            MLFieldCollection fields = new MLFieldCollection { text, number, list };
            string file = Path.Combine(NewDir(), "fields.mifp");

            fields.Export(file);
            // The target already holds an unrelated field, which shows that Import keeps existing
            // fields and appends the package's fields after them.
            MLFieldCollection imported = new MLFieldCollection { new MLField { GUID = "F-OTHER", Name = "Kept" } };
            imported.Import(file);
            // The second import of the same package adds nothing: the order check below expects
            // each GUID once, with the imported fields in package order after the kept one.
            imported.Import(file);

            Assert.Equal(new[] { "F-OTHER", "F-TEXT", "F-NUM", "F-LIST" }, imported.Select(f => f.GUID).ToArray());
            MLField t = imported.GetField("F-TEXT");
            Assert.Equal("Reporter", t.Name);
            Assert.Equal("Who", t.Description);
            Assert.Equal(3, t.ColumnCount);
            Assert.Equal(2, imported.GetField("F-NUM").DecimalDigits);
            MLField l = imported.GetField("F-LIST");
            Assert.Equal(CasFieldType.List, l.FieldType);
            // Column properties survive the package file, including a default value that is still
            // a tag; columns can be looked up by field GUID or by position.
            Assert.Equal("[DATE]", l.Columns["F-TEXT"].DefaultValue);
            Assert.True(l.Columns["F-TEXT"].ReadOnly);
            Assert.False(l.Columns["F-TEXT"].Visible);
            Assert.Equal("F-NUM", l.Columns[1].FieldGUID);
        }

        [Fact]
        public void ImportOfAMissingPackageThrows()
        {
            // ThrowsAny accepts any exception type, so the test only fixes that a missing file
            // fails with an exception.
            Assert.ThrowsAny<Exception>(() => new MLFieldCollection().Import(Path.Combine(NewDir(), "none.mifp")));
        }

        [Fact]
        public void EvaluateAsksTheOwnerAndReplaceTagsUsesItsAnswers()
        {
            MLMetadata metadata = new MLMetadata();
            object value;
            // With no handler subscribed nothing answers, so Evaluate returns false and
            // ReplaceTags leaves the text untouched.
            Assert.False(metadata.Evaluate(null, "[DATE]", out value));
            Assert.Equal("At [DATE]", metadata.ReplaceTags(null, "At [DATE]"));

            metadata.EvaluateExpression += (s, e) =>
            {
                if (e.Expression == "[DATE]") { e.Value = "131226"; e.Evaluated = true; }
                else if (e.Expression == "[EMPTY]") { e.Evaluated = true; }
            };
            Assert.True(metadata.Evaluate(null, "[DATE]", out value));
            Assert.Equal("131226", value);
            // [EMPTY] is marked evaluated but its value stays null, and Evaluate still returns
            // false for it.
            Assert.False(metadata.Evaluate(null, "[EMPTY]", out value));
            // Only [DATE] is replaced. [EMPTY] has no value, [OTHER] gets no answer and the
            // trailing [DATE has no closing bracket, so all three stay as written.
            Assert.Equal("News 131226 [EMPTY] [OTHER] [DATE", metadata.ReplaceTags(null, "News [DATE] [EMPTY] [OTHER] [DATE"));
        }

        [Fact]
        public void AddMarkerCreatesTheSystemMarkFieldOnceAndNeedsATimecode()
        {
            MLFieldCollection customFields = new MLFieldCollection();
            // A fresh set has no handler, so the marker timecode cannot be evaluated: AddMarker
            // fails and adds no system field to the collection.
            Assert.False(new MLMetadata().AddMarker("Regular", "x", "", customFields));
            Assert.Empty(customFields);

            MLMetadata metadata = MetadataWithMarkers(customFields);

            // The first successful AddMarker creates the mark-point list field in the caller's
            // collection and flags it as a system field.
            MLField markField = customFields.GetField("Elnenor.Media.MarkPoints");
            Assert.True(markField.IsSystem);
            // Six fields after three AddMarker calls shows that the later calls reuse the fields
            // the first call created instead of adding more.
            Assert.Equal(6, customFields.Count);
            // Markers are rows of a DataTable held as the value of the mark-point item, in
            // insertion order, so row 1 is the In marker at 2 s.
            DataTable marks = (DataTable)metadata.GetMarkPointsItem().Value;
            Assert.Equal(3, marks.Rows.Count);
            Assert.Equal(new TimeCode(0, 0, 2, 0, 25.0), (TimeCode)marks.Rows[1]["Elnenor.Media.TimeCode"]);
            Assert.Equal("Interview", marks.Rows[1]["Elnenor.Media.Description"]);
            // ClearMarkers empties that same table in place, so the reference taken earlier sees
            // no rows; on a set without a mark-point item it returns false.
            Assert.True(metadata.ClearMarkers());
            Assert.Empty(marks.Rows.Cast<DataRow>());
            Assert.False(new MLMetadata().ClearMarkers());
        }

        [Fact]
        public void MetadataKeepsItsValuesThroughAProjectFile()
        {
            MLFieldCollection customFields = new MLFieldCollection();
            MLMetadata metadata = MetadataWithMarkers(customFields);
            MLField amount = new MLField { ID = -1, GUID = "F-AMOUNT", Name = "Amount", FieldType = CasFieldType.Decimal, ControlType = CasControlType.NumericBox, IsCustom = true };
            MLField day = new MLField { ID = -1, GUID = "F-DAY", Name = "Day", FieldType = CasFieldType.Date, ControlType = CasControlType.DatePicker, IsCustom = true };
            customFields.Add(amount);
            customFields.Add(day);
            metadata.Add(new MLMetadataItem(amount, 12.5m));
            metadata.Add(new MLMetadataItem(day, new DateTime(2026, 12, 13)));

            // The set goes through XmlSerializer as a project file would. The loop after it sets
            // each loaded item's Field from its FieldGUID, falling back to CreateMissingField for
            // a GUID the collection lacks, before any value is read.
            XmlSerializer serializer = new XmlSerializer(typeof(MLMetadata));
            StringWriter xml = new StringWriter();
            serializer.Serialize(xml, metadata);
            MLMetadata loaded = (MLMetadata)serializer.Deserialize(new StringReader(xml.ToString()));
            for (int i = 0; i < loaded.Count; i++)
                loaded[i].Field = customFields.GetField(loaded[i].FieldGUID) ?? MLField.CreateMissingField(loaded[i].FieldID, loaded[i].FieldGUID, null);

            // Four items: the title, the mark-point list, the amount and the day.
            Assert.Equal(4, loaded.Count);
            Assert.Equal("News [DATE]", loaded.GetItem(metadata[0].FieldGUID).Value);
            Assert.Equal(12.5m, loaded.GetItem("F-AMOUNT").Value);
            Assert.Equal(new DateTime(2026, 12, 13), loaded.GetItem("F-DAY").Value);
            DataTable marks = (DataTable)loaded.GetMarkPointsItem().Value;
            Assert.Equal(3, marks.Rows.Count);
            // Row 2 is the Out marker at 4 s, which at 25 fps is 4 × 25 = 100 frames.
            Assert.Equal(100L, ((TimeCode)marks.Rows[2]["Elnenor.Media.TimeCode"]).TotalFrames);
            Assert.Equal("Marker In", marks.Rows[1]["Elnenor.Media.MarkPointType"]);
            Assert.Equal("start", marks.Rows[1]["Elnenor.Media.ExtraDescription"]);
        }

        [Fact]
        public void DecimalAndFloatValuesSavedWithEitherSeparatorReadTheSameOnACommaDecimalMachine()
        {
            MLField amount = new MLField { ID = -1, GUID = "F-AMOUNT", Name = "Amount", FieldType = CasFieldType.Decimal, ControlType = CasControlType.NumericBox, IsCustom = true };
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // de-DE uses a comma as decimal separator, so a parse that follows the current culture
            // could misread 12.5; the finally block puts the previous culture back for later
            // tests.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // The leading letter of EncodedValue selects the stored type, m for decimal and f
                // for float, and both separators must give the same number.
                foreach (string saved in new[] { "m12.5", "m12,5" })
                    Assert.Equal(12.5m, new MLMetadataItem { EncodedValue = saved, Field = amount }.Value);
                foreach (string saved in new[] { "f12.5", "f12,5" })
                    Assert.Equal(12.5f, new MLMetadataItem { EncodedValue = saved, Field = amount }.Value);
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void CsvExporterWritesOneLinePerMarker()
        {
            // Export takes the exporter id, a frame rate and the path of the XML sidecar, and
            // returns the path of the file it wrote; here the .XML ending is replaced by .csv.
            string path = MetadataWithMarkers(new MLFieldCollection()).Export(CsvGuid, 25.0, Path.Combine(NewDir(), "clip.mov.XML"));
            Assert.EndsWith("clip.mov.csv", path);
            // A comma inside a description becomes a space so the field does not split, giving
            // Goal  first with two spaces; timecodes use a dot before the frames. The Replace pair
            // turns any line ending into CRLF before the comparison.
            Assert.Equal("Type,TC,Description,Extra Description\r\nRegular,00:00:01.00,Goal  first,\r\nMarker In,00:00:02.00,Interview,start\r\nMarker Out,00:00:04.00,end,",
                File.ReadAllText(path).Replace("\r\n", "\n").Replace("\n", "\r\n"));
        }

        [Fact]
        public void AvidExporterJoinsInAndOutIntoOneMarkerWithADuration()
        {
            string path = MetadataWithMarkers(new MLFieldCollection()).Export(AvidGuid, 25.0, Path.Combine(NewDir(), "clip.mov.XML"));
            Assert.EndsWith("clip.mov.txt", path);
            // Tab-separated lines. The regular marker has duration 0, while the In at 2 s and the
            // Out at 4 s become one line named from both descriptions, with duration 100 − 50 = 50
            // frames at 25 fps. Timecodes here use a colon before the frames.
            Assert.Equal("ElnenorIngest\t00:00:01:00\tTC1\tred\tGoal, first\t0\nElnenorIngest\t00:00:02:00\tTC1\tred\tInterview end\t50\n", File.ReadAllText(path));

            // A row left empty, as the list's new-row button adds it, fails the export rather than
            // cutting the markers short.
            MLMetadata metadata = MetadataWithMarkers(new MLFieldCollection());
            DataTable marks = (DataTable)metadata.GetMarkPointsItem().Value;
            marks.Rows.InsertAt(marks.NewRow(), 1);
            // Export signals the failure by returning null.
            Assert.Null(metadata.Export(AvidGuid, 25.0, Path.Combine(NewDir(), "clip.mov.XML")));
        }

        [Fact]
        public void XmlExporterWritesItemsWithTagsReplacedAndListRows()
        {
            // The XML exporter keeps the .XML path it was given.
            string path = MetadataWithMarkers(new MLFieldCollection()).Export(XmlGuid, 25.0, Path.Combine(NewDir(), "clip.mov.XML"));
            Assert.EndsWith("clip.mov.XML", path);
            var doc = System.Xml.Linq.XDocument.Load(path);
            var items = doc.Root.Element("Asset").Elements("Metadata").ToList();
            // Item values pass through ReplaceTags, so News [DATE] comes out with the handler's
            // text.
            Assert.Equal("News 131226", items[0].Value);
            Assert.Equal("Title", (string)items[0].Attribute("Name"));
            Assert.Equal("Elnenor.Media.MarkPoints", (string)items[1].Attribute("GUID"));
            // The mark-point item is written as one ListItem per table row, each holding
            // ListItemCell children keyed by column GUID.
            var rows = items[1].Elements("ListItem").ToList();
            Assert.Equal(3, rows.Count);
            Assert.Equal("00:00:02.00", rows[1].Elements("ListItemCell").First(c => (string)c.Attribute("GUID") == "Elnenor.Media.TimeCode").Value);
            Assert.Equal("Interview", rows[1].Elements("ListItemCell").First(c => (string)c.Attribute("GUID") == "Elnenor.Media.Description").Value);
        }

        [Fact]
        public void UnknownExporterIdFallsBackToTheXmlExporter()
        {
            // An id that matches no exporter still writes a file, and its root element shows that
            // the XML exporter wrote it.
            string path = MetadataWithMarkers(new MLFieldCollection()).Export(".XML", 25.0, Path.Combine(NewDir(), "clip.mov.XML"));
            Assert.Equal("ElnenorMetadata", System.Xml.Linq.XDocument.Load(path).Root.Name.LocalName);
        }

        [Fact]
        public void XspfExporterWritesMarkersAsVlcBookmarks()
        {
            MLMetadata metadata = MetadataWithMarkers(new MLFieldCollection());
            metadata.SourceFilePath = "/media/clip.mov";
            string path = metadata.Export(XspfGuid, 25.0, Path.Combine(NewDir(), "clip.mov.XML"));
            Assert.EndsWith("clip.mov.xspf", path);
            string text = File.ReadAllText(path);
            // The location is made from the file name of SourceFilePath relative to the export
            // folder, not from the full source path.
            Assert.Contains("<location>file:///./clip.mov</location>", text);
            // Each bookmark takes the description as its name and the time in whole seconds; In
            // and Out stay separate here, unlike in the AvidGuid and XMP exports.
            Assert.Contains("bookmarks={name=Goal, first,bytes=-1,time=1},{name=Interview,bytes=-1,time=2},{name=end,bytes=-1,time=4}", text);

            // A row left empty fails the export rather than dropping the bookmarks.
            DataTable marks = (DataTable)metadata.GetMarkPointsItem().Value;
            marks.Rows.InsertAt(marks.NewRow(), 1);
            Assert.Null(metadata.Export(XspfGuid, 25.0, Path.Combine(NewDir(), "clip.mov.XML")));
        }

        [Fact]
        public void XmpExporterWritesASidecarWithMarkersInFrames()
        {
            string dir = NewDir();
            MLMetadata metadata = MetadataWithMarkers(new MLFieldCollection());
            MLField slug = new MLField { ID = -1, GUID = Guid.NewGuid().ToString(), Name = "Slug", FieldType = CasFieldType.String, IsCustom = true };
            // Quotes, ampersands and angle brackets in a value and in a marker description must
            // come back intact through the XML parser, which requires the exporter to escape them.
            metadata.Add(new MLMetadataItem(slug, "A & \"B\" <c>"));
            ((DataTable)metadata.GetMarkPointsItem().Value).Rows[0]["Elnenor.Media.Description"] = "Goal & first";
            string path = metadata.Export(XmpGuid, 25.0, Path.Combine(dir, "clip.mxf.XML"));
            // For an .mxf source, the sidecar takes the full clip name plus .xmp.
            Assert.Equal(Path.Combine(dir, "clip.mxf.xmp"), path);
            System.Xml.Linq.XNamespace dm = "http://ns.adobe.com/xmp/1.0/DynamicMedia/";
            var doc = System.Xml.Linq.XDocument.Load(path);
            Assert.Equal("A & \"B\" <c>", doc.Descendants().Select(e => (string)e.Attribute(dm + "Slug")).Single(v => v != null));
            // Only two named markers: the In/Out pair is merged into one named from both
            // descriptions.
            Assert.Equal(new[] { "Goal & first", "Interview end" }, doc.Descendants().Select(e => (string)e.Attribute(dm + "name")).Where(v => v != null).ToArray());
            string text = File.ReadAllText(path);
            // Unlike the XML exporter, this exporter writes the title without replacing its tag.
            Assert.Contains("xmpDM:Title=\"News [DATE]\"", text);
            Assert.Contains("xmpDM:frameRate=\"f25\"", text);
            // Start times are frames at 25 fps: the regular marker at 1 s is 25, and the In at 2 s
            // is 50, with duration 4 s − 2 s = 50 frames.
            Assert.Contains("xmpDM:startTime=\"25\"\nxmpDM:name=\"Goal &amp; first\"", text.Replace("\r\n", "\n"));
            Assert.Contains("xmpDM:startTime=\"50\"\nxmpDM:duration=\"50\"\nxmpDM:name=\"Interview end\"", text.Replace("\r\n", "\n"));
            // The Out marker at 100 frames is not written as a marker of its own.
            Assert.DoesNotContain("startTime=\"100\"", text);

            string mpg = MetadataWithMarkers(new MLFieldCollection()).Export(XmpGuid, 25.0, Path.Combine(dir, "clip.mpg.XML"));
            // For an .mpg source, the clip extension is dropped and the sidecar is named clip.xmp.
            Assert.Equal(Path.Combine(dir, "clip.xmp"), mpg);
        }

        [Fact]
        public void AvecoExporterWritesNothing()
        {
            string dir = NewDir();
            // This exporter returns null and leaves the folder empty even for a valid set.
            Assert.Null(MetadataWithMarkers(new MLFieldCollection()).Export(AvecoGuid, 25.0, Path.Combine(dir, "clip.mov.XML")));
            Assert.Empty(Directory.GetFiles(dir));
        }
            /// <summary>
            /// Serializes EnsureServices, so tests running in parallel check and register the
            /// shared services one at a time.
            /// </summary>
            static readonly object s_ServicesLock = new object();

        /// <summary>
        /// The metadata controls find the event hub and the language through the service locator,
        /// as the program registers them at its start; a language folder without texts serves the
        /// keys themselves.
        /// </summary>
        static IEventHub EnsureServices()
        {
            lock (s_ServicesLock)
            {
                // The provider is registered only when it is absent, so one set up elsewhere is
                // kept. The folder holds an index naming one English file with no packages.
                if (ServiceLocator.GetService<IObmenoLanguageProvider>() == null)
                {
                    string dir = NewDir();
                    File.WriteAllText(Path.Combine(dir, "Languages.dat"), "<LanguageList><Language Code=\"en\" Name=\"English\" File=\"en.lng\"/></LanguageList>");
                    File.WriteAllText(Path.Combine(dir, "en.lng"), "<Language Code=\"en\"><Packages></Packages></Language>");
                    var language = new ObmenoMultiLanguage(dir, "Languages.dat");
                    language.LoadLanguage("en");
                    // An ArgumentException from registration is ignored, and the test goes on with
                    // whatever the locator holds.
                    try { ServiceLocator.RegisterService<IObmenoLanguageProvider>(language); } catch (ArgumentException) { }
                }
                // An existing hub is returned as it is; otherwise a new one is registered and read
                // back, so callers get whichever hub the locator ends up holding.
                if (ServiceLocator.GetService<IEventHub>() != null) return ServiceLocator.GetService<IEventHub>();
                {
                    try { ServiceLocator.RegisterService<IEventHub>(new EventHub()); } catch (ArgumentException) { }
                    return ServiceLocator.GetService<IEventHub>();
                }
            }
        }

        [Fact]
        public void MetadataListShowsRegularFieldsInOneTabAndEachListFieldInItsOwnAndPublishesEachAddOnce()
        {
            // The hub is shared across tests, so the handler is removed in finally and the added
            // list is filtered by this set's profile.
            IEventHub hub = EnsureServices();
            var added = new List<MetadataAddedEvent>();
            // The lock guards the list in case the hub calls the handler on another thread.
            Action<MetadataAddedEvent> onAdded = e => { lock (added) added.Add(e); };
            hub.Subscribe(onAdded, InvokeOption.Blocking);
            try
            {
                MLField text = new MLField { ID = -1, GUID = "F-TEXT", Name = "Reporter", FieldType = CasFieldType.String, IsCustom = true };
                MLField number = new MLField { ID = -1, GUID = "F-NUM", Name = "Take", FieldType = CasFieldType.Number, ControlType = CasControlType.NumericBox, IsCustom = true };
                MLField list = new MLField { ID = -1, GUID = "F-LIST", Name = "Shots", FieldType = CasFieldType.List, ControlType = CasControlType.List, IsCustom = true, Columns = new MLFieldColumnList() };
                list.Columns.Add(new MLFieldColumn(text, null, false, true));
                object profile = new object();
                MLMetadata metadata = new MLMetadata { Profile = profile };
                CtrlMetadataList ctrl = new CtrlMetadataList();
                // AddMetadata adds items to the set given to Metadata and builds the matching grid
                // rows and tabs.
                ctrl.Metadata = metadata;

                ctrl.AddMetadata(text);
                ctrl.AddMetadata(number);
                ctrl.AddMetadata(list);
                // Adding the list field a second time adds no item, tab or event, as the GUID
                // checks below show.
                ctrl.AddMetadata(list);

                TabControl tabs = (TabControl)ctrl.Controls[0];
                // Non-list fields share the Misc tab; the list field gets a tab of its own named
                // after the field.
                Assert.Equal(new[] { "Misc", "Shots" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray());
                Assert.Equal(new[] { "F-TEXT", "F-NUM", "F-LIST" }, metadata.Items.Select(i => i.FieldGUID).ToArray());
                // The Misc grid has two rows, one each for the text field and the number field;
                // the list field has no row there.
                Assert.Equal(2, ((DataGridView)tabs.TabPages[0].Controls[0].Controls[0]).Rows.Count);
                // A list item starts with an empty DataTable as its value.
                Assert.IsType<DataTable>(metadata.GetItem("F-LIST").Value);
                Assert.Equal(new[] { "F-TEXT", "F-NUM", "F-LIST" }, added.Where(e => e.Profile == profile).Select(e => e.Item.FieldGUID).ToArray());

                // Removing items from the set also updates the control: the list tab goes away,
                // and the Misc grid keeps one row, for the number field.
                metadata.Remove(metadata.GetItem("F-LIST"));
                metadata.Remove(metadata.GetItem("F-TEXT"));
                Assert.Single(tabs.TabPages);
                Assert.Single(((DataGridView)tabs.TabPages[0].Controls[0].Controls[0]).Rows.Cast<DataGridViewRow>());
            }
            finally
            {
                hub.Unsubscribe(onAdded);
            }
        }

        [Fact]
        public void AListItemLoadedIntoTheTabOfItsFieldGetsATableOfItsOwn()
        {
            EnsureServices();
            MLField text = new MLField { ID = -1, GUID = "F-TEXT", Name = "Reporter", FieldType = CasFieldType.String, IsCustom = true };
            MLField list = new MLField { ID = -1, GUID = "F-LIST", Name = "Shots", FieldType = CasFieldType.List, ControlType = CasControlType.List, IsCustom = true, Columns = new MLFieldColumnList() };
            list.Columns.Add(new MLFieldColumn(text, null, false, true));
            MLMetadata metadata = new MLMetadata();
            CtrlMetadataList ctrl = new CtrlMetadataList();
            ctrl.Metadata = metadata;
            ctrl.AddMetadata(list);
            DataTable first = (DataTable)metadata.GetItem("F-LIST").Value;
            first.Rows.Add(first.NewRow());

            // An item added straight to the set, as loading adds it, goes into the existing tab of
            // its field rather than a new one.
            MLMetadataItem second = new MLMetadataItem { Field = list };
            metadata.Add(second);

            Assert.Single(((TabControl)ctrl.Controls[0]).TabPages);
            DataTable table = Assert.IsType<DataTable>(second.Value);
            // The new item gets its own empty table, so a row added to the first item's table
            // stays there only.
            Assert.NotSame(first, table);
            Assert.Empty(table.Rows.Cast<DataRow>());
            Assert.Single(first.Rows.Cast<DataRow>());
        }
    }

    // The language provider is taken out of the service locator for a while: these run alone.
    [CollectionDefinition("MetadataWithoutLanguage", DisableParallelization = true)]
    public class MetadataWithoutLanguageCollection { }

    [Collection("MetadataWithoutLanguage")]
    public class MetadataTestsWithoutLanguage
    {
        [Fact]
        public void EditFieldWithoutALanguageRefusesAnEmptyNameAndAListWithoutColumnsWithAMessage()
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            // SavedServices holds the locator's services; removing the language entry from its
            // Services takes the provider out until Dispose puts the services back.
            var saved = new SavedServices();
            saved.Services.Remove(typeof(IObmenoLanguageProvider));
            var shown = new List<string>();
            // A WinForms timer ticks on the message loop that a modal message box runs, so it can
            // record the box's caption and close it while applyChanges waits.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) { shown.Add(f.Text); f.Close(); }
            };
            try
            {
                MLField field = new MLField { ID = -1, GUID = "F-NEW", Name = " ", FieldType = CasFieldType.Text, ControlType = CasControlType.TextBox, IsCustom = true };
                FrmEditField form = new FrmEditField(null, field, false);
                // applyChanges is private, so the test reaches it through reflection; it returns
                // false when the form refuses the input.
                MethodInfo apply = typeof(FrmEditField).GetMethod("applyChanges", flags);
                timer.Start();
                // First refusal: a name made of one space.
                Assert.False((bool)apply.Invoke(form, null));
                ((Control)typeof(FrmEditField).GetField("m_txtName", flags).GetValue(form)).Text = "Shots";
                ((ComboBox)typeof(FrmEditField).GetField("m_cmbType", flags).GetValue(form)).SelectedItem = CasFieldType.List;
                // Second refusal: the name is filled in, but the type is List and the field has no
                // columns.
                Assert.False((bool)apply.Invoke(form, null));
                // Two boxes, both with the program's caption, show that each refusal displayed its
                // message even without a language provider.
                Assert.Equal(new[] { "Elnenor INGEST", "Elnenor INGEST" }, shown.ToArray());
                // A refused apply leaves the field's name as it was.
                Assert.Equal(" ", field.Name);
                form.Dispose();
            }
            finally
            {
                timer.Dispose();
                saved.Dispose();
            }
        }
    }
}
