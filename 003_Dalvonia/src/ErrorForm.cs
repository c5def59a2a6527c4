/*
 * Declares a nested holder for an email and password pair, plus delegate types for closing the
 * form, enabling controls, showing an error by code, resetting an online error, and signalling
 * success or worker completion.
 */
using System.Windows.Forms;

namespace Dalvonia {
    public partial class ErrorForm : Form {
        public class TempCredentials {
            public string Email {
                get; set;
            }
            public string Password {
                get; set;
            }
            public TempCredentials() {
            }
        }

        private delegate void CloseErrorFormDelegate();
        private delegate void EnableControlsDelegate();
        public delegate void ResetOnlineError();
        private delegate void ShowGeneralErrorDelegate(DalvoniaSharedLib.DalvoniaErrorCodes code);
        private delegate void SuccessDelegate();
        private delegate void WorkerCompleteDelegate();
    }
}
