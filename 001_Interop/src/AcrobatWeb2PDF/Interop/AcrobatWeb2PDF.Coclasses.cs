/*
 * Declares the managed view of two COM coclasses and of the status event interface: CStatus and
 * CWeb2PDF are ComImport interfaces whose CoClass attribute lets `new` on the interface create the
 * named class, and _IStatusEvents_Event exposes the four status callbacks as .NET events. The
 * ComEventInterface attribute ties those events to _IStatusEvents_EventProvider, which the runtime
 * creates to turn handler additions into connection point subscriptions. The provider holds a
 * connection point and a list of sink helpers, each with the cookie from its advise. When
 * finalized, it unadvises every cookie and then releases the connection point, all under a lock on
 * itself.
 */
namespace AcrobatWeb2PDF
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// CStatus
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("646A308B-6F2B-44B9-8604-36DB2AD3A3D5")]
    [System.Runtime.InteropServices.CoClass(typeof(CStatusClass))]
    public interface CStatus : IStatus, _IStatusEvents_Event
    {
    }
    
    /// <summary>
    /// CWeb2PDF
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("0B7CDF29-6C7C-49EA-A96E-E56B35014661")]
    [System.Runtime.InteropServices.CoClass(typeof(CWeb2PDFClass))]
    public interface CWeb2PDF : IWeb2PDF
    {
    }
    
    /// <summary>
    /// Events of _IStatusEvents.
    /// </summary>
    [System.Runtime.InteropServices.ComEventInterface(typeof(_IStatusEvents), typeof(_IStatusEvents_EventProvider))]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface _IStatusEvents_Event
    {
        
        /// <summary>
        /// Each event matches one callback of _IStatusEvents, and the provider named above carries
        /// out add and remove.
        /// </summary>
        event _IStatusEvents_SetStateEventHandler SetState;
        
        event _IStatusEvents_PushErrorEventHandler PushError;
        
        event _IStatusEvents_RequestAuthenticationEventHandler RequestAuthentication;
        
        event _IStatusEvents_OnDoneEventHandler OnDone;
    }
    
    /// <summary>
    /// CStatusClass
    /// </summary>
    public partial class CStatusClass
    {
        
        /// <summary>
        /// Left extern so the runtime supplies the bodies that route to the COM object's connection
        /// point.
        /// </summary>
        public virtual extern event _IStatusEvents_SetStateEventHandler SetState;
        
        public virtual extern event _IStatusEvents_PushErrorEventHandler PushError;
        
        public virtual extern event _IStatusEvents_RequestAuthenticationEventHandler RequestAuthentication;
        
        public virtual extern event _IStatusEvents_OnDoneEventHandler OnDone;
    }
    
    /// <summary>
    /// Event provider.
    /// </summary>
    internal sealed partial class _IStatusEvents_EventProvider
    {
        
        /// <summary>
        /// Runs on the finalizer thread, so it goes through the same locked release as any other
        /// caller.
        /// </summary>
        ~_IStatusEvents_EventProvider()
        {
            this.ReleaseConnectionPoint();
        }
        
        /// <summary>
        /// Unadvises every sink and releases the connection point.
        /// </summary>
        private void ReleaseConnectionPoint()
        {
            // Locking on the provider keeps the sink list and connection point from changing while
            // they are walked and released.
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint != null))
                {
                    // The count is read once, and then each helper is taken by index.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1))
                    {
                        _IStatusEvents_SinkHelper helper = ((_IStatusEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // The cookie is the one handed back when this helper was advised, so it
                        // removes exactly that subscription.
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    // Only after every sink is unadvised is the connection point's runtime
                    // reference let go.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // Exit sits in finally so the monitor is freed even when Unadvise or the release
                // throws, because the catch above ends the method silently.
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
