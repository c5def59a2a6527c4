/*
 * Abstract dialog base that exposes the navigation bitmap controls and the title label which
 * wxGeniePager updates when pages switch.
 */
using WX;

namespace Dalvonia.Forms.Restore
{
    public abstract class WizardDialog : Dialog
    {
        #region Abstract Funcitons

        public abstract StaticBitmap GetLeftNavCtrl();

        public abstract StaticBitmap GetRightNavCtrl();

        public abstract StaticText GetTitleLabel();
        #endregion
    }

}
