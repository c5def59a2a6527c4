/*
 * Declares two custom wx command event types for UI updates: a plain one, and a generic one that
 * carries a key together with an arbitrary payload. The generic event packs both into a Pair,
 * wraps it in SystemObjectClientData and stores it as its ClientObject. The Key and
 * AssocieatedData getters unwrap it, and DisposeObjectData disposes the wrapper.
 */
using System;
using WX;

namespace Dalvonia.Forms
{
    class UpdateUIEvent : CommandEvent
    {
        /// <summary>
        /// Registered once, when the type is statically initialized. The parameterless constructor
        /// gives each event this ID.
        /// </summary>
        public static readonly int EVT_ID = Event.AddEventType(typeof(UpdateUIEvent));
        
        public UpdateUIEvent() : base(EVT_ID) { }
        /// <summary>
        /// The IntPtr overload wraps an existing native event, and the int overload lets this class
        /// carry a different event type ID.
        /// </summary>
        public UpdateUIEvent(IntPtr wxobj) : base(wxobj) { }
        public UpdateUIEvent(int evtID) : base(evtID) { }
    }

    class UpdateDataSelectionUIEvent<AssocieatedKey> : CommandEvent
    {
        /// <summary>
        /// Static fields exist per closed generic type, so each key type argument registers
        /// separately. For example, string keys and int keys get different event IDs.
        /// </summary>
        public static readonly int EVT_ID = Event.AddEventType(typeof(UpdateDataSelectionUIEvent<AssocieatedKey>));


        public class Pair
        {
            private AssocieatedKey key;
            private object data;

            public Pair(AssocieatedKey k, object d)
            {
                key = k;
                data = d;
            }

            public AssocieatedKey Key
            {
                get { return key; }
            }

            public object Data
            {
                get { return data; }
            }
        }

        public UpdateDataSelectionUIEvent(AssocieatedKey key, object eventData)
            :base(EVT_ID)
        {
            ClientObject = new SystemObjectClientData(new Pair(key, eventData));
        }
        public UpdateDataSelectionUIEvent(IntPtr wxobj) : base(wxobj) { }

        public AssocieatedKey Key
        {
            get
            {
                // Fails with an exception if ClientObject is not a SystemObjectClientData holding
                // a Pair, for example on an event wrapped from an IntPtr that never had one.
                SystemObjectClientData cData = (SystemObjectClientData)ClientObject;
                Pair p = (Pair)cData.Data;
                return p.Key;
            }
        }

        public object AssocieatedData
        {
            get
            {
                SystemObjectClientData cData = (SystemObjectClientData)ClientObject;
                Pair p = (Pair)cData.Data;
                return p.Data;
            }
        }

        /// <summary>
        /// A null ClientObject is skipped, and any exception, such as a failed cast, is swallowed.
        /// </summary>
        public void DisposeObjectData()
        {

            try
            {
                SystemObjectClientData cData = (SystemObjectClientData)ClientObject;
                if (cData != null)
                {
                    Pair p = (Pair)cData.Data;
                    p = null;
                    cData.Dispose();
                    cData = null;
                }
            }
            catch (Exception) { }
        }

    }


}
