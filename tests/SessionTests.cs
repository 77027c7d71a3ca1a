/*
 * Runs each session job against a live POP3 server whose maildir the constructor rewrites before
 * every test, since xUnit builds a new instance of the class for each test. Each test opens its
 * own session through Open, drives the job over the wire and checks the replies, the saved files
 * or the events raised. Dispose removes the temporary file that the save tests write. Deletions
 * are checked from a second session, because the server applies DELE only when QUIT ends the
 * session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace OSPOP3.Tests
{
    
    /// <summary>
    /// Each job of the library against the POP3 server of stubs/pop3-server.sh, whose folder is
    /// POP3_DIR and whose port is POP3_PORT (default 1110). The tests share its one mailbox, so they
    /// run one at a time, in this one class.
    /// </summary>
    public class SessionTests : IDisposable
    {
        
        /// <summary>
        /// POP3_DIR has no default: if it is unset, Path.Combine gets null and the type fails to
        /// initialize, so every test fails.
        /// </summary>
        private static readonly string Maildir = Path.Combine(Environment.GetEnvironmentVariable("POP3_DIR"), "mail", "user");
        
        private static readonly int Port = int.Parse(Environment.GetEnvironmentVariable("POP3_PORT") ?? "1110");
        
        /// <summary>
        /// The body line starting with "." tests dot-stuffing: the session's Lines strips the extra
        /// dot the server adds, so the line must come back exactly as written.
        /// </summary>
        private const string First = "From: a@example.org\r\nSubject: first\r\n\r\nline 1\r\n.line 2\r\nline 3\r\n";
        
        private const string Second = "From: b@example.org\r\nSubject: second\r\n\r\nHello.\r\n";
        
        private readonly string m_File = Path.GetTempFileName();
        
        /// <summary>
        /// Empties the mailbox, then writes the two messages into it, First before Second. The names
        /// are new each time, since the server keeps the number it gave a name before.
        /// </summary>
        public SessionTests()
        {
            // Tick stamps make the file names differ from run to run, so the server never reuses a
            // number it gave an earlier name.
            long tmpStamp = DateTime.UtcNow.Ticks;
            foreach (string tmpFile in Directory.GetFiles(Maildir, "*", SearchOption.AllDirectories))
            {
                // Files with this prefix are kept; every other file in the maildir is deleted, so
                // the mailbox starts empty.
                if (!Path.GetFileName(tmpFile).StartsWith("dovecot"))
                {
                    File.Delete(tmpFile);
                }
            }
            // Files placed in new/ count as delivered mail. The suffixes .1 and .2 after one stamp
            // are meant to make First message 1 and Second message 2.
            File.WriteAllText(Path.Combine(Maildir, "new", tmpStamp + ".1"), First);
            File.WriteAllText(Path.Combine(Maildir, "new", tmpStamp + ".2"), Second);
        }
        
        public void Dispose()
        {
            File.Delete(this.m_File);
        }
        
        /// <summary>
        /// A session opened with the right password, as a user's program has it.
        /// </summary>
        private static OSPOP3.Session Open()
        {
            OSPOP3.Session tmpSession = new OSPOP3.Stub.Session();
            // Asserting here fails the calling test at once if the login is refused, not later at
            // some unrelated step.
            Assert.True(tmpSession.OpenPOP3("127.0.0.1", Port, "user", "secret"));
            return tmpSession;
        }
        
        /// <summary>
        /// A fresh session sees only the deletions that an earlier session committed with QUIT.
        /// </summary>
        private static int CountInNextSession()
        {
            OSPOP3.Session tmpSession = Open();
            int tmpCount = tmpSession.GetMessageCount();
            tmpSession.ClosePOP3();
            return tmpCount;
        }
        
        [Fact]
        public void OpenPOP3_AcceptsTheRightPasswordAndRefusesAWrongOne()
        {
            OSPOP3.Session tmpSession = new OSPOP3.Stub.Session();
            List<OSPOP3.StateConstants> tmpStates = new List<OSPOP3.StateConstants>();
            bool tmpConnected = false;
            tmpSession.StateChanged += (ref OSPOP3.StateConstants state) => tmpStates.Add(state);
            tmpSession.Connected += () => tmpConnected = true;
            Assert.True(tmpSession.OpenPOP3("127.0.0.1", Port, "user", "secret"));
            Assert.True(tmpConnected);
            // This is the order of the SetState calls in OpenPOP3; ClosePOP3 comes after the
            // check, so its states are not recorded.
            Assert.Equal(new[] { OSPOP3.StateConstants.popResolvingHost, OSPOP3.StateConstants.popHostResolved, OSPOP3.StateConstants.popConnecting, OSPOP3.StateConstants.popConnected, OSPOP3.StateConstants.popAuthenticating, OSPOP3.StateConstants.popAuthenticated }, tmpStates.ToArray());
            tmpSession.ClosePOP3();

            OSPOP3.Session tmpWrong = new OSPOP3.Stub.Session();
            string tmpError = null;
            tmpConnected = false;
            tmpWrong.Connected += () => tmpConnected = true;
            tmpWrong.ErrorPOP3 += (short number, ref string description) => tmpError = description;
            // PASS gets -ERR, so Reply calls Fail with number 0 and OpenPOP3 returns false before
            // it raises Connected.
            Assert.False(tmpWrong.OpenPOP3("127.0.0.1", Port, "user", "wrong"));
            Assert.False(tmpConnected);
            Assert.NotNull(tmpError);
            // The TCP connection is open even though login failed, so closing still sends QUIT.
            tmpWrong.ClosePOP3();
        }
        
        [Fact]
        public void OpenPOP3_ReportsASocketFailureWithItsErrorCode()
        {
            // Port 0 lets the system pick a free port. Stopping the listener leaves that port
            // closed, so Connect is refused.
            TcpListener tmpListener = new TcpListener(IPAddress.Loopback, 0);
            tmpListener.Start();
            int tmpClosedPort = ((IPEndPoint)(tmpListener.LocalEndpoint)).Port;
            tmpListener.Stop();
            OSPOP3.Session tmpSession = new OSPOP3.Stub.Session();
            short tmpNumber = 0;
            OSPOP3.StateConstants tmpLast = OSPOP3.StateConstants.popClosed;
            tmpSession.ErrorPOP3 += (short number, ref string description) => tmpNumber = number;
            tmpSession.StateChanged += (ref OSPOP3.StateConstants state) => tmpLast = state;
            Assert.False(tmpSession.OpenPOP3("127.0.0.1", tmpClosedPort, "user", "secret"));
            // Run catches the SocketException and passes its ErrorCode, cast to short, to
            // ErrorPOP3; ConnectionRefused (10061) fits in a short.
            Assert.Equal((short)SocketError.ConnectionRefused, tmpNumber);
            // Fail always ends with SetState(popError), so that is the last state raised.
            Assert.Equal(OSPOP3.StateConstants.popError, tmpLast);
        }
        
        [Fact]
        public void GetMessageCountAndMailboxSize_MatchTheMessages()
        {
            OSPOP3.Session tmpSession = Open();
            Assert.Equal(2, tmpSession.GetMessageCount());
            // STAT gives sizes in octets; the messages are ASCII, so each string's Length equals
            // its size.
            Assert.Equal(First.Length + Second.Length, tmpSession.GetMailboxSize());
            tmpSession.ClosePOP3();
        }
        
        [Fact]
        public void GetMessageList_HasOneItemPerMessageWithItsSize()
        {
            OSPOP3.Session tmpSession = Open();
            VBA.Collection tmpList = tmpSession.GetMessageList();
            Assert.Equal(2, tmpList.Count());
            object tmpIndex = 1;
            // Items are the raw LIST lines, "number size". Index is a boxed int and starts at 1.
            Assert.Equal("1 " + First.Length, tmpList.Item(ref tmpIndex));
            tmpIndex = 2;
            Assert.Equal("2 " + Second.Length, tmpList.Item(ref tmpIndex));
            tmpSession.ClosePOP3();
        }
        
        [Fact]
        public void GetMessage_SavesTheMessageAndRemovesItWhenAsked()
        {
            OSPOP3.Session tmpSession = Open();
            Assert.Null(tmpSession.GetMessage(1).Save(this.m_File));
            Assert.Equal(First, File.ReadAllText(this.m_File));
            // RETR is followed by DELE; the count drops to 1 only once ClosePOP3 sends QUIT.
            tmpSession.GetMessage(2, true);
            tmpSession.ClosePOP3();
            Assert.Equal(1, CountInNextSession());
        }
        
        [Fact]
        public void GetMessageHeaders_SavesTheHeadersAndTheFirstLinesOnly()
        {
            OSPOP3.Session tmpSession = Open();
            tmpSession.GetMessageHeaders(1, 2).Save(this.m_File);
            // TOP 1 2 returns the headers, the blank line and only the first two body lines, with
            // CRLF added back by ReadMessage.
            Assert.Equal("From: a@example.org\r\nSubject: first\r\n\r\nline 1\r\n.line 2\r\n", File.ReadAllText(this.m_File));
            tmpSession.ClosePOP3();
        }
        
        [Fact]
        public void DeleteMessage_IsUndoneByResetSessionAndDoneByClosePOP3()
        {
            OSPOP3.Session tmpSession = Open();
            bool tmpClosed = false;
            tmpSession.Closed += () => tmpClosed = true;
            Assert.True(tmpSession.DeleteMessage(1));
            // A deleted message no longer counts within the same session.
            Assert.Equal(1, tmpSession.GetMessageCount());
            // RSET clears every deletion mark, so the count is 2 again.
            Assert.True(tmpSession.ResetSession());
            Assert.Equal(2, tmpSession.GetMessageCount());
            Assert.True(tmpSession.DeleteMessage(1));
            // Deleting a message already marked gets -ERR, so DeleteMessage returns false.
            Assert.False(tmpSession.DeleteMessage(1));
            tmpSession.ClosePOP3();
            Assert.True(tmpClosed);
            Assert.Equal(1, CountInNextSession());
        }
        
        [Fact]
        public void Events_RemovedHandlersStopAndAReplacedDescriptionIsReported()
        {
            OSPOP3.Session tmpSession = Open();
            int tmpRemovedRuns = 0;
            int tmpTwiceRuns = 0;
            string tmpError = null;
            OSPOP3.__Session_ErrorPOP3EventHandler tmpRemoved = (short number, ref string description) => tmpRemovedRuns++;
            OSPOP3.__Session_ErrorPOP3EventHandler tmpTwice = (short number, ref string description) => tmpTwiceRuns++;
            // Removing a handler that was never added must not throw. Adding it and then removing
            // it again must leave it unrun.
            tmpSession.ErrorPOP3 -= tmpRemoved;
            tmpSession.ErrorPOP3 += tmpRemoved;
            tmpSession.ErrorPOP3 += tmpTwice;
            // tmpTwice is added twice and removed once below, so one copy should still run.
            tmpSession.ErrorPOP3 += tmpTwice;
            // The description is passed by ref, and Fail reports the text the handlers leave
            // behind, so this rewrite is what reaches the stError status.
            tmpSession.ErrorPOP3 += (short number, ref string description) => description = "replaced: " + description;
            tmpSession.StatusChanged += (status, type) =>
            {
                if ((type == OSPOP3.StatusTypeConstants.stError))
                {
                    tmpError = status;
                }
            };
            tmpSession.ErrorPOP3 -= tmpRemoved;
            tmpSession.ErrorPOP3 -= tmpTwice;
            // There is no message 99, so RETR gets -ERR, Fail raises ErrorPOP3 and GetMessage
            // returns null.
            Assert.Null(tmpSession.GetMessage(99));
            Assert.Equal(0, tmpRemovedRuns);
            Assert.Equal(1, tmpTwiceRuns);
            Assert.StartsWith("replaced: ", tmpError);
            tmpSession.ClosePOP3();
        }
    }
}
