/*
 * Simulates sign-in and activation with fixed delays. Authenticate waits two seconds and returns
 * true. Activate waits four seconds, writes a fixed text into the ref argument and returns
 * Success.
 */
using System.Threading;

namespace Dalvonia
{
    static class DalvoniaGUIManager
    {
        public static bool Authenticate(string email, string password)
        {
            Thread.Sleep(2000);
            return true;
        }

        public static ErrorCode Activate(string email, string password, ref string refactivationXMl)
        {
            try
            {
                Thread.Sleep(4000);
                refactivationXMl = "Expected XML from OnlineManager.xml";
                return ErrorCode.Success;
            }
            catch
            {
                return ErrorCode.InternalException;
            }
        }
    }
}
