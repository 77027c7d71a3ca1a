// Stand-in for the POP3 client COM component, which can't run here (there is no COM under Mono):
// the collection that GetMessageList hands out, kept by the Visual Basic runtime's Collection.
using System;
using System.Collections.Generic;

namespace OSPOP3.Stub
{
    
    /// <summary>
    /// A VBA.Collection of strings, 1-based like the Visual Basic runtime's.
    /// </summary>
    public class Collection : VBA.Collection
    {
        
        private readonly Microsoft.VisualBasic.Collection m_Items = new Microsoft.VisualBasic.Collection();
        
        internal Collection(IEnumerable<string> items)
        {
            foreach (string item in items)
            {
                this.m_Items.Add(item);
            }
        }
        
        public object Item(ref object Index)
        {
            return this.m_Items[Index];
        }
        
        public int Count()
        {
            return this.m_Items.Count;
        }
        
        /// <summary>
        /// This only reserves a COM slot. C# skips _VtblGap members of an interface, but the runtime
        /// binds the slot to this public virtual method of the same name.
        /// </summary>
        public virtual void _VtblGap1_1()
        {
            throw new NotSupportedException();
        }
    }
}
