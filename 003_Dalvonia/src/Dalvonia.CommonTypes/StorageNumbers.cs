namespace Dalvonia.CommonTypes
{
    /// <summary>
    /// Values of the StorageType setting: which storage tiers the account has.
    /// </summary>
    public enum StorageNumbers
    {
        /// <summary>Hot (data) storage only.</summary>
        Data = 1,

        /// <summary>Cold storage only.</summary>
        Cold = 2,

        /// <summary>Both tiers.</summary>
        Data_And_Cold = Data | Cold
    }
}
