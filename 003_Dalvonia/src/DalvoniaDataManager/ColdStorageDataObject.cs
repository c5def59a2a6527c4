using System.Collections.Generic;

namespace DalvoniaDataManager
{
    /// <summary>An entry of the archive (cold storage) selection: a kind of data or a chosen path.</summary>
    public class ColdStorageDataObject
    {
        public string Name { get; set; }

        public string Path { get; set; }

        public DalvoniaData dataType { get; set; }

        public List<ZDataObj> dataObj { get; set; }

        public ColdStorageDataObject()
        {
            dataObj = new List<ZDataObj>();
        }
    }
}
