

/*
 * Declares an internal class with no state and only an empty parameterless constructor.
 */
namespace Dalvonia
{
    class DalvoniaExternalCommandor
    {
        public DalvoniaExternalCommandor()
        {
        }
    }
}
