namespace ContactCenter.Models.TalvavanObject.Enums
{
    /// <summary>
    /// Where an annotation comes from. Annotation.GetSuffixForSources walks these values in order.
    /// </summary>
    public enum AnnotationSource
    {
        Manual,
        Auto,
        Script,
        Edit
    }
}
