/*
 * A list of content items looked up by content type using ordinal, case-sensitive comparison. When
 * types repeat, the first match wins, and ContainsContent returns true exactly when GetContent
 * would return non-null.
 */
using System.Collections.Generic;

namespace Ingest.Services.RemoteControl.Agent
{
    [System.Xml.Serialization.XmlRoot("CL")]
    public class MultiContentList : List<ContentItem>
    {
        public bool ContainsContent(string contType)
        {
            for(int i = 0; i < this.Count; i++)
            {
                if (this[i].ContentType == contType)
                    return true;
            }
            return false;
        }
        public ContentItem GetContent(string contType)
        {
            for(int i = 0; i < this.Count; i++)
            {
                if (this[i].ContentType == contType)
                    return this[i];
            }
            return null;
        }
    }
}
