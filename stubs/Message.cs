// Stand-in for the POP3 client COM component, which can't run here (there is no COM under Mono):
// a message as GetMessage and GetMessageHeaders hand it out.
using System;
using System.IO;

namespace OSPOP3.Stub
{
    
    /// <summary>
    /// Holds the text of a message, or of its headers, as the server sent it.
    /// </summary>
    public class Message : OSPOP3.Message
    {
        
        private readonly string m_Text;
        
        internal Message(string text)
        {
            this.m_Text = text;
        }
        
        /// <summary>
        /// Writes the text to FILE_Name, byte for byte as it came, and returns an empty Variant.
        /// </summary>
        public object Save(string FILE_Name)
        {
            File.WriteAllText(FILE_Name, this.m_Text, OSPOP3.Stub.Session.Latin1);
            return null;
        }
        
        /// <summary>
        /// This only reserves a COM slot. C# skips _VtblGap members of an interface, but the runtime
        /// binds the slot to this public virtual method of the same name.
        /// </summary>
        public virtual void _VtblGap8_2()
        {
            throw new NotSupportedException();
        }
        
        public virtual void _VtblGap11_3()
        {
            throw new NotSupportedException();
        }
        
        public virtual void _VtblGap14_1()
        {
            throw new NotSupportedException();
        }
    }
}
