/*
 * Lets managed code drive a COM POP3 component and receive its events. The coclasses SessionClass,
 * MessageClass and AttachmentClass are reached through the Session, Message and Attachment
 * interfaces, and each of their extern members runs as a call into the COM object. Events run the
 * other way. Adding a handler to a session event makes __Session_EventProvider find the object's
 * __Session connection point and advise a new __Session_SinkHelper. The COM source calls that
 * sink's methods, and the sink passes the arguments to the one delegate it holds. Removing the
 * last handler, or Dispose, unadvises and releases the connection point, which the provider keeps
 * alive together with its list of sinks.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;

namespace OSPOP3
{
    
    
    /// <summary>
    /// Sink handed to the connection point for a single handler. ClassInterfaceType.None gives it
    /// no class interface, so COM reaches it only through __Session, and each method answers the
    /// __Session member with the same name. The provider sets one of the five delegate fields on
    /// each sink it creates. For example, two StateChanged handlers and one Closed handler make
    /// three sinks: a StateChanged from the source calls all three, and two of them invoke a
    /// delegate.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class __Session_SinkHelper : OSPOP3.__Session
    {
        
        /// <summary>
        /// Set only on sinks created by the StateChanged add accessor; remove matches against it
        /// with Equals.
        /// </summary>
        public OSPOP3.__Session_StateChangedEventHandler m_StateChangedDelegate;
        
        /// <summary>
        /// Set only on sinks created for StatusChanged; null on every other sink.
        /// </summary>
        public OSPOP3.__Session_StatusChangedEventHandler m_StatusChangedDelegate;
        
        /// <summary>
        /// Set only on sinks created for ErrorPOP3; null on every other sink.
        /// </summary>
        public OSPOP3.__Session_ErrorPOP3EventHandler m_ErrorPOP3Delegate;
        
        /// <summary>
        /// Set only on sinks created for Closed; null on every other sink.
        /// </summary>
        public OSPOP3.__Session_ClosedEventHandler m_ClosedDelegate;
        
        /// <summary>
        /// Set only on sinks created for Connected; null on every other sink.
        /// </summary>
        public OSPOP3.__Session_ConnectedEventHandler m_ConnectedDelegate;
        
        /// <summary>
        /// Advise writes the cookie straight into this field, and remove and Dispose pass it back
        /// to Unadvise. It has to keep that value for as long as the sink is registered.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// sessionState is by reference and marshaled in and out, so a value the handler assigns is
        /// what goes back to the COM caller.
        /// </summary>
        public void StateChanged(ref OSPOP3.StateConstants sessionState)
        {
            // A sink made for a different event has no delegate here, so the call is silently
            // dropped.
            if ((this.m_StateChangedDelegate != null))
            {
                this.m_StateChangedDelegate(ref sessionState);
            }
        }

        /// <summary>
        /// Passes the status text and its type through unchanged; the type is one of the
        /// StatusTypeConstants values.
        /// </summary>
        public void StatusChanged(string status, OSPOP3.StatusTypeConstants statusType)
        {
            if ((this.m_StatusChangedDelegate != null))
            {
                this.m_StatusChangedDelegate(status, statusType);
            }
        }

        /// <summary>
        /// description is by reference, so a handler may replace it, and the new string is returned
        /// to the COM caller.
        /// </summary>
        public void ErrorPOP3(short number, ref string description)
        {
            if ((this.m_ErrorPOP3Delegate != null))
            {
                this.m_ErrorPOP3Delegate(number, ref description);
            }
        }

        /// <summary>
        /// Takes no arguments; only the sink made for Closed invokes anything.
        /// </summary>
        public void Closed()
        {
            if ((this.m_ClosedDelegate != null))
            {
                this.m_ClosedDelegate();
            }
        }

        /// <summary>
        /// Takes no arguments; only the sink made for Connected invokes anything.
        /// </summary>
        public void Connected()
        {
            if ((this.m_ConnectedDelegate != null))
            {
                this.m_ConnectedDelegate();
            }
        }

        /// <summary>
        /// Internal, so only this assembly creates sinks, one per add accessor call. The
        /// assignments restate the field defaults.
        /// </summary>
        internal __Session_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_StateChangedDelegate = null;
            this.m_StatusChangedDelegate = null;
            this.m_ErrorPOP3Delegate = null;
            this.m_ClosedDelegate = null;
            this.m_ConnectedDelegate = null;
        }
    }
    
    /// <summary>
    /// Links one COM session object to the .NET handlers added to its five events. Every add,
    /// remove and Dispose runs under Monitor on this instance, so they never interleave. The
    /// connection point is looked up on the first add, not in the constructor.
    /// </summary>
    internal sealed class __Session_EventProvider : OSPOP3.__Session_Event, IDisposable
    {
        
        /// <summary>
        /// The COM object received at construction; it is read only by Init, to look up the
        /// connection point.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one sink per added handler, of any of the five events, in add order. It is null
        /// exactly when m_ConnectionPoint is null, because Init sets both and the last remove and
        /// Dispose clear both.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null before the first add and again after the last remove or Dispose. Each add tests
        /// this field to decide whether to call Init.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Finds the connection point by the GUID of __Session, the source interface the sinks
        /// implement, and starts an empty sink list. A new list is needed because release sets it
        /// to null.
        /// </summary>
        private void Init()
        {
            System.Guid tmpIID = typeof(OSPOP3.__Session).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out this.m_ConnectionPoint);
            this.m_aEventSinkHelpers = new ArrayList();
        }
        /// <summary>
        /// Each add advises a fresh sink rather than combining delegates. Adding the same handler
        /// twice therefore makes two sinks, and it runs twice per event.
        /// </summary>
        public event OSPOP3.__Session_StateChangedEventHandler StateChanged
        {
            add
            {
                // Holding the lock keeps two adds from both calling Init and keeps a remove from
                // scanning a list that is changing. The finally releases it even when Advise
                // throws.
                System.Threading.Monitor.Enter(this);
                try 
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // Reached for the first handler on any event, or for the first handler
                        // after the connection point was released.
                        this.Init();
                    }
                    OSPOP3.__Session_SinkHelper tmpSink = new OSPOP3.__Session_SinkHelper();
                    // Registers the sink with the COM source. If Advise throws, the sink is never
                    // added to the list, so remove and Dispose will not try to Unadvise it.
                    this.m_ConnectionPoint.Advise(tmpSink, out tmpSink.m_dwCookie);
                    tmpSink.m_StateChangedDelegate = value;
                    // Kept so that remove can find the sink by its delegate and Dispose can reach
                    // its cookie.
                    this.m_aEventSinkHelpers.Add(tmpSink);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            // Removes at most one sink whose StateChanged delegate equals value. A handler that
            // was never added changes nothing.
            remove
            {
                System.Threading.Monitor.Enter(this);
                try 
                {
                    // A null list means no handler is registered, so tmpCount is 0 and the loop is
                    // skipped.
                    int tmpCount = ((this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count);
                    int tmpIndex = 0;
                    if ((0 < tmpCount))
                    {
                        do
                        {
                            // The list also holds sinks for the other four events; their
                            // StateChanged field is null, so the test below passes over them.
                            OSPOP3.__Session_SinkHelper tmpSink = ((OSPOP3.__Session_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                            // Delegate.Equals compares target and method, so a new delegate made
                            // from the same object and method still matches. Only the first match
                            // is removed, and a handler added twice needs two removes.
                            if (((tmpSink.m_StateChangedDelegate != null) 
                                        && tmpSink.m_StateChangedDelegate.Equals(value)))
                            {
                                // The scan stops right after this removal, so the shifted indexes
                                // of later entries are never read.
                                this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                this.m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                                // tmpCount is the size before RemoveAt, counting sinks of all five
                                // events. With three sinks, one is removed, two remain and the
                                // loop breaks. With one sink, that was the last, so the code falls
                                // through to the release.
                                if ((1 < tmpCount))
                                {
                                    break;
                                }
                                // With no sink left, the connection point is released and both
                                // fields are nulled. The next add on any event then calls Init
                                // again.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                return;
                            }
                            // No match at this index. The loop runs at most tmpCount times and
                            // leaves everything unchanged when nothing matches.
                            tmpIndex = (tmpIndex + 1);
                        }
                        while ((tmpIndex < tmpCount));
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Same pattern as StateChanged, keyed on m_StatusChangedDelegate. The sink list is shared,
        /// so removing the last StatusChanged handler releases the connection point only if no
        /// handler of any event remains.
        /// </summary>
        public event OSPOP3.__Session_StatusChangedEventHandler StatusChanged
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
                    OSPOP3.__Session_SinkHelper tmpSink = new OSPOP3.__Session_SinkHelper();
                    this.m_ConnectionPoint.Advise(tmpSink, out tmpSink.m_dwCookie);
                    // Only this field is set, so the sink ignores the other four events.
                    tmpSink.m_StatusChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(tmpSink);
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
                    int tmpCount = ((this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count);
                    int tmpIndex = 0;
                    if ((0 < tmpCount))
                    {
                        do
                        {
                            OSPOP3.__Session_SinkHelper tmpSink = ((OSPOP3.__Session_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                            // Matches only sinks created for StatusChanged; the first equal
                            // delegate is removed.
                            if (((tmpSink.m_StatusChangedDelegate != null) 
                                        && tmpSink.m_StatusChangedDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                this.m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                                // Here too tmpCount includes sinks of every event, not just
                                // StatusChanged ones.
                                if ((1 < tmpCount))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                return;
                            }
                            tmpIndex = (tmpIndex + 1);
                        }
                        while ((tmpIndex < tmpCount));
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Same pattern again, keyed on m_ErrorPOP3Delegate.
        /// </summary>
        public event OSPOP3.__Session_ErrorPOP3EventHandler ErrorPOP3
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
                    OSPOP3.__Session_SinkHelper tmpSink = new OSPOP3.__Session_SinkHelper();
                    this.m_ConnectionPoint.Advise(tmpSink, out tmpSink.m_dwCookie);
                    tmpSink.m_ErrorPOP3Delegate = value;
                    this.m_aEventSinkHelpers.Add(tmpSink);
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
                    int tmpCount = ((this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count);
                    int tmpIndex = 0;
                    if ((0 < tmpCount))
                    {
                        do
                        {
                            OSPOP3.__Session_SinkHelper tmpSink = ((OSPOP3.__Session_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                            // Matches only sinks created for ErrorPOP3; the first equal delegate
                            // is removed.
                            if (((tmpSink.m_ErrorPOP3Delegate != null) 
                                        && tmpSink.m_ErrorPOP3Delegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                this.m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                                if ((1 < tmpCount))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                return;
                            }
                            tmpIndex = (tmpIndex + 1);
                        }
                        while ((tmpIndex < tmpCount));
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Same pattern, keyed on m_ClosedDelegate.
        /// </summary>
        public event OSPOP3.__Session_ClosedEventHandler Closed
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
                    OSPOP3.__Session_SinkHelper tmpSink = new OSPOP3.__Session_SinkHelper();
                    this.m_ConnectionPoint.Advise(tmpSink, out tmpSink.m_dwCookie);
                    tmpSink.m_ClosedDelegate = value;
                    this.m_aEventSinkHelpers.Add(tmpSink);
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
                    int tmpCount = ((this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count);
                    int tmpIndex = 0;
                    if ((0 < tmpCount))
                    {
                        do
                        {
                            OSPOP3.__Session_SinkHelper tmpSink = ((OSPOP3.__Session_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                            // Matches only sinks created for Closed; the first equal delegate is
                            // removed.
                            if (((tmpSink.m_ClosedDelegate != null) 
                                        && tmpSink.m_ClosedDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                this.m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                                if ((1 < tmpCount))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                return;
                            }
                            tmpIndex = (tmpIndex + 1);
                        }
                        while ((tmpIndex < tmpCount));
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Same pattern, keyed on m_ConnectedDelegate.
        /// </summary>
        public event OSPOP3.__Session_ConnectedEventHandler Connected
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
                    OSPOP3.__Session_SinkHelper tmpSink = new OSPOP3.__Session_SinkHelper();
                    this.m_ConnectionPoint.Advise(tmpSink, out tmpSink.m_dwCookie);
                    tmpSink.m_ConnectedDelegate = value;
                    this.m_aEventSinkHelpers.Add(tmpSink);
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
                    int tmpCount = ((this.m_aEventSinkHelpers == null) ? 0 : this.m_aEventSinkHelpers.Count);
                    int tmpIndex = 0;
                    if ((0 < tmpCount))
                    {
                        do
                        {
                            OSPOP3.__Session_SinkHelper tmpSink = ((OSPOP3.__Session_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                            // Matches only sinks created for Connected; the first equal delegate
                            // is removed.
                            if (((tmpSink.m_ConnectedDelegate != null) 
                                        && tmpSink.m_ConnectedDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                this.m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                                if ((1 < tmpCount))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                return;
                            }
                            tmpIndex = (tmpIndex + 1);
                        }
                        while ((tmpIndex < tmpCount));
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// The cast queries the object for the connection point container interface and throws
        /// InvalidCastException if it is absent. The connection point itself is not looked up until
        /// the first add.
        /// </summary>
        public __Session_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.UCOMIConnectionPointContainer)(container));
        }
        /// <summary>
        /// The runtime calls this when the session is released. Every sink still advised is
        /// unadvised and the connection point is released, as after the last remove.
        /// </summary>
        public void Dispose()
        {
            System.Threading.Monitor.Enter(this);
            try 
            {
                // Null means no handler is registered, so there is nothing to unadvise or release.
                if ((this.m_ConnectionPoint != null))
                {
                    // Unlike remove, this unadvises every sink by its own cookie, whatever event
                    // it serves, before the single release.
                    foreach (OSPOP3.__Session_SinkHelper tmpSink in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
            // Runs outside the lock, after the connection point has been released.
            GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// Every extern member here forwards to the COM object through its vtable slot, so the
    /// declaration order must stay the same as in _Message. Moving or inserting a member makes
    /// calls land in the wrong slot.
    /// </summary>
    [Guid("0a5316f9-83ab-4b2b-b03d-52dd2714e7cd")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class MessageClass : OSPOP3._Message, OSPOP3.Message
    {
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void _VtblGap8_2();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void _VtblGap11_3();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void _VtblGap14_1();
        
        /// <summary>
        /// The file name goes as a BSTR, and the VARIANT the object returns arrives as object; its
        /// content is whatever the COM object supplies.
        /// </summary>
        [DispId(1610809375)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Save([In(), MarshalAs(UnmanagedType.BStr)] string FILE_Name);
    }

    /// <summary>
    /// Implements __Session_Event, so its events go through the provider named on that interface,
    /// and ComSourceInterfaces names __Session as the source. Its members follow the order of
    /// _Session, because calls go by vtable slot.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("OSPOP3.__Session\0\0")]
    [Guid("b9a75af1-2aa7-4650-a0db-787a2d00435d")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    public class SessionClass : OSPOP3._Session, OSPOP3.Session, __Session_Event
    {
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void _VtblGap8_2();
        
        /// <summary>
        /// The four parameters carry the Optional attribute; the strings go as BSTRs, and the bool
        /// comes back from the COM method.
        /// </summary>
        [DispId(1610809562)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool OpenPOP3([In(), Optional(), MarshalAs(UnmanagedType.BStr)] string ServerName, [In(), Optional()] int PortNumber, [In(), Optional(), MarshalAs(UnmanagedType.BStr)] string Login, [In(), Optional(), MarshalAs(UnmanagedType.BStr)] string Password);
        
        [DispId(1610809563)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetMessageCount();
        
        [DispId(1610809564)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetMailboxSize();
        
        [DispId(1610809565)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern VBA.Collection GetMessageList();
        
        /// <summary>
        /// RemoveFromServer is false when omitted. The returned Message is a COM interface pointer
        /// wrapped for .NET.
        /// </summary>
        [DispId(1610809566)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern OSPOP3.Message GetMessage([In()] int MessageId, [In()] bool RemoveFromServer=false);
        
        /// <summary>
        /// NumberOfLines is 0 when omitted.
        /// </summary>
        [DispId(1610809567)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern OSPOP3.Message GetMessageHeaders([In()] int MessageId, [In()] int NumberOfLines=0);
        
        /// <summary>
        /// Takes the same MessageId form as GetMessage and returns the COM method's bool.
        /// </summary>
        [DispId(1610809568)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool DeleteMessage([In()] int MessageId);
        
        [DispId(1610809569)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool ResetSession();
        
        [DispId(1610809570)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ClosePOP3();
        
        /// <summary>
        /// The runtime adds and removes these handlers through the provider that __Session_Event
        /// names.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event OSPOP3.__Session_StateChangedEventHandler StateChanged;
        
        /// <summary>
        /// Like StateChanged, added and removed through __Session_EventProvider.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event OSPOP3.__Session_StatusChangedEventHandler StatusChanged;
        
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event OSPOP3.__Session_ErrorPOP3EventHandler ErrorPOP3;
        
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event OSPOP3.__Session_ClosedEventHandler Closed;
        
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event OSPOP3.__Session_ConnectedEventHandler Connected;
    }

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("b45b1665-7b42-4d3b-b9fb-b0c5c8ba7f40")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    public class AttachmentClass : OSPOP3._Attachment, OSPOP3.Attachment
    {
        
        [DispId(1610809378)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Save([In(), MarshalAs(UnmanagedType.BStr)] string FILE_Name);
    }
    
    /// <summary>
    /// No member has an explicit value, so they count up from 0: popClosed is 0, popConnected 4 and
    /// popError 8. The numbers cross to and from COM in StateChanged, so reordering or inserting a
    /// member changes what each number means.
    /// </summary>
    [Guid("23fd08dd-469b-4a27-8452-6686f7603b1d")]
    public enum StateConstants
    {
        popClosed,
        popResolvingHost,
        popHostResolved,
        popConnecting,
        popConnected,
        popAuthenticating,
        popAuthenticated,
        popClosing,
        popError,
    }
    
    /// <summary>
    /// Values without an initializer continue from the previous one, so soNone is 0, soPOP3Requests
    /// 1 and soPOP3Responses 2. soStates 4 and soErrors 8 are single bits, and soAll 15 equals
    /// 1|2|4|8, all four combined.
    /// </summary>
    [Guid("fcd6e5aa-c230-49b6-9b81-ffb2f7d97e7e")]
    public enum StatusOptionConstants
    {
        soNone,
        soPOP3Requests,
        soPOP3Responses,
        soStates = 4,
        soErrors = 8,
        soAll = 15,
    }
    
    /// <summary>
    /// stPOP3Response follows 1, so it is 2. The values 1, 2, 4 and 8 equal the four single bits of
    /// StatusOptionConstants, and no member is 0.
    /// </summary>
    [Guid("53030aee-bb31-443d-b67c-10c4782adfa3")]
    public enum StatusTypeConstants
    {
        stPOP3Request = 1,
        stPOP3Response,
        stState = 4,
        stError = 8,
    }
    
    /// <summary>
    /// Dispatch-only source interface: the COM object raises each event by dispatch id 1 to 5, and
    /// the runtime calls the sink method of the same member. Changing a DispId breaks the routing
    /// of that event.
    /// </summary>
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("2ec95698-17d2-4460-b73c-017833ae919b")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface __Session
    {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Connected();
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Closed();
        
        /// <summary>
        /// Description is marked In and Out, so a string assigned by a handler flows back to the
        /// COM caller.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ErrorPOP3([In()] short Number, [In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string Description);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StatusChanged([In()] [MarshalAs(UnmanagedType.BStr)] string Status, [In()] OSPOP3.StatusTypeConstants StatusType);
        
        /// <summary>
        /// The state is marked In and Out, so a value assigned by a handler flows back to the COM
        /// caller.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StateChanged([In()] [Out()] ref OSPOP3.StateConstants SESSION_STATE);
    }
    
    /// <summary>
    /// These are the .NET events of the __Session source. ComEventInterface names the provider that
    /// the runtime creates, with the COM object as its container, when a handler is first added.
    /// </summary>
    [ComEventInterface(typeof(OSPOP3.__Session), typeof(OSPOP3.__Session_EventProvider))]
    [ComVisible(false)]
    public interface __Session_Event
    {
        
        event OSPOP3.__Session_StateChangedEventHandler StateChanged;
        
        event OSPOP3.__Session_StatusChangedEventHandler StatusChanged;
        
        event OSPOP3.__Session_ErrorPOP3EventHandler ErrorPOP3;
        
        event OSPOP3.__Session_ClosedEventHandler Closed;
        
        event OSPOP3.__Session_ConnectedEventHandler Connected;
    }
    
    [ComImport()]
    [Guid("76d9a33c-7b70-4495-9160-7244afa2f94a")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _Header
    {
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void _VtblGap8();
    }
    
    /// <summary>
    /// Dual interface, callable through its vtable or through IDispatch. Save's slot depends on the
    /// three members declared before it, so they must stay in place and in order.
    /// </summary>
    [ComImport()]
    [Guid("da1240ed-28d9-417b-bb8d-4580c95774f4")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _Message
    {
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void _VtblGap8_2();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void _VtblGap11_3();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void _VtblGap14_1();
        
        [DispId(1610809375)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Save([In()] [MarshalAs(UnmanagedType.BStr)] string FILE_Name);
    }
    
    /// <summary>
    /// This is the coclass interface that GetMessage and GetMessageHeaders return. It adds nothing
    /// to _Message, and new Message() creates a MessageClass.
    /// </summary>
    [ComImport()]
    [Guid("da1240ed-28d9-417b-bb8d-4580c95774f4")]
    [CoClass(typeof(OSPOP3.MessageClass))]
    public interface Message : OSPOP3._Message
    {
    }

    /// <summary>
    /// Declaration order sets each vtable slot, and SessionClass repeats the same order. GetMessage
    /// and GetMessageHeaders return Message, so Save can be called on their results directly.
    /// </summary>
    [ComImport()]
    [Guid("73367742-c3b0-406c-8f9c-700bba743a6a")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _Session
    {
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void _VtblGap8_2();
        
        [DispId(1610809562)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool OpenPOP3([In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string ServerName, [In()] [Optional()] int PortNumber, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string Login, [In()] [Optional()] [MarshalAs(UnmanagedType.BStr)] string Password);
        
        [DispId(1610809563)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetMessageCount();
        
        [DispId(1610809564)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetMailboxSize();
        
        /// <summary>
        /// The collection comes back as a COM interface pointer.
        /// </summary>
        [DispId(1610809565)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        VBA.Collection GetMessageList();
        
        [DispId(1610809566)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        OSPOP3.Message GetMessage([In()] int MessageId, [In()] bool RemoveFromServer=false);
        
        [DispId(1610809567)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        OSPOP3.Message GetMessageHeaders([In()] int MessageId, [In()] int NumberOfLines=0);
        
        [DispId(1610809568)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool DeleteMessage([In()] int MessageId);
        
        [DispId(1610809569)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool ResetSession();
        
        [DispId(1610809570)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ClosePOP3();
    }
    
    /// <summary>
    /// This is the coclass interface of a session: the methods of _Session and the events of
    /// __Session_Event. new Session() creates a SessionClass.
    /// </summary>
    [ComImport()]
    [Guid("73367742-c3b0-406c-8f9c-700bba743a6a")]
    [CoClass(typeof(OSPOP3.SessionClass))]
    public interface Session : OSPOP3._Session, OSPOP3.__Session_Event
    {
    }

    /// <summary>
    /// Save takes a BSTR file name and returns a VARIANT as object, the same shape as
    /// _Message.Save.
    /// </summary>
    [ComImport()]
    [Guid("ef9caff8-7dbc-40b8-aca1-a7cf8ed8ed33")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _Attachment
    {
        
        [DispId(1610809378)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Save([In()] [MarshalAs(UnmanagedType.BStr)] string FILE_Name);
    }
    
    /// <summary>
    /// This is the coclass interface of an attachment. It adds nothing to _Attachment.
    /// </summary>
    [ComImport()]
    [Guid("ef9caff8-7dbc-40b8-aca1-a7cf8ed8ed33")]
    [CoClass(typeof(OSPOP3.AttachmentClass))]
    public interface Attachment : OSPOP3._Attachment
    {
    }
    
    /// <summary>
    /// ComVisible(false) keeps these delegates out of COM's view; only .NET handlers use them. The
    /// state is by reference, so a handler may assign it.
    /// </summary>
    [ComVisible(false)]
    public delegate void __Session_StateChangedEventHandler([In()] [Out()] ref OSPOP3.StateConstants SESSION_STATE);
    
    [ComVisible(false)]
    public delegate void __Session_StatusChangedEventHandler([In()] [MarshalAs(UnmanagedType.BStr)] string Status, [In()] OSPOP3.StatusTypeConstants StatusType);

    /// <summary>
    /// Description is by reference, so a handler may replace the string.
    /// </summary>
    [ComVisible(false)]
    public delegate void __Session_ErrorPOP3EventHandler([In()] short Number, [In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string Description);
    
    /// <summary>
    /// No arguments; it runs when the sink's Closed method is called.
    /// </summary>
    [ComVisible(false)]
    public delegate void __Session_ClosedEventHandler();
    
    /// <summary>
    /// No arguments; it runs when the sink's Connected method is called.
    /// </summary>
    [ComVisible(false)]
    public delegate void __Session_ConnectedEventHandler();
}
