/*
 * Contract for the source of metadata fields: lookups by GUID, custom and external field sets,
 * attaching fields to metadata, and finding list fields related to a field.
 */
using System.Collections.Generic;

namespace MLIntegration
{
    public interface IMLFieldManager
    {
        MLField ProjectRootField { get; }
        MLFieldCollection CustomFields { get; }
        MLFieldCollection UsedExternalFields { get; }
        void PrepareListFields();
        void PrepareListFields(MLFieldCollection col);
        void SetMetedataFields(MLMetadata metadata);
        void CheckUsedExternalFields(MLMetadata metadata);
        MLField GetField(string guid);
        List<MLField> GetRelatedListFields(MLField field);
        bool IsUsedInAnyMetadata(MLField field);
    }
}
