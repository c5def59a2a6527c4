/*
 * Runs a test dialog whose label is updated from a background thread through a custom wx event.
 * Clicking Play starts a thread that posts up to 1000 UpdateDataSelectionUIEvent2<int> events, 400
 * ms apart. Each event carries the loop counter as its key and an IntWrapper as its data.
 * OnUpdateUI unwraps the value on the UI thread and writes it to the console and the label.
 * Meanwhile a second dialog is shown modally, and the thread is aborted when that dialog closes.
 */
using System;
using System.Collections.Generic;
using static System.Console;
using WX;
using static WX.Window;
using System.Threading;
using static WX.App;
using System.Drawing;

namespace Dalvonia
{
    /// <summary>
    /// Expanding empty panels with proportion 1 sit above and below the label and button, so these
    /// two stay centred as the dialog grows. The minimum size is 800x600.
    /// </summary>
    class MyDialog : Dialog
    {
        Button m_btn;
        StaticText stt;

        public MyDialog(Window parent) : base(parent, "My Dialog", WxDefaultPosition, WxDefaultSize, WindowStyles.DefaultDialog)
        {
            Sizer = new BoxSizer(Orientations.Vertical);
            Sizer.SetMinSize(new Size(800, 600));

            Sizer.Add(new Panel(this), 1, SizerFlags.Expand);
            stt= new StaticText(this, 4500, "Label");
           
            Sizer.Add(stt, 1, SizerFlags.Centre | SizerFlags.Expand);
            {
                m_btn = new Button(this, "Play");
                Sizer.Add(m_btn);
            }
            Sizer.Add(new Panel(this), 1, SizerFlags.Expand);

            m_btn.Click += OnClicked;
            // The listener uses UpdateDataSelectionUIEvent2<int>.EVT_ID, which matches only events
            // built with int as the key type, like those the worker posts.
            AddEventListener(UpdateDataSelectionUIEvent2<int>.EVT_ID, OnUpdateUI);
            
        }
        /// <summary>
        /// The thread starts before ShowModal because ShowModal blocks until MyOtherDialog closes.
        /// The Abort call runs only after that.
        /// </summary>
        void OnClicked(object o, Event e)
        {
            Thread newThread = new Thread(myThread);
            newThread.Start(this);

            MyOtherDialog dlg = new MyOtherDialog(this);
            dlg.ShowModal();

            // you're done with it.
            newThread.Abort();

        }
        /// <summary>
        /// The as cast turns events of any other type into null and ignores them. The data is
        /// expected to be an IntWrapper, and the cast throws for anything else.
        /// </summary>
        void OnUpdateUI(object o, Event evt)
        {
            UpdateDataSelectionUIEvent2<int> updateUIEvent = evt as UpdateDataSelectionUIEvent2<int>;
            if (updateUIEvent == null)
                return;
            object[] args = new object[1] { updateUIEvent.AssocieatedData };
            IntWrapper iObject = (IntWrapper)args[0]; 
           
            int receivedValue = iObject.m_int;
            WriteLine("OnUpdate UI Received Value = {0} ", receivedValue);
            stt.Text = String.Format("{0}", receivedValue);

        }
        /// <summary>
        /// The loop runs for about 1000 × 400 ms, or roughly 400 s. Once sbExitWasHit is true it
        /// keeps sleeping but posts no more events. AddPendingEvent queues each event for the
        /// dialog's handler rather than running it on this thread.
        /// </summary>
        void myThread(Object o)
        {
            MyDialog theDialog = (MyDialog)o;
           
            for (int i = 0; i < 1000; i++)

            {
                Thread.Sleep(400);
                if (!DalvoniaTaskBarIcon.sbExitWasHit)
                {
                    WriteLine("Thread Post message with {0} ", i);
                    theDialog.EventHandler.AddPendingEvent(new UpdateDataSelectionUIEvent2<int>(i, new IntWrapper(i)));
                }
            }
        }

        /// <summary>
        /// Wraps the counter in a reference object so it can travel as the event's object data.
        /// </summary>
        class IntWrapper
        {
            public IntWrapper(int n)
            {
                m_int = n;
            }
            public Int32 m_int;
        }
    }
    class UpdateDataSelectionUIEvent2<AssocieatedKey> : WX.CommandEvent
    {

        private class Pair
        {

            private AssocieatedKey key;

            private Object data;

            public Pair(AssocieatedKey k, Object d)
            {

                key = k;

                data = d;

            }

            public AssocieatedKey Key
            {

                get { return key; }

            }

            public Object Data
            {

                get { return data; }

            }

        }

        Dictionary<string, string> m_sStatusMessage;

        public int m_n;

        /// <summary>
        /// Static fields are separate for each constructed generic type, so each key type registers
        /// and gets its own event id.
        /// </summary>
        public static readonly int EVT_ID = Event.AddEventType(typeof(UpdateDataSelectionUIEvent2<AssocieatedKey>));

        /// <summary>
        /// Stores the key and data as a Pair inside the event's client object, where Key and
        /// AssocieatedData read them back.
        /// </summary>
        public UpdateDataSelectionUIEvent2(AssocieatedKey key, object eventData) : base(EVT_ID)
        {
            ClientObject = new SystemObjectClientData(new UpdateDataSelectionUIEvent2<AssocieatedKey>.Pair(key, eventData));

        }
        public UpdateDataSelectionUIEvent2(int n) : base(EVT_ID)
        {
            m_n = 0;
            m_n = n;
        }
        /// <summary>
        /// The dictionary is copied, so later changes to the caller's dictionary do not reach the
        /// event. A null argument throws.
        /// </summary>
        public UpdateDataSelectionUIEvent2(Dictionary<string, string> sStatusMessage)
          : base(EVT_ID)
        {
            m_sStatusMessage = new Dictionary<string, string>(sStatusMessage);
        }
        public UpdateDataSelectionUIEvent2(IntPtr wxobj) 
            : base(wxobj)
        {

        }
        public Dictionary<string, string> StatusMessages
        {
            get
            {
                return m_sStatusMessage;
            }
            set { m_sStatusMessage = value; }
        }

        /// <summary>
        /// Key and AssocieatedData expect the Pair set by the key/data constructor. Events made by
        /// the other constructors carry no Pair, so reading either property fails on them.
        /// </summary>
        public AssocieatedKey Key
        {
            get
            {
                SystemObjectClientData systemObject = (SystemObjectClientData)ClientObject; UpdateDataSelectionUIEvent2<AssocieatedKey>.Pair idKeyPair
                  = (UpdateDataSelectionUIEvent2<AssocieatedKey>.Pair)systemObject.Data; return idKeyPair.Key;
            }

        }

        public object AssocieatedData
        {

            get

            {

                WX.SystemObjectClientData systemObject = (WX.SystemObjectClientData)this.ClientObject;

                UpdateDataSelectionUIEvent2<AssocieatedKey>.Pair idKeyPair = (UpdateDataSelectionUIEvent2<AssocieatedKey>.Pair)systemObject.Data;

                return idKeyPair.Data;

            }

        }

    }
    /// <summary>
    /// A second dialog that OnClicked shows modally while the worker thread posts updates.
    /// </summary>
    class MyOtherDialog : Dialog
    {
        Button m_btn;
        public MyOtherDialog(Window parent) : base(parent, "My Other Dialog", WxDefaultPosition, WxDefaultSize)
        {
            Sizer = new BoxSizer(Orientations.Vertical);
            Sizer.Add(new Panel(this), 1, SizerFlags.Expand);
            Sizer.Add(new StaticText(this, 4500, "NOT A LABEL"), 1, SizerFlags.Expand);
            m_btn = new Button(this, "OTHER");
            Sizer.Add(m_btn);
            Sizer.Add(new Panel(this), 1, SizerFlags.Expand);
        }
    }
    class wxPanel
    {
        public wxPanel()
        { }
    }
}
