/*
 * Event payloads announcing changes to a profile's metadata set, each carrying the owning profile,
 * typed as object, and the item concerned.
 */
using Engine.Events;
using MLIntegration;

namespace Ingest.Events
{
    /// <summary>
    /// Base of the metadata events: the profile whose metadata changed (MLMetadata.Profile) and
    /// the item concerned.
    /// </summary>
    public abstract class MetadataEvent : EventBase
    {
        protected MetadataEvent(object profile, MLMetadataItem item)
        {
            Profile = profile;
            Item = item;
        }

        /// <summary>
        /// Both values are fixed at construction, and the private setters keep a raised event from
        /// being altered by its handlers.
        /// </summary>
        public object Profile { get; private set; }

        public MLMetadataItem Item { get; private set; }
    }

    public class MetadataAddedEvent : MetadataEvent
    {
        public MetadataAddedEvent(object profile, MLMetadataItem item) : base(profile, item) { }
    }

    public class MetadataUpdatedEvent : MetadataEvent
    {
        public MetadataUpdatedEvent(object profile, MLMetadataItem item) : base(profile, item) { }
    }

    public class MetadataRemovedEvent : MetadataEvent
    {
        public MetadataRemovedEvent(object profile, MLMetadataItem item) : base(profile, item) { }
    }

    public class MetadataClearedEvent : MetadataEvent
    {
        /// <summary>
        /// A clear affects every item at once, so Item is null here and handlers must not
        /// dereference it.
        /// </summary>
        public MetadataClearedEvent(object profile) : base(profile, null) { }
    }
}
