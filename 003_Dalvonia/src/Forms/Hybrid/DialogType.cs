namespace Dalvonia.Forms.Hybrid
{
    /// <summary>
    /// Dialog Type
    /// </summary>
    public enum DialogType
    {
        /// <summary>
        /// Add
        /// </summary>
        TypeAdd,
        
        /// <summary>
        /// Edit
        /// </summary>
        TypeEdit
    }
}
