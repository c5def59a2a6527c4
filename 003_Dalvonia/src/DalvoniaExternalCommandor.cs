using System.Net.Sockets;


namespace Dalvonia
{
    class DalvoniaExternalCommandor
    {
        public DalvoniaExternalCommandor()
        {
        }
    }
}
