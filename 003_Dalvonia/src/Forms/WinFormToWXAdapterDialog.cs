/*
 * Base dialog that gives wx dialogs WinForms-style members and a way to call its methods from
 * other threads. The constructor records the constructing thread's id in a static field and
 * listens for UpdateDataSelectionUIEvent. Invoke(string) and ExecuteInvoking queue such an event
 * carrying a method name and arguments. OnPostedEventTriggered then finds that method by
 * reflection on the event loop and calls it. Invoke(Delegate) instead runs a delegate directly on
 * the creating thread, or goes through WinForms Control.Invoke from any other thread.
 */
using System;
using System.Linq;
using WX;
using WX.Xml;
using System.Reflection;
using System.Threading;

namespace Dalvonia.Forms
{
    public class WinFormToWXAdapterDialog : WX.Dialog
    {
        /// <summary>
        /// Both fields are static and shared by every dialog. Each construction overwrites them, so
        /// InvokeRequired compares against the thread of the most recently constructed dialog.
        /// </summary>
        static WinFormToWXAdapterDialog s_this;
        public static int s_GUICreationThreadID;

        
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


        /// <summary>
        /// The getter always reports Normal, and assignments are ignored.
        /// </summary>
        public new FormWindowState WindowState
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
        /// Like WindowState, kept for WinForms-style callers and not applied: a wx dialog's
        /// taskbar entry follows its parent.
        /// </summary>
        public bool ShowInTaskbar { get; set; }


        /// <summary>
        /// ShowModal blocks until the dialog ends, then its result is returned unchanged.
        /// </summary>
        public new ShowModalResults ShowDialog()
        {
            ShowModalResults iRet = ShowModal();
            return iRet;
        }


        public IntPtr Handle
        {
            get
            {
                return GetHandle();
            }
        }

        public new void Focus()
        {
            this.SetFocus();
        }

        public new void BringToFront()
        {
            Raise();
        }
        protected FormStartPosition m_StartPosition;


        void BringWindowToForeground()
        {

            Raise();



        }

        /// <summary>
        /// The getter always returns CenterParent, whatever was set. The setter moves the window at
        /// the moment it is set, using the size the dialog has at that time.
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

        public WinFormToWXAdapterDialog() 
        {
            s_this = this;
            s_GUICreationThreadID = Thread.CurrentThread.ManagedThreadId;

            AddEventListener(UpdateDataSelectionUIEvent<string>.EVT_ID, OnPostedEventTriggered);
        }


        public bool InvokeRequired 
        {
            get
            {
                return (System.Threading.Thread.CurrentThread.ManagedThreadId != s_GUICreationThreadID);
            }
        }

        /// <summary>
        /// Invoke Method with no return value 
        /// </summary>
        /// <param name="sMethod"></param>
        /// <param name="objArrParams"></param>
        protected void ExecuteInvoking( string sMethod, object objArrParams = null)
        {
            // Once the exit flag is set, nothing is queued. Otherwise AddPendingEvent returns at
            // once and the method runs later on the event loop.
            if (!DalvoniaTaskBarIcon.sbExitWasHit)
            {
                UpdateDataSelectionUIEvent<string> oUpdToExecMethod = new UpdateDataSelectionUIEvent<string>(sMethod, objArrParams);
                EventHandler.AddPendingEvent(oUpdToExecMethod);
            }
        }

        /// <summary>
        /// Runs a delegate on the thread that built this dialog and waits for it, as Control.Invoke
        /// does for WinForms callers: the dialog's window (a Form) marshals the call. (Mono's
        /// WinForms synchronization context always posts to the first thread that made one.)
        /// </summary>
        public object Invoke(Delegate method, params object[] args)
        {
            if (!InvokeRequired)
                return method.DynamicInvoke(args);
            return System.Windows.Forms.Control.FromHandle(Handle).Invoke(method, args);
        }

        /// <summary>
        /// Invoke Method with return type Object
        /// </summary>
        /// <param name="sMethod"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        protected object Invoke(string sMethod, params object[] args)
        {

            // The method runs later on the event loop, so its result never reaches the caller, and
            // null is returned in every case.
            if (!DalvoniaTaskBarIcon.sbExitWasHit)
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

                // Only non-public methods match these flags, so posting a public method's name
                // does nothing. Any reflection failure, such as an ambiguous overload, ends in the
                // catch below.
                MethodInfo methodInfo = this.GetType().GetMethod(l_udpEvent.Key, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);
                if (methodInfo != null)
                {
                    object oRetRes = null;
                    ParameterInfo[] parameters = methodInfo.GetParameters();
                    // The exit flag is checked again here because it may have been set between
                    // posting and handling.
                    if (!DalvoniaTaskBarIcon.sbExitWasHit)
                    {
                        if (parameters.Length == 0)
                        {
                            oRetRes = methodInfo.Invoke(this, null);
                        }
                        else
                        {
                            // Invoke(string) supplies a params array. A value from ExecuteInvoking
                            // must be an object[] when the target takes parameters, or this cast
                            // throws and the catch swallows it.
                            oRetRes = methodInfo.Invoke(this, (object[])l_udpEvent.AssocieatedData);
                        }
                    }
                    l_udpEvent.DisposeObjectData();
                }

                // Skip lets other handlers still see the event; the wrapper is then disposed.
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
