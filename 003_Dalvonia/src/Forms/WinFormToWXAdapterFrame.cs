/*
 * Frame counterpart of the dialog adapter, with WinForms-style members and the same by-name calls
 * across threads. It records its own creating thread in a static id that is separate from the
 * dialog's. Invoke(string) and ExecuteInvoking post an UpdateDataSelectionUIEvent, and
 * OnPostedEventTriggered finds the named non-public method by reflection and calls it on the event
 * loop. ShowDialog here shows the frame without blocking.
 */
using System;
using System.Linq;
using WX;
using WX.Xml;
using System.Reflection;
using System.Threading;

namespace Dalvonia.Forms
{
    public class WinFormToWXAdapterFrame : Frame
    {
        /// <summary>
        /// These statics are shared by all frames, and each construction overwrites them with its
        /// own thread.
        /// </summary>
        static WinFormToWXAdapterFrame s_this;
        static int s_GUICreationThreadID;

        public new bool Visible
        {
            get
            {
                return this.IsShown;
            }
            set
            {
                if (value)
                    this.Show();
                else
                    this.Hide();
            }
        }



        public  new FormWindowState WindowState
        {
            get
            {
                return FormWindowState.Normal;
            }
            set
            {
                
            }
        }

        /// <summary>
        /// Show returns at once, and its bool is mapped to OK or Cancel. wx Show returns false when
        /// the window is already shown, so a second call reports Cancel.
        /// </summary>
        public new ShowModalResults ShowDialog()
        {
            ShowModalResults iRet = this.Show() ? ShowModalResults.OK : ShowModalResults.Cancel;
            return iRet;
        }


        public new void Focus()
        {
            this.SetFocus();
        }

        public new  void BringToFront()
        {
            Raise();
        }
        protected FormStartPosition m_StartPosition;
        void BringWindowToForeground()
        {

            Raise();



        }

        /// <summary>
        /// The getter always returns CenterParent. The setter positions the frame immediately,
        /// using its current size.
        /// </summary>
        public FormStartPosition StartPosition
        {
            get
            {
                return FormStartPosition.CenterParent;
            }
            set
            {
                switch (value)
                {
                    case FormStartPosition.CenterParent:
                        this.CenterOnParent();
                        break;
                    case FormStartPosition.CenterScreen:
                        this.CenterOnScreen();
                        break;
                    default:
                        this.Position = WX.Window.WxDefaultPosition;
                        break;
                }
                m_StartPosition = value;
            }
        }

        /// <summary>
        /// Records this thread as the GUI thread for every frame and subscribes to the posted-call
        /// event.
        /// </summary>
        public WinFormToWXAdapterFrame() 
        {
            s_this = this;
            s_GUICreationThreadID = Thread.CurrentThread.ManagedThreadId;

            AddEventListener(UpdateDataSelectionUIEvent<string>.EVT_ID, OnPostedEventTriggered);
        }


        public new bool InvokeRequired 
        {
            get
            {
                // A caller on any thread other than the last frame constructor's gets true and
                // should post by name instead.
                return (Thread.CurrentThread.ManagedThreadId != s_GUICreationThreadID);
            }
        }

        /// <summary>
        /// Invoke Method with no return value 
        /// </summary>
        /// <param name="sMethod"></param>
        /// <param name="objArrParams"></param>
        protected new void ExecuteInvoking(string sMethod, object objArrParams = null)
        {
            if (!DalvoniaTaskBarIcon.sbExitWasHit )
            {
                UpdateDataSelectionUIEvent<string> oUpdToExecMethod = new UpdateDataSelectionUIEvent<string>(sMethod, objArrParams);
                EventHandler.AddPendingEvent(oUpdToExecMethod);
            }
        }

        /// <summary>
        /// Invoke Method with return type Object
        /// </summary>
        /// <param name="sMethod"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public new object Invoke(string sMethod, params object[] args)
        {

            // The call runs later on the event loop, so null is always returned.
            if (!DalvoniaTaskBarIcon.sbExitWasHit )
            {
                using (UpdateDataSelectionUIEvent<string> oUpdToExecMethod = new UpdateDataSelectionUIEvent<string>(sMethod, args))
                {
                    EventHandler.AddPendingEvent(oUpdToExecMethod);
                }
            }


            return null;
        }


        private void OnPostedEventTriggered(object sender, Event evt)
        {
            try
            {
                UpdateDataSelectionUIEvent<string> l_udpEvent = evt as UpdateDataSelectionUIEvent<string>;

                if (l_udpEvent == null)
                    return;

                // Only non-public methods are found, and lookup or invocation failures are caught
                // and ignored below.
                MethodInfo methodInfo = this.GetType().GetMethod(l_udpEvent.Key, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);
                if (methodInfo != null)
                {
                    object oRetRes = null;
                    ParameterInfo[] parameters = methodInfo.GetParameters();
                    // Unlike the dialog's handler, this one does not check the exit flag again
                    // before calling the method.
                    if (parameters.Length == 0)
                    {
                        oRetRes = methodInfo.Invoke(this, null);
                    }
                    else
                    {
                        oRetRes = methodInfo.Invoke(this, (object[])l_udpEvent.AssocieatedData);
                    }
                    l_udpEvent.DisposeObjectData();
                }

                // Skip passes the event on to other handlers, and the wrapper is then disposed.
                evt.Skip();  // to fix memory leak
                ((IDisposable)l_udpEvent).Dispose();
                l_udpEvent = null;

            }
            catch (Exception ex)
            {

            }
        }


        
    }
}
