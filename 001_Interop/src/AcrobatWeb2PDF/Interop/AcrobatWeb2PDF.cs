/*
 * Declares managed bindings for a COM component's status object, its document-creation object and
 * their interfaces, and bridges the component's outgoing status events to .NET delegates.
 * CStatusClass and CWeb2PDFClass are ComImport classes, so their extern methods have no managed
 * body and the runtime forwards each call to the COM object. _IStatusEvents_EventProvider wraps a
 * host object cast to a connection point container. It finds the _IStatusEvents connection point
 * only when the first handler is added, and it advises one _IStatusEvents_SinkHelper per handler.
 * The COM source calls the sink's methods, and each sink forwards to the single delegate it holds.
 * Removing the last sink unadvises it, releases the connection point and resets the provider, so
 * the next add starts over.
 */
namespace AcrobatWeb2PDF
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Event delegators.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IStatusEvents_SinkHelper : _IStatusEvents
    {
        
        /// <summary>
        /// Each sink created by the provider gets exactly one of these four delegates, set by the
        /// event accessor that created it; the other three stay null, so a call to any other method
        /// on this sink does nothing.
        /// </summary>
        public _IStatusEvents_OnDoneEventHandler m_OnDoneDelegate;
        public _IStatusEvents_RequestAuthenticationEventHandler m_RequestAuthenticationDelegate;
        public _IStatusEvents_PushErrorEventHandler m_PushErrorDelegate;
        public _IStatusEvents_SetStateEventHandler m_SetStateDelegate;
        /// <summary>
        /// Cookie that Advise writes when this sink is connected; the provider passes it back to
        /// Unadvise to disconnect this particular sink and no other.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// The flags arrive as a raw int and are passed on unchanged; nothing here converts them to
        /// StatusOnDoneFlags or checks their range.
        /// </summary>
        public void OnDone(int doneFlags)
        {
            // The null check matters because the provider calls Advise before it stores the
            // delegate, so a callback arriving in that gap finds no handler and is dropped instead
            // of throwing.
            if ((m_OnDoneDelegate != null))
            {
                m_OnDoneDelegate(doneFlags);
            }
        }
        
        public void RequestAuthentication(string server, string realm, out string pUsername, out string pPassword)
        {
            // Out parameters must be assigned on every path, so when no handler is attached the
            // COM caller gets null for both the user name and the password.
            pUsername = null;
            pPassword = null;
            if ((m_RequestAuthenticationDelegate != null))
            {
                // The handler's values replace the nulls and are returned through this sink to the
                // COM caller, marshaled as BSTRs per the interface declaration.
                m_RequestAuthenticationDelegate(server, realm, out pUsername, out pPassword);
            }
        }
        
        public void PushError(object pErrorInfo)
        {
            // The error object is handed to the handler as received; the sink does not inspect or
            // release it.
            if ((m_PushErrorDelegate != null))
            {
                m_PushErrorDelegate(pErrorInfo);
            }
        }
        
        public void SetState(int state)
        {
            // The state is forwarded as a raw int; StatusState declares values from -1 to 5, but
            // no conversion or range check happens here.
            if ((m_SetStateDelegate != null))
            {
                m_SetStateDelegate(state);
            }
        }
        
        /// <summary>
        /// The internal constructor means only code in this assembly, such as the event provider,
        /// can create sinks; every field starts cleared, and the provider fills one delegate and
        /// the cookie afterwards.
        /// </summary>
        internal _IStatusEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnDoneDelegate = null;
            m_RequestAuthenticationDelegate = null;
            m_PushErrorDelegate = null;
            m_SetStateDelegate = null;
        }
    }
    
    /// <summary>
    /// Event provider.
    /// </summary>
    internal sealed partial class _IStatusEvents_EventProvider : _IStatusEvents_Event, System.IDisposable
    {
        
        /// <summary>
        /// Set once by the constructor from the host object; it is used only by Init to look up the
        /// connection point.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one sink per added handler, in the order they were added. It is null before the
        /// first add and again after the last sink is removed.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null means no connection is held; each add accessor checks this field to decide whether
        /// Init must run first.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Called only from an add accessor, under the lock, when no connection point is held. It
        /// looks up the point by the GUID of _IStatusEvents and starts a new empty sink list, which
        /// replaces a list that removal had set to null.
        /// </summary>
        private void Init()
        {
            System.Guid iid = typeof(_IStatusEvents).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref iid, out this.m_ConnectionPoint);
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Each += builds a separate sink and makes a separate Advise call, so three OnDone
        /// handlers mean three sinks connected to the COM source rather than one multicast
        /// delegate.
        /// </summary>
        public event _IStatusEvents_OnDoneEventHandler OnDone
        {
            add
            {
                // Locking on the provider instance serializes adds and removes across all four
                // events, which is required because they share the connection point and the sink
                // list.
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    _IStatusEvents_SinkHelper helper = new _IStatusEvents_SinkHelper();
                    // Advise writes the cookie straight into the helper's field through the out
                    // argument, so the helper already has its cookie when it is stored for later
                    // removal.
                    this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_OnDoneDelegate = value;
                    // The helper is listed only after Advise returns; if Init or Advise throws,
                    // nothing is added, and there is no sink in the list that would need an
                    // Unadvise.
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    // Releasing in finally keeps the lock from being held forever when Init or
                    // Advise throws.
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // When the list is null, either nothing was ever added or the last sink was
                    // already removed, so count is 0, the loop never runs, and removing does
                    // nothing.
                    int count = ((this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count);
                    for (int index = 0; (index < count); index = (index + 1))
                    {
                        _IStatusEvents_SinkHelper helper = ((_IStatusEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Only helpers holding an OnDone delegate can match, so sinks made for the
                        // other three events are skipped. If the same handler was added twice, two
                        // sinks exist, and one removal drops only the first of them.
                        if (((helper.m_OnDoneDelegate != null) 
                                    && value.Equals(helper.m_OnDoneDelegate)))
                        {
                            // The loop does not adjust the index after RemoveAt, and it does not
                            // need to, because every path breaks out right after a removal.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Count was read before RemoveAt. For example, with OnDone and
                            // SetState handlers attached, count is 2 when OnDone is removed, so
                            // the code breaks here and the connection point stays open for the
                            // SetState sink.
                            if ((count > 1))
                            {
                                break;
                            }
                            // Count was 1, so the sink just removed was the last one. The
                            // connection point is released and both fields are cleared, so the
                            // next add runs Init again and gets a fresh point and list.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
                finally
                {
                    // The lock is freed even if Unadvise or ReleaseComObject throws.
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// This uses the same one-sink-per-handler scheme as OnDone; the handler's out strings are
        /// what the sink returns to the COM caller.
        /// </summary>
        public event _IStatusEvents_RequestAuthenticationEventHandler RequestAuthentication
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    _IStatusEvents_SinkHelper helper = new _IStatusEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    // The delegate is stored after Advise, as in OnDone, so an authentication
                    // request that arrives before this line gets null credentials from the sink.
                    helper.m_RequestAuthenticationDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    int count = ((this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count);
                    for (int index = 0; (index < count); index = (index + 1))
                    {
                        _IStatusEvents_SinkHelper helper = ((_IStatusEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Only sinks created by this event's add accessor carry this delegate, so
                        // a RequestAuthentication handler cannot remove a sink made for another
                        // event.
                        if (((helper.m_RequestAuthenticationDelegate != null) 
                                    && value.Equals(helper.m_RequestAuthenticationDelegate)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Whether the connection point survives depends on how many sinks of
                            // every kind remain, not only on how many handlers this event has.
                            if ((count > 1))
                            {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// PushError follows the same add and remove pattern; the error object reaches the handler
        /// through the sink exactly as the COM source passed it.
        /// </summary>
        public event _IStatusEvents_PushErrorEventHandler PushError
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    _IStatusEvents_SinkHelper helper = new _IStatusEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_PushErrorDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    int count = ((this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count);
                    for (int index = 0; (index < count); index = (index + 1))
                    {
                        _IStatusEvents_SinkHelper helper = ((_IStatusEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Matching uses the delegate's Equals, so a new delegate built from the
                        // same target and method matches an earlier one.
                        if (((helper.m_PushErrorDelegate != null) 
                                    && value.Equals(helper.m_PushErrorDelegate)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count > 1))
                            {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// SetState follows the same pattern; the handler receives the state as an int, not as
        /// StatusState.
        /// </summary>
        public event _IStatusEvents_SetStateEventHandler SetState
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    _IStatusEvents_SinkHelper helper = new _IStatusEvents_SinkHelper();
                    this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                    helper.m_SetStateDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    int count = ((this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count);
                    for (int index = 0; (index < count); index = (index + 1))
                    {
                        _IStatusEvents_SinkHelper helper = ((_IStatusEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((helper.m_SetStateDelegate != null) 
                                    && value.Equals(helper.m_SetStateDelegate)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // As with the other events, only the removal of the very last sink in
                            // the shared list leads to the connection point being released below.
                            if ((count > 1))
                            {
                                break;
                            }
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// The constructor only stores the host cast to a container, and the cast throws if the
        /// host does not implement the interface; no COM call happens until the first handler is
        /// added.
        /// </summary>
        public _IStatusEvents_EventProvider(object host)
        {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.UCOMIConnectionPointContainer)(host));
        }
        
        /// <summary>
        /// Cleanup is delegated to ReleaseConnectionPoint, and SuppressFinalize then tells the
        /// runtime not to run a finalizer for this object once that explicit cleanup is done.
        /// </summary>
        public void Dispose()
        {
            this.ReleaseConnectionPoint();
            System.GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// CStatusClass
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.ComSourceInterfaces("AcrobatWeb2PDF._IStatusEvents\0\0")]
    [System.Runtime.InteropServices.Guid("AA824D96-8AA3-4A9B-BC89-AA661F345A0C")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public partial class CStatusClass : AcrobatWeb2PDF.IStatus, AcrobatWeb2PDF.CStatus, AcrobatWeb2PDF._IStatusEvents_Event
    {
        
        /// <summary>
        /// Because this extern method is marked InternalCall on a ComImport class, it has no
        /// managed body, and the runtime forwards the call to the COM object created from the class
        /// GUID; both arguments are marshaled as IDispatch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Append([In()] [MarshalAs(UnmanagedType.IDispatch)] object pClient, [In()] [MarshalAs(UnmanagedType.IDispatch)] object pDocument);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Cancel([In()] [MarshalAs(UnmanagedType.IDispatch)] object pClient);
        
        /// <summary>
        /// The path is passed to COM as a BSTR, while the client object goes as IDispatch, as in
        /// Append.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Save([In()] [MarshalAs(UnmanagedType.IDispatch)] object pClient, [In()] [MarshalAs(UnmanagedType.BStr)] string documentPath);
        
        /// <summary>
        /// The parent window handle is declared as a 32-bit unsigned int, so callers must fit their
        /// handle into that width.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PrintEx([In()] uint parentHWND);
    }
    
    /// <summary>
    /// CWeb2PDFClass
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("269E5C30-A297-4173-A1A2-FA0E5EBCE523")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class CWeb2PDFClass : AcrobatWeb2PDF.IWeb2PDF, AcrobatWeb2PDF.CWeb2PDF
    {
        
        /// <summary>
        /// The dispatch id 1 matches IWeb2PDF.NewDocument. The result is marshaled from IUnknown as
        /// a plain object, so callers must cast it to the interface they need.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [System.Runtime.InteropServices.DispId(1)]
        public virtual extern object NewDocument([In()] [MarshalAs(UnmanagedType.IDispatch)] object pClient, [In()] [MarshalAs(UnmanagedType.IDispatch)] object pDocument);
        
        /// <summary>
        /// Dispatch id 2 matches IWeb2PDF.LoadDocument; the path goes as a BSTR, and the result
        /// comes back as an untyped object, like NewDocument's.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [System.Runtime.InteropServices.DispId(2)]
        public virtual extern object LoadDocument([In()] [MarshalAs(UnmanagedType.IDispatch)] object pClient, [In()] [MarshalAs(UnmanagedType.BStr)] string documentPath);
    }
    
    /// <summary>
    /// IStatus
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("646A308B-6F2B-44B9-8604-36DB2AD3A3D5")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    public interface IStatus
    {
        
        /// <summary>
        /// Append
        /// </summary>
        /// <param name="pClient">pClient</param>
        /// <param name="pDocument">pDocument</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Append([In()] [MarshalAs(UnmanagedType.IDispatch)] object pClient, [In()] [MarshalAs(UnmanagedType.IDispatch)] object pDocument);
        
        /// <summary>
        /// Cancel
        /// </summary>
        /// <param name="pClient">pClient</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Cancel([In()] [MarshalAs(UnmanagedType.IDispatch)] object pClient);
        
        /// <summary>
        /// Save
        /// </summary>
        /// <param name="pClient">pClient</param>
        /// <param name="documentPath">documentPath</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Save([In()] [MarshalAs(UnmanagedType.IDispatch)] object pClient, [In()] [MarshalAs(UnmanagedType.BStr)] string documentPath);
        
        /// <summary>
        /// PrintEx
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PrintEx([In()] uint parentHWND);
    }
    
    /// <summary>
    /// IWeb2PDF
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("0B7CDF29-6C7C-49EA-A96E-E56B35014661")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    public interface IWeb2PDF
    {
        
        /// <summary>
        /// NewDocument
        /// </summary>
        /// <param name="pClient">pClient</param>
        /// <param name="pDocument">pDocument</param>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        object NewDocument([In()] [MarshalAs(UnmanagedType.IDispatch)] object pClient, [In()] [MarshalAs(UnmanagedType.IDispatch)] object pDocument);
        
        /// <summary>
        /// LoadDocument
        /// </summary>
        /// <param name="pClient">pClient</param>
        /// <param name="documentPath">documentPath</param>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        object LoadDocument([In()] [MarshalAs(UnmanagedType.IDispatch)] object pClient, [In()] [MarshalAs(UnmanagedType.BStr)] string documentPath);
    }
    
    /// <summary>
    /// Dispatch ids of the status events.
    /// </summary>
    public enum __MIDL___MIDL_itf_cweb2pdfidl_0210_0001
    {
        
        /// <summary>
        /// SetState
        /// </summary>
        DISPID_IStatusEvents_SetState = 1,
        
        /// <summary>
        /// PushError
        /// </summary>
        DISPID_IStatusEvents_PushError = 2,
        
        /// <summary>
        /// RequestAuthentication
        /// </summary>
        DISPID_IStatusEvents_RequestAuthentication = 3,
        
        /// <summary>
        /// OnDone
        /// </summary>
        DISPID_IStatusEvents_OnDone = 4,
    }
    
    /// <summary>
    /// StatusOnDoneFlags
    /// </summary>
    public enum StatusOnDoneFlags
    {
        
        /// <summary>
        /// StatusOnDoneFlags_Uninitialized
        /// </summary>
        StatusOnDoneFlags_Uninitialized = 65535,
        
        /// <summary>
        /// StatusOnDoneFlags_Unset
        /// </summary>
        StatusOnDoneFlags_Unset = 0,
        
        /// <summary>
        /// StatusOnDoneFlags_PagesAdded
        /// </summary>
        StatusOnDoneFlags_PagesAdded = 1,
        
        /// <summary>
        /// StatusOnDoneFlags_NewDoc
        /// </summary>
        StatusOnDoneFlags_NewDoc = 2,
        
        /// <summary>
        /// StatusOnDoneFlags_DocUpdated
        /// </summary>
        StatusOnDoneFlags_DocUpdated = 4,
        
        /// <summary>
        /// StatusOnDoneFlags_Aborted
        /// </summary>
        StatusOnDoneFlags_Aborted = 8,
        
        /// <summary>
        /// StatusOnDoneFlags_Error
        /// </summary>
        StatusOnDoneFlags_Error = 16,
        
        /// <summary>
        /// StatusOnDoneFlags_Warnings
        /// </summary>
        StatusOnDoneFlags_Warnings = 32,
        
        /// <summary>
        /// StatusOnDoneFlags_NoNewURLs
        /// </summary>
        StatusOnDoneFlags_NoNewURLs = 64,
        
        /// <summary>
        /// StatusOnDoneFlags_PrintOnly
        /// </summary>
        StatusOnDoneFlags_PrintOnly = 128,
    }
    
    /// <summary>
    /// StatusState
    /// </summary>
    public enum StatusState
    {
        
        /// <summary>
        /// StatusState_Uninitialized
        /// </summary>
        StatusState_Uninitialized = -1,
        
        /// <summary>
        /// StatusState_Unsaved
        /// </summary>
        StatusState_Unsaved = 0,
        
        /// <summary>
        /// StatusState_Loaded
        /// </summary>
        StatusState_Loaded = 1,
        
        /// <summary>
        /// StatusState_Cancelled
        /// </summary>
        StatusState_Cancelled = 2,
        
        /// <summary>
        /// StatusState_Downloading
        /// </summary>
        StatusState_Downloading = 3,
        
        /// <summary>
        /// StatusState_Converting
        /// </summary>
        StatusState_Converting = 4,
        
        /// <summary>
        /// StatusState_Saved
        /// </summary>
        StatusState_Saved = 5,
    }
    
    /// <summary>
    /// _IStatusEvents
    /// </summary>
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("0C1FDE20-543B-4A36-9ED4-0988D0DD8236")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _IStatusEvents
    {
        
        /// <summary>
        /// SetState
        /// </summary>
        /// <param name="state">state</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        void SetState([In()] int state);
        
        /// <summary>
        /// PushError
        /// </summary>
        /// <param name="pErrorInfo">pErrorInfo</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        void PushError([In()] [MarshalAs(UnmanagedType.IUnknown)] object pErrorInfo);
        
        /// <summary>
        /// RequestAuthentication
        /// </summary>
        /// <param name="pUsername">pUsername</param>
        /// <param name="pPassword">pPassword</param>
        /// <param name="server">server</param>
        /// <param name="realm">realm</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        void RequestAuthentication([In()] [MarshalAs(UnmanagedType.BStr)] string server, [In()] [MarshalAs(UnmanagedType.BStr)] string realm, [MarshalAs(UnmanagedType.BStr)] out string pUsername, [MarshalAs(UnmanagedType.BStr)] out string pPassword);
        
        /// <summary>
        /// OnDone
        /// </summary>
        /// <param name="doneFlags">doneFlags</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        void OnDone([In()] int doneFlags);
    }
    
    /// <summary>
    /// Delegate declaration.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IStatusEvents_OnDoneEventHandler([In()] int doneFlags);
    
    /// <summary>
    /// Delegate declaration.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IStatusEvents_PushErrorEventHandler([In()] [MarshalAs(UnmanagedType.IUnknown)] object pErrorInfo);
    
    /// <summary>
    /// Delegate declaration.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IStatusEvents_RequestAuthenticationEventHandler([In()] [MarshalAs(UnmanagedType.BStr)] string server, [In()] [MarshalAs(UnmanagedType.BStr)] string realm, [MarshalAs(UnmanagedType.BStr)] out string pUsername, [MarshalAs(UnmanagedType.BStr)] out string pPassword);
    
    /// <summary>
    /// Delegate declaration.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IStatusEvents_SetStateEventHandler([In()] int state);
}
