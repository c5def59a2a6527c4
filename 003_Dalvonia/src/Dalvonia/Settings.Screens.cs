namespace Dalvonia
{
    public partial class Settings
    {
        /// <summary>Saves the copy-encrypt-and-ship drive to ces.xml, read back by <see cref="LoadCESSettings"/>.</summary>
        public void SaveCESSettings()
        {
            WriteXml(_DalvoniaPaths.CESConfigPath, _DalvoniaCESConfig);
        }
    }
}
