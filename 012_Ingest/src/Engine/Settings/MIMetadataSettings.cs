/*
 * Controls automatic saving of metadata files, timecode handling in batch capture, file comments,
 * the exporter ID, use of input timecode for markers and clearing on stop. By default, automatic
 * saving is on and the exporter is ".XML".
 */
using MLIntegration;

namespace Engine.Settings
{
    public class MIMetadataSettings
    {
        public bool SaveMetadataFileAutomatically;

        public bool AddTCOnBatchCapture;
        public bool SaveDescToFileComments;

        public MLField TCInField;
        public MLField TCOutField;

        public string ExporterID = ".XML";

        public bool UseInputTCForMarkers;

        public bool ClearMetadataOnStop;

        public MIMetadataSettings()
        {
            SaveMetadataFileAutomatically = true;

            this.AddTCOnBatchCapture = false;
            this.SaveDescToFileComments = false;

        }

        /// <summary>
        /// TCInField and TCOutField are cloned, so the destination gets its own MLField objects and
        /// later edits on either side stay separate; a null field stays null.
        /// </summary>
        public void CopyTo(MIMetadataSettings dest)
        {
            dest.SaveMetadataFileAutomatically = this.SaveMetadataFileAutomatically;

            dest.AddTCOnBatchCapture = this.AddTCOnBatchCapture;
            dest.SaveDescToFileComments = this.SaveDescToFileComments;
            dest.TCInField = this.TCInField != null ? this.TCInField.Clone() : null;
            dest.TCOutField = this.TCOutField != null ? this.TCOutField.Clone() : null;
            dest.ExporterID = this.ExporterID;
            dest.UseInputTCForMarkers = this.UseInputTCForMarkers;
            dest.ClearMetadataOnStop = this.ClearMetadataOnStop;
        }
    }
}
