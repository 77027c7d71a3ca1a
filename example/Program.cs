using System;
using System.IO;

/// <summary>
/// Reads a POP3 mailbox through the library. Arguments: server, port, login, password and the file
/// that message 1 is saved to. The session is the stand-in of stubs/, created where a Windows
/// program writes new OSPOP3.Session().
/// </summary>
internal static class Program
{
    
    private static int Main(string[] args)
    {
        OSPOP3.Session tmpSession = new OSPOP3.Stub.Session();
        string tmpError = null;
        tmpSession.StatusChanged += (status, type) => Console.WriteLine(type + ": " + status);
        tmpSession.ErrorPOP3 += (short number, ref string description) => tmpError = number + " " + description;
        if (!tmpSession.OpenPOP3(args[0], int.Parse(args[1]), args[2], args[3]))
        {
            Console.Error.WriteLine("Could not open the mailbox: " + tmpError);
            return 1;
        }
        Console.WriteLine("Messages: " + tmpSession.GetMessageCount());
        Console.WriteLine("Mailbox size: " + tmpSession.GetMailboxSize());
        VBA.Collection tmpList = tmpSession.GetMessageList();
        for (object tmpIndex = 1; ((int)(tmpIndex) <= tmpList.Count()); tmpIndex = ((int)(tmpIndex) + 1))
        {
            Console.WriteLine(tmpList.Item(ref tmpIndex));
        }
        tmpSession.GetMessage(1).Save(args[4]);
        Console.WriteLine("Message 1 saved to " + args[4]);
        string tmpHeaders = Path.GetTempFileName();
        tmpSession.GetMessageHeaders(1, 2).Save(tmpHeaders);
        Console.WriteLine("Headers of message 1 with two body lines:");
        Console.Write(File.ReadAllText(tmpHeaders));
        File.Delete(tmpHeaders);
        tmpSession.ClosePOP3();
        return 0;
    }
}
