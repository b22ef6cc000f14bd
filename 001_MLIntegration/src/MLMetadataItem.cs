namespace MLIntegration
{
    public delegate void MLEvaluateExpressionHandler(object sender, MLEvaluateExpressionEventArgs e);

    /// <summary>
    /// Raised with the metadata item concerned.
    /// </summary>
    public delegate void MLMetadataItemEventHandler(object sender, MLMetadataItem item);
}
