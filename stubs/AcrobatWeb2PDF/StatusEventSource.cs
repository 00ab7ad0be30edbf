// Stand-in for the event source of Acrobat's Web2PDF status object (CStatus).
// Not Acrobat and not COM: a managed connection point container with the one
// connection point of _IStatusEvents, whose Fire methods call every advised
// sink the way Acrobat does while a conversion changes state.
namespace AcrobatWeb2PDF.Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Event source of a status object.
    /// </summary>
    public sealed class StatusEventSource : UCOMIConnectionPointContainer, UCOMIConnectionPoint
    {
        
        private readonly SortedDictionary<int, object> sinks = new SortedDictionary<int, object>();
        
        private int lastCookie;
        
        /// <summary>
        /// Number of sinks advised now.
        /// </summary>
        public int SinkCount
        {
            get { return sinks.Count; }
        }
        
        public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP)
        {
            if (riid != typeof(_IStatusEvents).GUID)
            {
                throw new COMException("No connection point for " + riid, unchecked((int)0x80040200));
            }
            ppCP = this;
        }
        
        public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum)
        {
            throw new NotSupportedException();
        }
        
        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = typeof(_IStatusEvents).GUID;
        }
        
        public void GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC)
        {
            ppCPC = this;
        }
        
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++lastCookie;
            sinks.Add(pdwCookie, pUnkSink);
        }
        
        public void Unadvise(int dwCookie)
        {
            sinks.Remove(dwCookie);
        }
        
        public void EnumConnections(out UCOMIEnumConnections ppEnum)
        {
            throw new NotSupportedException();
        }
        
        public void FireSetState(StatusState state)
        {
            foreach (_IStatusEvents sink in new List<object>(sinks.Values))
            {
                sink.SetState((int)state);
            }
        }
        
        public void FirePushError(object errorInfo)
        {
            foreach (_IStatusEvents sink in new List<object>(sinks.Values))
            {
                sink.PushError(errorInfo);
            }
        }
        
        /// <summary>
        /// Asks the sinks for credentials; hands back the first answer given.
        /// </summary>
        public void FireRequestAuthentication(string server, string realm, out string username, out string password)
        {
            username = null;
            password = null;
            foreach (_IStatusEvents sink in new List<object>(sinks.Values))
            {
                string sinkUsername, sinkPassword;
                sink.RequestAuthentication(server, realm, out sinkUsername, out sinkPassword);
                if (username == null && sinkUsername != null)
                {
                    username = sinkUsername;
                    password = sinkPassword;
                }
            }
        }
        
        public void FireOnDone(StatusOnDoneFlags flags)
        {
            foreach (_IStatusEvents sink in new List<object>(sinks.Values))
            {
                sink.OnDone((int)flags);
            }
        }
    }
}
