/*
 * Declares helpers of the taskbar icon class. These are a generic command event that carries a key
 * and data pair in its client object, a stub that turns a method name into a wx event listener
 * called by reflection, the StopMode values and several delegate signatures.
 * Program.OnSleepOccured sets StopModeSuspend to mark a pause caused by sleep, so that on wake it
 * undoes only that pause.
 */
using System;
using System.Reflection ;
using WX;


using Dalvonia.Forms;



namespace Dalvonia
{
    public partial class DalvoniaTaskBarIcon : TaskBarIconWithDelegates
    {

        #region Event Classes

        private partial class UpdateTaskbarIconUIEvent<AssocieatedKey> : WX.CommandEvent
        {
            /// <summary>
            /// A static field of a generic class exists once per constructed type, so each
            /// AssocieatedKey type registers its own event type id.
            /// </summary>
            public static readonly int EVT_ID = WX.Event.AddEventType(typeof(UpdateTaskbarIconUIEvent<AssocieatedKey>));

            private class Pair
            {
                AssocieatedKey key;
                object data;
                public Pair(AssocieatedKey k, object d)
                {
                    key = k;
                    data = d;
                }

                public AssocieatedKey Key { get { return key; } }
                public object Data { get { return data; } }

            }

            /// <summary>
            /// Reads ClientObject as a SystemObjectClientData whose Data is a Pair and returns the
            /// pair's data. The casts throw if the client object holds anything else, and a null
            /// client object gives a NullReferenceException.
            /// </summary>
            public object AssocieatedData
            {
                get
                {
                    SystemObjectClientData cd = (SystemObjectClientData)ClientObject;
                    Pair p = (Pair)cd.Data;
                    return p.Data;
                    
                }
            }

            /// <summary>
            /// Disposes the client data when it is present. Any exception, including a failed cast,
            /// is swallowed, so a second call or a call on an event without data does not throw.
            /// </summary>
            public void DisposeObjectData()
            {
                try
                {
                    SystemObjectClientData cd = (SystemObjectClientData)this.ClientObject;
                    if (cd != null)
                    {
                        Pair p = (Pair)cd.Data;
                        p = null;
                        cd.Dispose();
                        cd = null;
                    }
                }
                catch (Exception) { }
            }


        }

        private class EventStub
        {
            private DalvoniaTaskBarIcon _taskBar;
            private string _methodName;

            public EventStub(DalvoniaTaskBarIcon taskBar, string eventMethod)
            {
                _taskBar = taskBar;
                _methodName = eventMethod;
            }

            /// <summary>
            /// Looks up the named method on the runtime type of _MainUI and invokes it with the
            /// original sender and event. GetMethod(string) finds public methods only; when the
            /// name does not match, mi is null and the Invoke call throws.
            /// </summary>
            public void OnRunningEventhandler(object sender, WX.Event evt)
            {
                if (  _MainUI == null ) { }

                MethodInfo mi = _MainUI.GetType().GetMethod(_methodName);
                mi.Invoke(_MainUI, new Object[] { sender, evt });
            }

            /// <summary>
            /// Each call builds a new stub, so every listener keeps its own method name.
            /// </summary>
            public static WX.EventListener CreateEventListener(DalvoniaTaskBarIcon taskBar, string eventMethod)
            {
                EventStub _stub = new EventStub(taskBar, eventMethod);
                WX.EventListener _listner = new EventListener(_stub.OnRunningEventhandler);
                return _listner;
            }

        }


        #endregion

        #region Classes - Structures
        /// <summary>
        /// StopModeNone is 0, and the remaining values follow as 1, 2 and 3.
        /// </summary>
        public enum StopMode
        {
            StopModeNone = 0,
            StopModePower,
            StopModeGame,
            StopModeSuspend
        }


        #endregion



        #region Delegates

        private delegate void ShowUpdateUIDelegate(string path);
        public delegate void ShowPendingFilesDelegate(bool bShowIcon);
        /// <summary>
        /// customArg defaults to the empty string, so callers may pass only the four flags.
        /// </summary>
        private delegate bool StartRestoreDelegate(bool bInvokeOnMain,bool ContinueCSJob, bool bDelayStartRestore, bool RequestPassCode, string customArg = "");
        public delegate void OpenDashboardDelegate(MainSmall.ViewModes mode);
        private delegate void ShowErrorDialogDelegate(ErrorType type);
        private delegate void ShowBalloonDelegate();
        private delegate void ResetOnlineErrorDelegate();
        private delegate void OpenDashDelegate(object sender, WX.Event e);
        #endregion



    }
    

}
