namespace ClientCommunicator
{
    /// <summary>
    /// Options of a restore requested through the service. The request carries them as numbers.
    /// </summary>
    public static class RestoreOptions
    {
        /// <summary>Where the files go. 0 is their original location.</summary>
        public enum RestoreLocation
        {
            SpecificPath = 1
        }

        /// <summary>What to do with a file that already exists at the destination.</summary>
        public enum ReplaceOptions
        {
        }
    }
}
