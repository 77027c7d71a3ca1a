// Stand-in for the POP3 client COM component, which can't run here (there is no COM under Mono):
// a session that speaks POP3 (RFC 1939) to a real server and raises the __Session events through
// its connection point, where the library's event provider advises its sinks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;

namespace OSPOP3.Stub
{
    
    /// <summary>
    /// Created where a Windows program writes new OSPOP3.Session(). Socket failures and -ERR replies
    /// are reported through ErrorPOP3, a -ERR reply with the number 0, and the method then returns
    /// false, 0 or null.
    /// </summary>
    public class Session : OSPOP3.Session, UCOMIConnectionPointContainer
    {
        
        /// <summary>
        /// POP3 is 8-bit text: Latin-1 keeps every byte of a message as it came.
        /// </summary>
        internal static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        
        private readonly OSPOP3.Stub.ConnectionPoint m_ConnectionPoint = new OSPOP3.Stub.ConnectionPoint();
        
        private OSPOP3.__Session_Event m_EventProvider;
        
        private TcpClient m_Client;
        
        private NetworkStream m_Stream;
        
        private StreamReader m_Reader;
        
        /// <summary>
        /// Created on the first subscription, as the .NET Framework runtime does for a COM object:
        /// the provider that ComEventInterface names, with this session as its container.
        /// </summary>
        private OSPOP3.__Session_Event EventProvider
        {
            get
            {
                if ((this.m_EventProvider == null))
                {
                    ComEventInterfaceAttribute tmpAttribute = ((ComEventInterfaceAttribute)(Attribute.GetCustomAttribute(typeof(OSPOP3.__Session_Event), typeof(ComEventInterfaceAttribute))));
                    this.m_EventProvider = ((OSPOP3.__Session_Event)(Activator.CreateInstance(tmpAttribute.EventProvider, this)));
                }
                return this.m_EventProvider;
            }
        }
        
        public event OSPOP3.__Session_StateChangedEventHandler StateChanged
        {
            add { this.EventProvider.StateChanged += value; }
            remove { this.EventProvider.StateChanged -= value; }
        }
        
        public event OSPOP3.__Session_StatusChangedEventHandler StatusChanged
        {
            add { this.EventProvider.StatusChanged += value; }
            remove { this.EventProvider.StatusChanged -= value; }
        }
        
        public event OSPOP3.__Session_ErrorPOP3EventHandler ErrorPOP3
        {
            add { this.EventProvider.ErrorPOP3 += value; }
            remove { this.EventProvider.ErrorPOP3 -= value; }
        }
        
        public event OSPOP3.__Session_ClosedEventHandler Closed
        {
            add { this.EventProvider.Closed += value; }
            remove { this.EventProvider.Closed -= value; }
        }
        
        public event OSPOP3.__Session_ConnectedEventHandler Connected
        {
            add { this.EventProvider.Connected += value; }
            remove { this.EventProvider.Connected -= value; }
        }
        
        /// <summary>
        /// The session has one connection point, for the __Session source interface.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP)
        {
            if ((riid != typeof(OSPOP3.__Session).GUID))
            {
                // CONNECT_E_NOCONNECTION
                throw new COMException("No connection point for " + riid, unchecked((int)0x80040200));
            }
            ppCP = this.m_ConnectionPoint;
        }
        
        void UCOMIConnectionPointContainer.EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum)
        {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// This only reserves a COM slot. C# skips _VtblGap members of an interface, but the runtime
        /// binds the slot to this public virtual method of the same name.
        /// </summary>
        public virtual void _VtblGap8_2()
        {
            throw new NotSupportedException();
        }
        
        public bool OpenPOP3(string ServerName, int PortNumber, string Login, string Password)
        {
            return this.Run(() =>
            {
                this.SetState(OSPOP3.StateConstants.popResolvingHost);
                IPAddress[] tmpAddresses = Dns.GetHostAddresses(ServerName);
                this.SetState(OSPOP3.StateConstants.popHostResolved);
                this.SetState(OSPOP3.StateConstants.popConnecting);
                this.m_Client = new TcpClient();
                this.m_Client.ReceiveTimeout = 30000;
                this.m_Client.Connect(tmpAddresses, PortNumber);
                this.m_Stream = this.m_Client.GetStream();
                this.m_Reader = new StreamReader(this.m_Stream, Latin1);
                this.SetState(OSPOP3.StateConstants.popConnected);
                if ((this.Reply() == null))
                {
                    return false;
                }
                this.SetState(OSPOP3.StateConstants.popAuthenticating);
                if ((this.Command("USER " + Login) == null) || (this.Command("PASS " + Password) == null))
                {
                    return false;
                }
                this.SetState(OSPOP3.StateConstants.popAuthenticated);
                foreach (OSPOP3.__Session tmpSink in this.m_ConnectionPoint.Sinks())
                {
                    tmpSink.Connected();
                }
                return true;
            }, false);
        }
        
        public int GetMessageCount()
        {
            return this.Stat(1);
        }
        
        public int GetMailboxSize()
        {
            return this.Stat(2);
        }
        
        /// <summary>
        /// One item a message, the line of the LIST reply: its number and its size.
        /// </summary>
        public VBA.Collection GetMessageList()
        {
            return this.Run(() => ((this.Command("LIST") == null) ? null : new OSPOP3.Stub.Collection(this.Lines())), null);
        }
        
        public OSPOP3.Message GetMessage(int MessageId, bool RemoveFromServer)
        {
            return this.Run(() =>
            {
                if ((this.Command("RETR " + MessageId) == null))
                {
                    return null;
                }
                OSPOP3.Message tmpMessage = this.ReadMessage();
                if (RemoveFromServer)
                {
                    this.Command("DELE " + MessageId);
                }
                return tmpMessage;
            }, null);
        }
        
        /// <summary>
        /// The headers and the first NumberOfLines lines of the body.
        /// </summary>
        public OSPOP3.Message GetMessageHeaders(int MessageId, int NumberOfLines)
        {
            return this.Run(() => ((this.Command("TOP " + MessageId + " " + NumberOfLines) == null) ? null : this.ReadMessage()), null);
        }
        
        public bool DeleteMessage(int MessageId)
        {
            return this.Run(() => (this.Command("DELE " + MessageId) != null), false);
        }
        
        public bool ResetSession()
        {
            return this.Run(() => (this.Command("RSET") != null), false);
        }
        
        public void ClosePOP3()
        {
            this.Run(() =>
            {
                this.SetState(OSPOP3.StateConstants.popClosing);
                this.Command("QUIT");
                this.m_Client.Close();
                this.SetState(OSPOP3.StateConstants.popClosed);
                foreach (OSPOP3.__Session tmpSink in this.m_ConnectionPoint.Sinks())
                {
                    tmpSink.Closed();
                }
                return true;
            }, false);
        }
        
        /// <summary>
        /// One of the two numbers of the STAT reply: 1 the count, 2 the size.
        /// </summary>
        private int Stat(int index)
        {
            return this.Run(() =>
            {
                string tmpReply = this.Command("STAT");
                return ((tmpReply == null) ? 0 : int.Parse(tmpReply.Split(' ')[index]));
            }, 0);
        }
        
        /// <summary>
        /// Runs one job of the session; a socket failure is reported with its error code and
        /// message, and the job then returns failed.
        /// </summary>
        private T Run<T>(Func<T> job, T failed)
        {
            try
            {
                return job();
            }
            catch (SocketException e)
            {
                this.Fail(((short)(e.ErrorCode)), e.Message);
            }
            catch (IOException e) when (e.InnerException is SocketException)
            {
                this.Fail(((short)(((SocketException)(e.InnerException)).ErrorCode)), e.InnerException.Message);
            }
            return failed;
        }
        
        /// <summary>
        /// Sends one command line and reads its status line, which is null for -ERR.
        /// </summary>
        private string Command(string line)
        {
            this.Status(line, OSPOP3.StatusTypeConstants.stPOP3Request);
            byte[] tmpBytes = Latin1.GetBytes(line + "\r\n");
            this.m_Stream.Write(tmpBytes, 0, tmpBytes.Length);
            return this.Reply();
        }
        
        private string Reply()
        {
            string tmpLine = this.ReadLine();
            this.Status(tmpLine, OSPOP3.StatusTypeConstants.stPOP3Response);
            if (tmpLine.StartsWith("+OK"))
            {
                return tmpLine;
            }
            this.Fail(0, (tmpLine.StartsWith("-ERR ") ? tmpLine.Substring(5) : tmpLine));
            return null;
        }
        
        /// <summary>
        /// The lines of a multi-line reply up to its closing ".", dot-unstuffed.
        /// </summary>
        private List<string> Lines()
        {
            List<string> tmpLines = new List<string>();
            for (string tmpLine = this.ReadLine(); (tmpLine != "."); tmpLine = this.ReadLine())
            {
                tmpLines.Add((tmpLine.StartsWith(".") ? tmpLine.Substring(1) : tmpLine));
            }
            return tmpLines;
        }
        
        /// <summary>
        /// A message from the lines of a multi-line reply, each ending in CRLF as on the wire.
        /// </summary>
        private OSPOP3.Message ReadMessage()
        {
            return new OSPOP3.Stub.Message(string.Concat(this.Lines().ConvertAll(line => line + "\r\n")));
        }
        
        private string ReadLine()
        {
            string tmpLine = this.m_Reader.ReadLine();
            if ((tmpLine == null))
            {
                // WSAECONNRESET: the server closed the connection.
                throw new SocketException(10054);
            }
            return tmpLine;
        }
        
        private void SetState(OSPOP3.StateConstants state)
        {
            this.Status(state.ToString(), OSPOP3.StatusTypeConstants.stState);
            foreach (OSPOP3.__Session tmpSink in this.m_ConnectionPoint.Sinks())
            {
                tmpSink.StateChanged(ref state);
            }
        }
        
        private void Status(string text, OSPOP3.StatusTypeConstants type)
        {
            foreach (OSPOP3.__Session tmpSink in this.m_ConnectionPoint.Sinks())
            {
                tmpSink.StatusChanged(text, type);
            }
        }
        
        /// <summary>
        /// The description that comes back from the handlers is the one reported as the error.
        /// </summary>
        private void Fail(short number, string description)
        {
            foreach (OSPOP3.__Session tmpSink in this.m_ConnectionPoint.Sinks())
            {
                tmpSink.ErrorPOP3(number, ref description);
            }
            this.Status(description, OSPOP3.StatusTypeConstants.stError);
            this.SetState(OSPOP3.StateConstants.popError);
        }
    }
    
    /// <summary>
    /// The session's one connection point: each advised sink under its own cookie.
    /// </summary>
    internal sealed class ConnectionPoint : UCOMIConnectionPoint
    {
        
        private readonly SortedDictionary<int, OSPOP3.__Session> m_Sinks = new SortedDictionary<int, OSPOP3.__Session>();
        
        private int m_LastCookie;
        
        /// <summary>
        /// The advised sinks in the order of their advise, copied so that a handler may add or
        /// remove handlers while an event is raised.
        /// </summary>
        internal List<OSPOP3.__Session> Sinks()
        {
            return new List<OSPOP3.__Session>(this.m_Sinks.Values);
        }
        
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            this.m_LastCookie = (this.m_LastCookie + 1);
            pdwCookie = this.m_LastCookie;
            this.m_Sinks.Add(pdwCookie, ((OSPOP3.__Session)(pUnkSink)));
        }
        
        public void Unadvise(int dwCookie)
        {
            this.m_Sinks.Remove(dwCookie);
        }
        
        void UCOMIConnectionPoint.GetConnectionInterface(out Guid pIID)
        {
            throw new NotSupportedException();
        }
        
        void UCOMIConnectionPoint.GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC)
        {
            throw new NotSupportedException();
        }
        
        void UCOMIConnectionPoint.EnumConnections(out UCOMIEnumConnections ppEnum)
        {
            throw new NotSupportedException();
        }
    }
}
