using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ingest.Scheduler
{
    public class EncoderParameters
    {
        #region Fields
        /// <summary>
        /// If set, all profiles of the encoder will be used
        /// </summary>
        private bool m_AllProfiles;
        /// <summary>
        /// Specific profiles used when <see cref="m_AllProfiles"/> is false
        /// </summary>
        private List<int> m_ProfileIndices;
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="EncoderParameters"/>.
        /// </summary>
        public EncoderParameters()
        {
            // New parameters default to every profile, so ProfileIndices is ignored until
            // AllProfiles is set to false.
            this.AllProfiles = true;
            // Starts empty rather than null, which CopyTo relies on when this object is the
            // target.
            this.ProfileIndices = new List<int>(2);
        }
        #endregion

        #region Properties

        /// <summary>
        /// If set, all profiles of the encoder will be used
        /// </summary>
        public bool AllProfiles
        {
            get { return m_AllProfiles; }
            set { m_AllProfiles = value; }
        }

        /// <summary>
        /// Specific profiles used when <see cref="AllProfiles"/> is false
        /// </summary>
        public List<int> ProfileIndices
        {
            get { return m_ProfileIndices; }
            set { m_ProfileIndices = value; }
        }
        #endregion

        public void CopyTo(EncoderParameters target)
        {
            target.AllProfiles = this.AllProfiles;
            // Clears and refills the target's existing list instead of assigning this list, so the
            // two objects never share one list and later edits to either stay separate. Throws if
            // the target's ProfileIndices is null.
            target.ProfileIndices.Clear();
            target.ProfileIndices.AddRange(this.ProfileIndices);
        }
    }
}
