using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace VBA
{
    
    /// <summary>
    /// This is the Collection interface of the Visual Basic runtime, which GetMessageList returns.
    /// Only the members that callers use are declared, in vtable order, and the gap keeps Count in
    /// its slot.
    /// </summary>
    [ComImport()]
    [Guid("A4C46780-499F-101B-BB78-00AA00383CBB")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface Collection
    {
        
        /// <summary>
        /// The index is a VARIANT: a 1-based position or a key. The item comes back as a VARIANT.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Item([In()] [Out()] [MarshalAs(UnmanagedType.Struct)] ref object Index);
        
        /// <summary>
        /// This reserves the slot of Add, which callers do not use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void _VtblGap1_1();
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int Count();
    }
}
