/*
 * Declares, in one part of the Module1 class, a group of static fields held at fixed addresses and
 * a long list of extern entry points into native code. The entry points cover Win32 and COM calls,
 * C runtime memory and stdio routines, C++ standard library stream, locale, thread and exception
 * helpers, ATL and MFC helpers, GDI+ calls, and a family of ust_reader_ and ust_stream_ functions.
 * The ust_ functions pass indices and counts as uint and text as raw sbyte pointers. No method
 * here has a managed body, so each call crosses into unmanaged code, and callers must hand over
 * valid native pointers and keep the memory behind them alive. ThisCall declarations take the
 * native object as their first parameter, and U1 and U2 markings fix the width of bool and char
 * values at the boundary.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps this static at one address for as long as the application domain
    /// lives, so a pointer to it held by native code stays valid when the garbage collector moves
    /// other data. The field holds a b.Progress value, and progressValueA, declared next, is pinned
    /// the same way.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress progressA;
    /// <summary>
    /// An int pinned at a fixed address next to progressA in declaration order. Native code can
    /// write through a stored pointer to it, so managed readers may see it change without any
    /// managed assignment.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int progressValueA;
    /// <summary>
    /// A second b.Progress static, pinned like progressA. The A, B, C and D fields are declared as
    /// separate statics, so each has its own fixed address and none shares storage with another.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress progressB;
    /// <summary>
    /// The int that pairs with progressB in the same way progressValueA pairs with progressA. It is
    /// pinned so its address can be given to native code.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int progressValueB;
    /// <summary>
    /// A third pinned b.Progress static. Unlike A and B, it has no int value field declared after
    /// it; the field that follows is a bool.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress progressC;
    /// <summary>
    /// A bool held at a fixed address. A managed bool occupies one byte, so native code that writes
    /// to this address must write exactly one byte to keep the value well formed.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool progressFlag;
    /// <summary>
    /// The fourth pinned b.Progress static. It follows the same fixed-address rule as the other
    /// three progress fields.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static b.Progress progressD;
    /// <summary>
    /// Typed as a pointer into an array of parameterless function pointers that use the managed
    /// calling convention. The runtime does not track what it points at, so whoever fills the array
    /// must keep it alive and release it. __onexitbegin_app_domain and __exit_list_size_app_domain
    /// use the same element and count types.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// An untyped native pointer kept at a fixed address. The garbage collector never follows void
    /// pointers, so the memory it refers to is never kept alive or moved on its behalf.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* nativePointer;
    /// <summary>
    /// An int pinned at a fixed address, so native code can hold its address across calls.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int nativeValue;
    /// <summary>
    /// An unsigned count stored next to the two exit-list pointer fields. As a uint it cannot go
    /// negative, and arithmetic that subtracts past zero wraps to a large value instead.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// The start pointer of the array of parameterless function pointers that
    /// __onexitend_app_domain shares a type with. Walking the array means reading
    /// delegate*&lt;void&gt; entries one pointer-size apart from this address.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Reverses EncodePointer within the same process: handing back a value EncodePointer produced
    /// returns the original pointer. The ReliabilityContract promises constrained execution regions
    /// that the call succeeds and leaves state intact, so it may appear inside cleanup code that
    /// must not fail. The three security and reliability attributes are given in a different order
    /// than on EncodePointer; attribute order has no effect.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [System.Security.SecurityCritical()]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    public static unsafe extern void* DecodePointer(void* _Ptr);
    
    /// <summary>
    /// Transforms a pointer with a process-specific value so that only DecodePointer in the same
    /// process recovers the original. A stored encoded value must go through DecodePointer before
    /// it is called or dereferenced. SuppressUnmanagedCodeSecurity removes the per-call stack walk
    /// for unmanaged-code permission.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [System.Security.SecurityCritical()]
    public static unsafe extern void* EncodePointer(void* _Ptr);
    
    
    /// <summary>
    /// The C runtime's invalid-parameter report routine in its non-returning form. Code that calls
    /// it should not expect execution to continue after the call. Cdecl means the caller clears the
    /// stack, which matches how C runtime functions are exported.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _invalid_parameter_noinfo_noreturn();
    
    /// <summary>
    /// Detaches a native thread handle so its resources are released when the thread ends, without
    /// a join. The result is a _Thrd_result code, not an exception, so the caller must inspect it
    /// to learn of failure.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern _Thrd_result _Thrd_detach(_Thrd_t p0);
    
    /// <summary>
    /// Converts UTF-16 text to a multibyte code page. The arguments are the code page, flags, the
    /// source, the source length (-1 for a null-terminated source), the destination, its size in
    /// bytes, a default character, and a flag that is set when that default was used. With a
    /// destination size of 0 it writes nothing and returns the byte count needed, so callers often
    /// call it twice: once to size the buffer, then to convert.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);
    
    /// <summary>
    /// Reports how many bytes of storage the native exception registration routines expect. The
    /// caller allocates that much and passes it to __CxxRegisterExceptionObject, so the size has to
    /// be queried before registering.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int __CxxQueryExceptionSize();
    
    /// <summary>
    /// Raises a native C++ exception from an object pointer and its throw description. The call
    /// does not return normally; control leaves through native exception unwinding, which the
    /// runtime surfaces on the managed side as an exception.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
    
    /// <summary>
    /// Native array allocation taking a byte count as a 32-bit uint. There is no DllImport here;
    /// MethodImplOptions.Unmanaged marks the body as native code, and PreserveSig keeps the
    /// signature exactly as declared. Memory from it pairs with the DeleteArray declarations.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* NewArray(uint p0);
    
    /// <summary>
    /// Checks whether the exception described by the pointer is a rethrow of one already in flight.
    /// The int result lets the cleanup path avoid destroying an exception object that is still in
    /// use.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);
    
    /// <summary>
    /// Undoes __CxxRegisterExceptionObject for the storage block passed in. The int argument
    /// carries the rethrow state so that an object being rethrown is not destroyed twice. Each
    /// register call must be matched by exactly one unregister.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);
    
    /// <summary>
    /// Decides whether a native C++ exception matches a catch clause, given the exception, the type
    /// to match, flags and a copy target. The int result tells the filter whether to handle the
    /// exception or keep searching outward.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
    
    /// <summary>
    /// Releases the reference held by a std::exception_ptr stored at the address. After this call
    /// the storage must not be read as an exception_ptr until something writes it again, for
    /// example __ExceptionPtrCopy.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void __ExceptionPtrDestroy(void* p0);
    
    /// <summary>
    /// Sized native delete: the uint must equal the byte count the block was allocated with. This
    /// overload shares its name with the one-argument delete further down; the compiler picks
    /// between them by argument count.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void delete(void* p0, uint p1);
    
    /// <summary>
    /// Copies the message storage of one std::exception data block into another. The destination
    /// owns its own copy afterwards, so each block is released separately with
    /// __std_exception_destroy.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);
    
    /// <summary>
    /// Takes a narrow, null-terminated message pointer. The memory behind the pointer belongs to
    /// the caller, and the marshaller passes the address unchanged.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void ThrowLengthError(sbyte* p0);
    
    /// <summary>
    /// Takes no arguments and returns nothing, so any outcome must be signalled through native
    /// exception unwinding rather than a return code.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void ThrowBadAlloc();
    
    /// <summary>
    /// Takes a narrow message pointer in the same way ThrowLengthError does. The pointer is passed
    /// as is, so the caller must keep the text alive for the length of the call.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void ThrowOutOfRange(sbyte* p0);
    
    /// <summary>
    /// Takes an int error code and returns nothing. Cdecl matches the other C-runtime-level helpers
    /// in this list.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void ThrowSystemError(int p0);
    
    /// <summary>
    /// Copies one std::exception_ptr into the storage at the first address, taking from the second.
    /// The copy adds a reference, so both slots must later be released with __ExceptionPtrDestroy.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);
    
    /// <summary>
    /// Native scalar allocation of a byte count passed as uint. The name is escaped with @ because
    /// new is a C# keyword. Like NewArray, it is bound through MethodImplOptions.Unmanaged rather
    /// than DllImport, and blocks from it pair with the delete declarations.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* @new(uint p0);
    
    /// <summary>
    /// Destroys the timer with the given id on a window. It returns nonzero on success, and a timer
    /// that does not exist makes it return zero. The window handle travels as an HWND__ pointer, so
    /// the marshaller copies only the address.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int KillTimer(HWND__* p0, uint p1);
    
    /// <summary>
    /// Records an in-flight native exception in caller-supplied storage sized by
    /// __CxxQueryExceptionSize. The int result reports whether registration took place, which
    /// decides whether the matching unregister must run.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);
    
    /// <summary>
    /// Copies a given number of bytes from the second pointer to the first and returns the
    /// destination. Unlike memcpy, it handles overlapping ranges correctly, for example when a
    /// block is shifted within its own buffer. The count is a 32-bit uint.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);
    
    /// <summary>
    /// Sized array delete: the uint gives the byte size of the block, and the block must have come
    /// from NewArray. It is bound by the same MethodImpl flags as the scalar allocation entry
    /// points.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void DeleteArray(void* p0, uint p1);
    
    /// <summary>
    /// Unsized array delete for blocks from NewArray. With two DeleteArray overloads, the C#
    /// compiler picks by argument count, so dropping the size argument selects this one.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void DeleteArray(void* p0);
    
    /// <summary>
    /// Frees the message storage that a std::exception data block owns and resets the block. It
    /// must run once for each block filled by __std_exception_copy.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);
    
    /// <summary>
    /// Ends the process through the native C++ termination path. Nothing after the call executes,
    /// and managed finally blocks on the calling thread do not get a chance to run.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void terminate();
    
    /// <summary>
    /// Sets up a critical section with a spin count and flags before its first use. It returns
    /// nonzero on success. The section then needs DeleteCriticalSection once no thread holds it or
    /// will enter it again.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);
    
    /// <summary>
    /// Runs construction for an ATL COM module object in memory the caller provides, and returns
    /// the same address. The object must later go through TermAtlComModule and
    /// DestructAtlComModule.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe ATL.CAtlComModule* ConstructAtlComModule(ATL.CAtlComModule* p0);
    
    /// <summary>
    /// Runs the destructor of an ATL COM module object without freeing its memory. The storage
    /// itself stays the caller's to release.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void DestructAtlComModule(ATL.CAtlComModule* p0);
    
    /// <summary>
    /// Terminates an ATL COM module object's registrations. It is separate from
    /// DestructAtlComModule, so termination can happen before the object is destroyed.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void TermAtlComModule(ATL.CAtlComModule* p0);
    
    /// <summary>
    /// ThisCall on a std.locale.id object: the pointer goes in as the this argument. The uint
    /// result is that id's index, which is used to look up a facet in a locale.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint GetLocaleIdIndex(global::std.locale.id* p0);
    
    /// <summary>
    /// ThisCall on a std.gj object, taking an sbyte character. The return is marked U2 because
    /// DllImport marshals char as a one-byte ANSI value by default; U2 keeps the full 16-bit
    /// result.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U2)]
    internal static extern unsafe char WidenChar(global::std.gj* p0, sbyte p1);
    
    /// <summary>
    /// Cdecl; it takes a facet pointer-to-pointer and a locale, and returns a uint. A double
    /// pointer lets the callee write a facet address back into a slot the caller owns.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint GetWideFacetCategory(std.locale.facet** p0, std.locale* p1);
    
    /// <summary>
    /// ThisCall on a std.ios_base. The U1 return reads a one-byte native bool; the default bool
    /// marshalling expects a four-byte value and would read three bytes the callee never set.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool IosGood(std.ios_base* p0);
    
    /// <summary>
    /// ThisCall on a std.ios_base returning the int flags word. Individual formatting options are
    /// bits within this int and are tested with bitwise AND.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int IosFlags(std.ios_base* p0);
    
    /// <summary>
    /// ThisCall on a std.ios_base with no extra argument, returning a 64-bit width. It is
    /// overloaded with the two-argument IosWidth below.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe long IosWidth(std.ios_base* p0);
    
    /// <summary>
    /// ThisCall on a std.ios_base that passes a new 64-bit width and returns a long. The C#
    /// compiler chooses between the two IosWidth overloads by argument count.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe long IosWidth(std.ios_base* p0, long p1);
    
    /// <summary>
    /// ThisCall on a std.ios_base that writes a locale into the storage given as the second
    /// argument and returns that address. The caller owns the storage, so the locale copy built
    /// there must be destroyed by the caller.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.locale* IosGetLocale(std.ios_base* p0, std.locale* p1);
    
    /// <summary>
    /// ThisCall destructor for a std.hz object in caller-owned memory; the memory itself is not
    /// freed. It pairs with ConstructWideStream.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void DestructWideStream(std.hz* p0);
    
    /// <summary>
    /// ThisCall on a std.ie that writes an unsigned 32-bit value and returns the same std.ie
    /// pointer, so calls can be chained on the result. An int overload follows.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.ie* WriteNumber(std.ie* p0, uint p1);

    /// <summary>
    /// Signed counterpart of the uint WriteNumber above. Passing an int literal binds here, and
    /// passing a uint binds to the unsigned version, so a cast decides which native routine runs.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.ie* WriteNumber(std.ie* p0, int p1);

    /// <summary>
    /// ThisCall destructor for a std.ih object in place. Its storage is released separately by the
    /// caller.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void DestructWideIos(global::std.ih* p0);
    
    /// <summary>
    /// ThisCall destructor for a std.iq object without freeing its storage. It pairs with
    /// ConstructWideStreambuf.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void DestructWideStreambuf(std.iq* p0);
    
    /// <summary>
    /// ThisCall destructor for an ATL.vq object. It must run once for each object made by any
    /// ConstructAtlString overload.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void DestructAtlString(ATL.vq* p0);
    
    /// <summary>
    /// ThisCall constructor that builds an ATL.vq in the first buffer from the ATL.vq at the second
    /// address, and returns the first. Both addresses must refer to distinct storage.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe ATL.vq* ConstructAtlString(ATL.vq* p0, ATL.vq* p1);
    
    /// <summary>
    /// ThisCall default constructor for an ATL.vq in caller-provided storage. It returns the same
    /// address so a call can be used inline.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe ATL.vq* ConstructAtlString(ATL.vq* p0);
    
    /// <summary>
    /// ThisCall constructor for a std.hz in caller storage, linked to a std.iq and given an int
    /// argument. The std.iq must outlive the std.hz, since the std.hz keeps its address.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.hz* ConstructWideStream(std.hz* p0, std.iq* p1, int p2);
    
    /// <summary>
    /// ThisCall constructor for a std.ih in caller storage; it returns the same pointer.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.ih* ConstructWideIos(std.ih* p0);
    
    /// <summary>
    /// ThisCall on a std.ih returning a 16-bit char. The U2 marking keeps the full UTF-16 value
    /// instead of the one-byte ANSI default.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U2)]
    internal static extern unsafe char GetWideIosFill(std.ih* p0);
    
    /// <summary>
    /// ThisCall on a std.ih returning a std.iq pointer. The pointer is not owned by the caller;
    /// destroying it is the responsibility of whoever constructed it.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.iq* GetWideIosBuffer(std.ih* p0);
    
    /// <summary>
    /// ThisCall on a std.ih that sets an int state value. The bool parameter is marked U1, so it
    /// crosses as one byte to match a native bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void SetWideIosState(std.ih* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);
    
    /// <summary>
    /// ThisCall on a std.iq returning a char pointer. Being a raw pointer, it is not copied or
    /// freed by the marshaller.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe char* WideStreambufPutPointer(std.iq* p0);
    
    /// <summary>
    /// ThisCall on a std.iq taking three char pointers. A two-pointer overload appears further
    /// down, and the argument count picks between them.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void WideStreambufSetPut(std.iq* p0, char* p1, char* p2, char* p3);
    
    /// <summary>
    /// ThisCall on a std.iq returning a char pointer. The pointer stays valid only while the std.iq
    /// and its memory are not changed.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe char* WideStreambufPutEnd(std.iq* p0);
    
    /// <summary>
    /// ThisCall on a std.iq taking three char pointers. They refer to memory the caller must keep
    /// alive while the std.iq uses them.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void WideStreambufSetGet(std.iq* p0, char* p1, char* p2, char* p3);
    
    /// <summary>
    /// ThisCall on a std.iq with an int offset. The offset is signed, so a negative value is passed
    /// through unchanged.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void WideStreambufGetBump(std.iq* p0, int p1);
    
    /// <summary>
    /// ThisCall on a std.iq returning a char pointer, read through the same std.iq handle as the
    /// other WideStreambuf getters.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe char* WideStreambufGetBegin(std.iq* p0);
    
    /// <summary>
    /// ThisCall on a std.iq returning a char pointer. Comparing it with WideStreambufGetEnd by
    /// pointer subtraction gives a count in 16-bit chars, not in bytes.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe char* WideStreambufGetPointer(std.iq* p0);
    
    /// <summary>
    /// ThisCall on a std.iq returning a char pointer. For example, if this minus
    /// WideStreambufGetPointer is 5, five UTF-16 units separate them.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe char* WideStreambufGetEnd(std.iq* p0);
    
    /// <summary>
    /// ThisCall on a std.iq returning a char pointer. The pointer is meaningful only while the
    /// std.iq is alive.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe char* WideStreambufPutBegin(std.iq* p0);
    
    /// <summary>
    /// ThisCall on a std.ie that returns the same pointer, so a flush can be chained with
    /// WriteNumber or PutWideChar.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.ie* FlushWideStream(std.ie* p0);
    
    /// <summary>
    /// ThisCall on a std.ie with a void result. Any failure is reported through the object's state
    /// rather than a return value.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void FinishWideOutput(std.ie* p0);
    
    /// <summary>
    /// ThisCall on a std.ih returning a std.ie pointer. The pointer may be null, and callers must
    /// check it before using it.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.ie* GetWideIosTie(std.ih* p0);

    /// <summary>
    /// Two-pointer form of WideStreambufSetPut on a std.iq. The overload is chosen by argument
    /// count, so adding or removing an argument changes which native routine runs.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void WideStreambufSetPut(std.iq* p0, char* p1, char* p2);
    
    /// <summary>
    /// ThisCall constructor for a std.iq in caller storage; it returns the same address and pairs
    /// with DestructWideStreambuf.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.iq* ConstructWideStreambuf(std.iq* p0);
    
    /// <summary>
    /// ThisCall on a std.iq returning a char pointer. Like the other getters, it does not transfer
    /// ownership.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe char* WideStreambufGetNext(std.iq* p0);
    
    /// <summary>
    /// ThisCall on a std.iq that passes a 16-bit char marked U2 and returns a ushort. The ushort
    /// result is wider than any value the char parameter can send, so the result can report an
    /// outcome that is not a character.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe ushort WideStreambufPutChar(std.iq* p0, [MarshalAs(UnmanagedType.U2)] char p1);
    
    /// <summary>
    /// ThisCall on a std.ih that takes an sbyte and returns a 16-bit char marked U2, so the result
    /// is not cut down to one ANSI byte.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U2)]
    internal static extern unsafe char WidenWideIosChar(std.ih* p0, sbyte p1);
    
    /// <summary>
    /// ThisCall on a std.ie that writes one 16-bit char and returns the same std.ie for chaining.
    /// The U2 parameter marking keeps the char at two bytes.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.ie* PutWideChar(std.ie* p0, [MarshalAs(UnmanagedType.U2)] char p1);
    
    /// <summary>
    /// ThisCall on a std.iq with a char pointer and a 64-bit count; the result is also a long.
    /// Counts are in 16-bit chars, so 10 means 20 bytes of source memory.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe long WideStreambufPutText(std.iq* p0, char* p1, long p2);
    
    /// <summary>
    /// Releases a native mutex previously locked with _Mtx_lock by the same thread. The
    /// _Thrd_result return reports failure; nothing is thrown.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe _Thrd_result _Mtx_unlock(_Mtx_internal_imp_t* p0);
    
    /// <summary>
    /// Returns the raw high-resolution counter. Seconds come from dividing the difference of two
    /// readings by _Query_perf_frequency; for example, a difference of 30,000,000 at a frequency of
    /// 10,000,000 gives 3 seconds.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern long _Query_perf_counter();
    
    /// <summary>
    /// Creates a directory from an ANSI path; security attributes may be null. It returns nonzero
    /// on success, and an existing directory makes it fail with ERROR_ALREADY_EXISTS, which
    /// SetLastError lets managed code read through Marshal.GetLastWin32Error.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern int CreateDirectoryA(sbyte* p0, _SECURITY_ATTRIBUTES* p1);
    
    /// <summary>
    /// Sets a VARIANT to the empty type. It should be called on fresh VARIANT storage before
    /// passing it as a destination to VariantCopy, which releases whatever the destination held
    /// first.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern void VariantInit(tagVARIANT* p0);
    
    /// <summary>
    /// Returns the handle of the process's default heap for use with HeapAlloc, HeapReAlloc,
    /// HeapSize and HeapFree. This handle must not be passed to HeapDestroy.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern void* GetProcessHeap();
    
    /// <summary>
    /// Releases the resources of a critical section. No thread may own or be waiting on it at that
    /// point, and it cannot be entered again without reinitializing.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);
    
    /// <summary>
    /// Releases a block from malloc; passing null does nothing. Mixing it with HeapFree, delete or
    /// LocalFree on the same block corrupts the allocator that owns it.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern void free(void* p0);
    
    /// <summary>
    /// Sends a window message and waits for the window procedure to return. Message, wParam and
    /// lParam travel as 32-bit uint and int values in this declaration.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern int SendMessageW(HWND__* p0, uint p1, uint p2, int p3);
    
    /// <summary>
    /// Frees a local memory handle. It returns null on success and returns the handle again on
    /// failure, with the reason available through the saved last error.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern void* LocalFree(void* p0);
    
    /// <summary>
    /// Unregisters a window class by name and module instance. It fails while any window of that
    /// class still exists, so windows are destroyed first.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern int UnregisterClassW(char* p0, HINSTANCE__* p1);
    
    /// <summary>
    /// Destroys a heap made by HeapCreate, together with every block inside it. Blocks from that
    /// heap must not be used afterwards.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern int HeapDestroy(void* p0);
    
    /// <summary>
    /// Allocates from the given heap with flags and a 32-bit byte count. Without the
    /// exception-generating flag it returns null on failure rather than raising.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern void* HeapAlloc(void* p0, uint p1, uint p2);
    
    /// <summary>
    /// Raises an MFC archive exception from an int cause and a wide file name. Control does not
    /// come back through a normal return.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern void AfxThrowArchiveException(int p0, char* p1);
    
    /// <summary>
    /// Loads a DLL by wide path and returns its module handle, or null on failure with the reason
    /// in the saved last error. Each successful load raises the module's reference count.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern HINSTANCE__* LoadLibraryW(char* p0);
    
    /// <summary>
    /// Raises an MFC memory exception; the call does not return normally.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void AfxThrowMemoryException();
    
    /// <summary>
    /// Resizes a heap block and may move it, returning the new address. On failure it returns null
    /// and the old block is untouched, so the old pointer should not be overwritten before the
    /// result is checked.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern void* HeapReAlloc(void* p0, uint p1, void* p2, uint p3);
    
    /// <summary>
    /// Returns the byte length of a BSTR, not counting the terminator. A BSTR made by
    /// SysAllocStringByteLen with 7 bytes reports 7, whereas the character count of the same string
    /// would be 3.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern uint SysStringByteLen(char* p0);
    
    /// <summary>
    /// Sleeps the calling thread for a number of milliseconds given as a uint. It is bound through
    /// MethodImplOptions.Unmanaged rather than DllImport.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _Thrd_sleep_for(uint p0);
    
    /// <summary>
    /// Signals condition variables registered to be notified when the current thread exits. It
    /// takes no arguments, so the set acted on comes from thread-local state.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _Cnd_do_broadcast_at_thread_exit();
    
    /// <summary>
    /// Raises an MFC OLE exception carrying an HRESULT-style int. Like the other Afx raise helpers,
    /// it does not return normally.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void AfxThrowOleException(int p0);
    
    /// <summary>
    /// Allocates a BSTR of the given byte length. If the source pointer is non-null, that many
    /// bytes are copied; if it is null, the contents are left uninitialized. The result must be
    /// freed with SysFreeString.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern char* SysAllocStringByteLen(sbyte* p0, uint p1);
    
    /// <summary>
    /// Raises MFC's invalid-argument exception and does not return normally.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void AfxThrowInvalidArgException();
    
    /// <summary>
    /// Blocks until the native mutex is owned by this thread. Every successful lock needs a
    /// matching _Mtx_unlock, including on error paths.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern _Thrd_result _Mtx_lock(_Mtx_internal_imp_t* p0);
    
    /// <summary>
    /// Reads the calling thread's last Win32 error code. Managed code usually gets the saved value
    /// from Marshal.GetLastWin32Error instead, because other runtime work between calls can
    /// overwrite it.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint GetLastError();
    
    /// <summary>
    /// Writes the temp directory path as ANSI text into a buffer of the given size. It returns the
    /// length written without the terminator; if the buffer is too small, it returns the size
    /// needed; zero means failure.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern uint GetTempPathA(uint p0, sbyte* p1);

    /// <summary>
    /// Copies a VARIANT into a destination, clearing the destination first. It returns an HRESULT,
    /// and a negative value means the copy failed.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void delete(void* p0);
    
    /// <summary>
    /// Returns the size in bytes of a block on the given heap. The pointer must come from that same
    /// heap; on failure the result is the all-bits-set value of the return type.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern uint HeapSize(void* p0, uint p1, void* p2);
    
    /// <summary>
    /// Deletes a device context made by CreateDC or a similar creator. It returns nonzero on
    /// success, and it is not meant for contexts obtained through GetDC.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern int DeleteDC(HDC__* p0);
    
    /// <summary>
    /// Fills a wide buffer with a special folder path selected by a CSIDL int. The buffer must hold
    /// at least MAX_PATH characters, and the result is an HRESULT.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern int SHGetFolderPathW(HWND__* p0, int p1, void* p2, uint p3, char* p4);
    
    /// <summary>
    /// Shuts GDI+ down using the token from startup. All GDI+ objects must be deleted before this
    /// call.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void GdiplusShutdown(uint p0);
    
    /// <summary>
    /// Clones a GDI+ string format into a new object written through the double pointer. It returns
    /// Gdiplus.Status, where Ok is zero; the clone belongs to the caller and must be deleted.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern Gdiplus.Status GdipCloneStringFormat(Gdiplus.GpStringFormat* p0, Gdiplus.GpStringFormat** p1);
    
    /// <summary>
    /// Clones a GDI+ path into a new object written through the double pointer. As with
    /// GdipCloneStringFormat, the clone belongs to the caller and needs its own delete call.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern Gdiplus.Status GdipClonePath(Gdiplus.GpPath* p0, Gdiplus.GpPath** p1);
    
    /// <summary>
    /// ThisCall on an MFC CArchive that reads up to the uint byte count into the buffer and returns
    /// the number of bytes actually read. A result smaller than the request is how a short read
    /// shows up.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint ArchiveRead(global::CArchive* p0, void* p1, uint p2);
    
    /// <summary>
    /// ThisCall on a CArchive that writes the uint byte count from the buffer. It has no return
    /// value, so failures surface as raised exceptions.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void ArchiveWrite(global::CArchive* p0, void* p1, uint p2);
    
    /// <summary>
    /// ThisCall on a CArchive that reads a uint element count, the partner of ArchiveWriteCount.
    /// Reads must happen in the same order as the matching writes, or later fields decode from the
    /// wrong bytes.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint ArchiveReadCount(global::CArchive* p0);
    
    /// <summary>
    /// ThisCall on a CArchive that writes a uint element count. It pairs with ArchiveReadCount for
    /// reading the count back.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void ArchiveWriteCount(global::CArchive* p0, uint p1);
    
    /// <summary>
    /// Reports with a U1 bool whether a native exception is currently uncaught. The one-byte
    /// marshalling matches a native bool return.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsExceptionUncaught();
    
    /// <summary>
    /// Cdecl with no arguments that returns a std.locale._Locimp pointer. The pointer is not owned
    /// by the caller.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.locale._Locimp* InitLocale();
    
    /// <summary>
    /// ThisCall constructor for a std._Lockit in caller storage, taking an int lock kind. The lock
    /// it holds is released by DestructLockit on the same object, so construction and destruction
    /// must bracket the guarded work.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std._Lockit* ConstructLockit(std._Lockit* p0, int p1);
    
    /// <summary>
    /// ThisCall destructor for a std._Lockit. It must run exactly once for each ConstructLockit, or
    /// the lock stays held.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void DestructLockit(std._Lockit* p0);
    
    /// <summary>
    /// Returns the tick rate of the counter read by _Query_perf_counter, in ticks per second. The
    /// value is fixed at boot, so reading it once is enough.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern long _Query_perf_frequency();
    
    /// <summary>
    /// Releases a critical section owned by the calling thread. Each EnterCriticalSection needs one
    /// matching call, so two enters need two leaves.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);
    
    /// <summary>
    /// Sends an ANSI string to the debugger output. It does nothing visible when no debugger is
    /// attached.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern void OutputDebugStringA(sbyte* p0);
    
    /// <summary>
    /// Raises a COM error for an HRESULT int through the COM support library. It is declared with
    /// MethodImpl Unmanaged rather than DllImport.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _com_issue_error(int p0);
    
    /// <summary>
    /// Stdcall helper that takes a CPlex head pointer-to-pointer and two uint sizes and returns a
    /// CPlex pointer. The double pointer lets it link a new block at the head of the chain the
    /// caller holds.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern global::CPlex* CreatePlex(global::CPlex** p0, uint p1, uint p2);
    
    /// <summary>
    /// ThisCall on a CPlex that frees the chain starting at it. Pointers into any block of the
    /// chain are invalid afterwards.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void FreePlexChain(global::CPlex* p0);
    
    /// <summary>
    /// Takes ownership of a critical section and waits if another thread holds it. The same thread
    /// can enter again, and each enter counts toward the number of leaves needed.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);
    
    /// <summary>
    /// Frees a block on the given heap and returns nonzero on success. The block must belong to
    /// that heap, and must not be freed twice.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern int HeapFree(void* p0, uint p1, void* p2);
    
    /// <summary>
    /// ThisCall constructor for an ATL.vq in caller storage from a wide char pointer. It is the
    /// third ConstructAtlString overload; the C# compiler picks it when the second argument is a
    /// char pointer.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe ATL.vq* ConstructAtlString(ATL.vq* p0, char* p1);
    
    /// <summary>
    /// Converts multibyte text in a code page to UTF-16. A length of -1 means the source is
    /// null-terminated, and a destination size of 0 makes it return the number of UTF-16 units
    /// needed without writing anything.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);
    
    /// <summary>
    /// Converts a wide string to multibyte with a size check. It writes the converted count,
    /// including the terminator, through the first pointer and returns zero on success or an errno
    /// value; the destination size is counted in bytes.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern int wcstombs_s(uint* p0, sbyte* p1, uint p2, char* p3, uint p4);
    
    /// <summary>
    /// ThisCall on a std.codecvt_base returning a U1 bool. The one-byte marshalling matches the
    /// native bool result width.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool CodecvtAlwaysNoconv(std.codecvt_base* p0);
    
    /// <summary>
    /// ThisCall on a std.ios_base returning a one-byte bool, read with U1 in the same way as
    /// IosGood.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool IosFail(std.ios_base* p0);
    
    /// <summary>
    /// ThisCall destructor for a std.ic in caller storage. It pairs with ConstructNarrowInput and
    /// does not free the storage.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void DestructNarrowInput(std.ic* p0);
    
    /// <summary>
    /// ThisCall destructor for a std.ii in place. It pairs with ConstructNarrowIos.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void DestructNarrowIos(std.ii* p0);
    
    /// <summary>
    /// ThisCall on a std.ir that fills an sbyte buffer up to a 64-bit count and returns a long.
    /// Counts here are in bytes, since the element type is one byte wide.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe long NarrowStreambufGetText(std.ir* p0, sbyte* p1, long p2);
    
    /// <summary>
    /// ThisCall on a std.ir that takes an sbyte buffer and a 64-bit count and returns a long. The
    /// buffer stays caller-owned.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe long NarrowStreambufPutText(std.ir* p0, sbyte* p1, long p2);
    
    /// <summary>
    /// ThisCall destructor for a std.ir in place. It pairs with ConstructNarrowStreambuf.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void DestructNarrowStreambuf(std.ir* p0);
    
    /// <summary>
    /// ThisCall on an ATL.yt returning a wide char pointer. The pointer is not copied, so it is
    /// valid only while the ATL.yt object is unchanged.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe char* GetAtlStringBuffer(ATL.yt* p0);
    
    /// <summary>
    /// ThisCall on a std.ii that sets an int state value, with a bool marked U1 so it crosses as
    /// one byte.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void SetNarrowIosState(std.ii* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);
    
    /// <summary>
    /// ThisCall on a std.ir returning a 64-bit count.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe long NarrowStreambufGetAvailable(std.ir* p0);
    
    /// <summary>
    /// ThisCall on a std.ir returning an sbyte pointer. Subtracting it from another pointer of the
    /// same std.ir gives a byte distance.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* NarrowStreambufGetPointer(std.ir* p0);
    
    /// <summary>
    /// ThisCall on a std.ir with a signed int offset. Negative values pass through unchanged.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void NarrowStreambufGetBump(std.ir* p0, int p1);
    
    /// <summary>
    /// ThisCall on a std.ir returning a long count.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe long NarrowStreambufPutAvailable(std.ir* p0);
    
    /// <summary>
    /// ThisCall on a std.ir returning an sbyte pointer. For example, if this minus
    /// NarrowStreambufGetPointer is 12, twelve bytes separate the two positions.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* NarrowStreambufGetEnd(std.ir* p0);
    
    /// <summary>
    /// ThisCall on a std.ir returning an sbyte pointer that the caller does not own.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* NarrowStreambufPutPointer(std.ir* p0);
    
    /// <summary>
    /// ThisCall on a std.ir returning an sbyte pointer.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* NarrowStreambufGetBegin(std.ir* p0);
    
    /// <summary>
    /// ThisCall on a std.ir with a signed int offset, the counterpart of NarrowStreambufGetBump.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void NarrowStreambufPutBump(std.ir* p0, int p1);
    
    /// <summary>
    /// ThisCall on a std.ir returning an sbyte pointer.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* NarrowStreambufPutEnd(std.ir* p0);
    
    /// <summary>
    /// ThisCall on a std.ir returning an sbyte pointer.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* NarrowStreambufPutBegin(std.ir* p0);
    
    /// <summary>
    /// ThisCall on a std.ir returning an sbyte pointer.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* NarrowStreambufGetNext(std.ir* p0);
    
    /// <summary>
    /// ThisCall on a std.ir returning an sbyte pointer. Like the other getters, it is valid only
    /// while the std.ir is alive.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* NarrowStreambufPutNext(std.ir* p0);
    
    /// <summary>
    /// ThisCall on a std.it with a conversion state and two ranges. Each range is given by begin
    /// and end pointers plus an out pointer that receives how far conversion got. The int result is
    /// a status code, and the out pointers show where to resume.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int CodecvtIn(std.it* p0, _Mbstatet* p1, sbyte* p2, sbyte* p3, sbyte** p4, sbyte* p5, sbyte* p6, sbyte** p7);

    /// <summary>
    /// ThisCall on a std.it mirroring CodecvtIn. It has the same eight parameters: a state, a
    /// source range with an out position, and a destination range with an out position. The
    /// _Mbstatet must carry over between calls for stateful encodings.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int CodecvtOut(std.it* p0, _Mbstatet* p1, sbyte* p2, sbyte* p3, sbyte** p4, sbyte* p5, sbyte* p6, sbyte** p7);
    
    /// <summary>
    /// ThisCall constructor for a std.ic in caller storage, linked to a std.ir. It also takes a U1
    /// bool and an int, and the std.ir must outlive the std.ic.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.ic* ConstructNarrowInput(std.ic* p0, std.ir* p1, [MarshalAs(UnmanagedType.U1)] bool p2, int p3);
    
    /// <summary>
    /// ThisCall constructor for a std.ii in caller storage; it returns the same pointer.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.ii* ConstructNarrowIos(std.ii* p0);
    
    /// <summary>
    /// ThisCall on a std.ir that takes six pointer arguments: two sbyte double pointers and an int
    /// pointer, twice. Each pointer must refer to storage that outlives the std.ir, since the
    /// object keeps the addresses.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void InitNarrowStreambuf(std.ir* p0, sbyte** p1, sbyte** p2, int* p3, sbyte** p4, sbyte** p5, int* p6);

    /// <summary>
    /// One-argument InitNarrowStreambuf on a std.ir. Argument count selects this overload over the
    /// seven-argument one.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void InitNarrowStreambuf(std.ir* p0);

    /// <summary>
    /// ThisCall on a std.ir taking three sbyte pointers. The memory they refer to stays
    /// caller-owned and must outlive its use by the std.ir.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void NarrowStreambufSetGet(std.ir* p0, sbyte* p1, sbyte* p2, sbyte* p3);

    /// <summary>
    /// ThisCall on a std.it with a state and an output range whose out pointer reports how far
    /// writing reached. The int result is a status code like those of CodecvtIn and CodecvtOut.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int CodecvtUnshift(std.it* p0, _Mbstatet* p1, sbyte* p2, sbyte* p3, sbyte** p4);
    
    /// <summary>
    /// ThisCall on a std.ir that writes a locale into the second argument's storage and returns
    /// that address. The caller later destroys the locale copy.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.locale* NarrowStreambufGetLocale(std.ir* p0, std.locale* p1);
    
    /// <summary>
    /// ThisCall constructor for a std.ir in caller storage; it pairs with DestructNarrowStreambuf.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.ir* ConstructNarrowStreambuf(std.ir* p0);
    
    /// <summary>
    /// ThisCall on a std.ii taking and returning sbyte. No MarshalAs is needed, because sbyte is
    /// already one byte on both sides.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte WidenNarrowIosChar(std.ii* p0, sbyte p1);

    /// <summary>
    /// Cdecl narrow counterpart of GetWideFacetCategory, with the same facet double-pointer and
    /// locale arguments and a uint result.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint GetNarrowFacetCategory(std.locale.facet** p0, std.locale* p1);
    
    /// <summary>
    /// ThisCall on a std.iq returning a ushort, which can represent every 16-bit unit.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe ushort WideStreambufGetChar(std.iq* p0);
    
    /// <summary>
    /// ThisCall on a std.iq returning a ushort, like WideStreambufGetChar.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe ushort WideStreambufBumpChar(std.iq* p0);
    
    /// <summary>
    /// ThisCall on a std.ir returning an int rather than sbyte, leaving room for results outside
    /// the character range.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int NarrowStreambufGetChar(std.ir* p0);

    /// <summary>
    /// ThisCall on a std.ir returning an int, like NarrowStreambufGetChar.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int NarrowStreambufBumpChar(std.ir* p0);
    
    /// <summary>
    /// ThisCall on a std.ii returning a std.ir pointer that the caller does not own.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe std.ir* GetNarrowIosBuffer(std.ii* p0);
    
    /// <summary>
    /// ThisCall on a std.iq returning a ushort.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe ushort WideStreambufNextChar(std.iq* p0);
    
    /// <summary>
    /// ThisCall on a std.ir returning an int.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int NarrowStreambufNextChar(std.ir* p0);
    
    /// <summary>
    /// ThisCall on a std.ib with a U1 bool argument and a U1 bool result. Both cross as single
    /// bytes.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool NarrowStreamPrefix(std.ib* p0, [MarshalAs(UnmanagedType.U1)] bool p1);
    
    /// <summary>
    /// ThisCall on a std.ic with the same one-byte bool argument and result as NarrowStreamPrefix.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool NarrowInputPrefix(std.ic* p0, [MarshalAs(UnmanagedType.U1)] bool p1);
    
    
    
    /// <summary>
    /// Retrieves the internal buffer pointers of a C stdio stream through three out parameters: two
    /// sbyte triple pointers and an int double pointer. It returns zero on success or an errno
    /// value, and the caller's storage must be writable.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int _get_stream_buffer_pointers(_iobuf* p0, sbyte*** p1, sbyte*** p2, int** p3);
    
    /// <summary>
    /// Cdecl with no arguments, returning a double. A floating-point result comes back in a
    /// register, so no pointer marshalling is involved.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double ust_reader_meta_getAudioLength();
    
    /// <summary>
    /// Takes a uint index and returns a one-byte bool read with U1. A false result is how the
    /// native side reports not succeeding, because no exception crosses this boundary.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ust_reader_pages_navigateTo(uint p0);
    
    /// <summary>
    /// Seeks a C stdio stream with a 64-bit offset, so positions beyond 2 GB are reachable. The
    /// origin int is 0, 1 or 2 for start, current or end, and the call returns zero on success.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int _fseeki64(_iobuf* p0, long p1, int p2);
    
    /// <summary>
    /// Takes a uint index and returns a U1 bool, in the same shape as ust_reader_pages_navigateTo.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ust_reader_search_navigateTo(uint p0);
    
    /// <summary>
    /// Takes a uint and returns a one-byte bool read through U1.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ust_reader_bookmark_read(uint p0);
    
    /// <summary>
    /// Reads up to count items of a given size into the buffer. It returns the number of whole
    /// items read, so 3 items of 4 bytes from a stream holding 10 bytes return 2, and feof or
    /// ferror tells the two cases apart.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint fread(void* p0, uint p1, uint p2, _iobuf* p3);
    
    /// <summary>
    /// Cdecl, no arguments, returning a uint count. A count of zero leaves no valid index for the
    /// per-item functions that take a uint.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint ust_reader_headings_getCount();
    
    /// <summary>
    /// Takes a uint and returns a uint.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint ust_reader_bookmark_get(uint p0);
    
    /// <summary>
    /// Returns a raw sbyte pointer for a uint index. The marshaller neither copies nor frees the
    /// text, so reading it and judging its lifetime are left to the caller.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* ust_reader_search_getText(uint p0);
    
    /// <summary>
    /// Restores a stream position previously saved by fgetpos. The long pointer must carry a value
    /// obtained from that same stream, and the call returns zero on success.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int fsetpos(_iobuf* p0, long* p1);
    
    /// <summary>
    /// Takes a ust_reader_navigation_Modes value, which crosses as its underlying integer, so the
    /// enum's numbering must agree with the native side. The result is a one-byte bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ust_reader_navigation_prevOfMode(ust_reader_navigation_Modes p0);
    
    /// <summary>
    /// Builds a temp file name from a directory, a prefix and a uint. When the uint is zero, the
    /// file is also created so the name is reserved; the output buffer must hold MAX_PATH
    /// characters.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern uint GetTempFileNameW(char* p0, char* p1, uint p2, char* p3);
    
    /// <summary>
    /// Cdecl, no arguments, returning a double.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double ust_reader_audioposition_get();
    
    /// <summary>
    /// Takes a uint index and returns a double.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double ust_reader_pages_getAudioLength(uint p0);
    
    /// <summary>
    /// Takes a ust_reader_textSettings_Layouts value (passed as its integer), a one-byte bool, and
    /// an sbyte text pointer, and returns a U1 bool. The text pointer is passed as is and remains
    /// caller-owned.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool ust_reader_textSettings_setLayout(ust_reader_textSettings_Layouts p0, [MarshalAs(UnmanagedType.U1)] bool p1, sbyte* p2);
    
    /// <summary>
    /// Returns a raw sbyte pointer with no arguments. The runtime does not copy or free it, so its
    /// lifetime is decided on the native side.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* ust_reader_currenttext_getParagraph();
    
    /// <summary>
    /// Takes a uint and returns a one-byte bool through U1.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ust_reader_bookmark_write(uint p0);
    
    /// <summary>
    /// Returns a U1 bool with no arguments.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ust_reader_playback_isPlaying();
    
    /// <summary>
    /// Takes a ust_reader_textSettings_LayoutOptions value and an sbyte pointer, and returns a U1
    /// bool. The enum crosses as its integer value.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool ust_reader_textSettings_setLayoutOption(ust_reader_textSettings_LayoutOptions p0, sbyte* p1);
    
    /// <summary>
    /// Pushes one character back onto a C stdio stream so the next read returns it. Only one
    /// pushback is guaranteed; it returns the character, or EOF on failure.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int ungetc(int p0, _iobuf* p1);
    
    /// <summary>
    /// Cdecl, no arguments, returning a uint count.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint ust_reader_pages_getCount();
    
    /// <summary>
    /// Cdecl, no arguments, returning a uint.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint ust_reader_headings_getCurrent();
    
    /// <summary>
    /// Returns a raw sbyte pointer for a uint index. As with the other text getters, the marshaller
    /// takes no ownership.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* ust_reader_bookmark_getText(uint p0);
    
    /// <summary>
    /// Takes two sbyte pointers and a uint between them, and returns a U1 bool. Both pointers stay
    /// caller-owned for the length of the call.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool ust_reader_renderer_writeGUID(sbyte* p0, uint p1, sbyte* p2);
    
    /// <summary>
    /// Sets the buffering of a C stdio stream: a buffer (null lets the runtime allocate), a mode
    /// int and a 32-bit size. It must be called before any other operation on that stream, and it
    /// returns zero on success.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int setvbuf(_iobuf* p0, sbyte* p1, int p2, uint p3);
    
    /// <summary>
    /// Returns a raw sbyte pointer for a uint index, without copying or freeing.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* ust_reader_headings_getText(uint p0);
    
    /// <summary>
    /// Takes a uint index and returns a double.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double ust_reader_headings_getAudioLength(uint p0);
    
    /// <summary>
    /// Cdecl, no arguments, returning a uint. The uint values from the ust_stream_new and load
    /// functions go to ust_stream_destroyStream, which takes a uint.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint ust_stream_newWriteStream();
    
    /// <summary>
    /// Saves a C stdio stream position into the long the pointer names. The saved value is only for
    /// fsetpos on the same stream, and the call returns zero on success.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int fgetpos(_iobuf* p0, long* p1);
    
    /// <summary>
    /// Passes an sbyte pointer with no result. The pointer is handed over as is.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void ust_reader_load_setTempDir(sbyte* p0);
    
    /// <summary>
    /// Returns a raw sbyte pointer for a uint index. The caller must not free it through any
    /// allocator here.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* ust_reader_bookmark_getPageText(uint p0);
    
    /// <summary>
    /// Returns a raw sbyte pointer for a uint index, in the same shape as the other text getters.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* ust_reader_pages_getText(uint p0);
    
    /// <summary>
    /// Returns a U1 bool with no arguments.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ust_reader_playback_stop();
    
    /// <summary>
    /// Takes two sbyte pointers and returns a one-byte bool. Any failure details are read
    /// separately through the ust_reader_load_errors functions below.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool ust_reader_load(sbyte* p0, sbyte* p1);
    
    /// <summary>
    /// Takes a uint and returns a uint.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint ust_reader_search_getHeading(uint p0);
    
    /// <summary>
    /// Takes a double and returns a U1 bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ust_reader_playback_setAudioSpeed(double p0);
    
    /// <summary>
    /// Returns the address of the calling thread's errno. Writing through it changes only that
    /// thread's value, and C runtime calls overwrite it.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int* _errno();
    
    /// <summary>
    /// Writes count items of a given size from the buffer and returns the number of whole items
    /// written. A result below count means a write error.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint fwrite(void* p0, uint p1, uint p2, _iobuf* p3);
    
    /// <summary>
    /// Takes a uint and returns a U1 bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ust_reader_bookmark_remove(uint p0);
    
    /// <summary>
    /// Locks a C stdio stream for the calling thread. It must be balanced by _unlock_file, or other
    /// threads block on that stream.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void _lock_file(_iobuf* p0);
    
    /// <summary>
    /// Takes an sbyte pointer and returns a U1 bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool ust_reader_load_epub_folder(sbyte* p0);
    
    /// <summary>
    /// Releases the lock taken by _lock_file on the same stream.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void _unlock_file(_iobuf* p0);
    
    /// <summary>
    /// Takes a uint and returns a one-byte bool through U1.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ust_reader_bookmark_navigateTo(uint p0);
    
    /// <summary>
    /// Takes a uint and returns a uint.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint ust_reader_search_getPage(uint p0);
    
    /// <summary>
    /// Cdecl, no arguments, returning a ust_reader_meta_bookTypes enum value. The integer crosses
    /// unchanged, so it must match one of the enum's defined numbers to compare equal.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern ust_reader_meta_bookTypes ust_reader_meta_getBookType();
    
    /// <summary>
    /// Takes a uint and returns an int. The return is signed, unlike the uint results of the
    /// neighbouring functions.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern int ust_reader_headings_getLevel(uint p0);
    
    /// <summary>
    /// Returns a raw sbyte pointer for a uint index, without copying or freeing.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* ust_reader_load_errors_getText(uint p0);
    
    /// <summary>
    /// Takes an sbyte pointer and returns a U1 bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool ust_reader_search_exactIgnoreCase(sbyte* p0);
    
    /// <summary>
    /// Takes an sbyte pointer and returns a uint.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint ust_stream_loadFileStream(sbyte* p0);
    
    /// <summary>
    /// The C runtime's invalid-parameter report routine; this form may return to the caller, unlike
    /// _invalid_parameter_noinfo_noreturn.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _invalid_parameter_noinfo();
    
    /// <summary>
    /// Reads one byte from a C stdio stream as an int. End of file and errors both give EOF (-1),
    /// so feof or ferror tells them apart.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int fgetc(_iobuf* p0);
    
    /// <summary>
    /// Cdecl, no arguments, returning a uint count.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint ust_reader_bookmark_getCount();
    
    /// <summary>
    /// Takes a uint and returns a uint.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint ust_reader_bookmark_getUid(uint p0);
    
    /// <summary>
    /// Takes a uint and returns a U1 bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ust_stream_destroyStream(uint p0);
    
    /// <summary>
    /// Takes a ust_reader_navigation_Modes value and returns a one-byte bool. It has the same
    /// parameter shape as ust_reader_navigation_prevOfMode.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ust_reader_navigation_nextOfMode(ust_reader_navigation_Modes p0);
    
    /// <summary>
    /// Returns the attribute bits of a file or directory. INVALID_FILE_ATTRIBUTES signals failure,
    /// so that value must be checked before any bit test, or a missing path looks like a file with
    /// every attribute set.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern uint GetFileAttributesW(char* p0);
    
    /// <summary>
    /// Cdecl, no arguments, returning a uint.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint ust_stream_newReadStream();
    
    /// <summary>
    /// Wide counterpart of GetTempPathA, using the same length rules. The uint buffer size counts
    /// 16-bit chars, not bytes.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern uint GetTempPathW(uint p0, char* p1);
    
    /// <summary>
    /// Cdecl taking an sbyte pointer and two ints, and returning an _iobuf pointer. This is the
    /// same stream type that fread, fwrite, fgetc and fclose here take.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe _iobuf* OpenFile(sbyte* p0, int p1, int p2);
    
    /// <summary>
    /// Cdecl with no arguments or result, so any outcome can only be signalled by unwinding.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void ThrowBadCast();
    
    /// <summary>
    /// Flushes and closes a C stdio stream and releases it. It returns zero on success, and the
    /// pointer is invalid afterwards whatever the result.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int fclose(_iobuf* p0);
    
    /// <summary>
    /// Cdecl, no arguments, returning a double.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern double ust_reader_relativeposition_get();
    
    /// <summary>
    /// Passes an sbyte pointer with no result.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void ust_reader_load_setAppDataDir(sbyte* p0);
    
    /// <summary>
    /// Writes any buffered output of a C stdio stream to its file. It returns zero on success or
    /// EOF on error.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int fflush(_iobuf* p0);
    
    /// <summary>
    /// Cdecl, no arguments, returning a ust_reader_load_errors enum value. It crosses as its
    /// underlying integer.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern ust_reader_load_errors ust_reader_load_errors_getLatest();
    
    /// <summary>
    /// Cdecl, no arguments, returning a uint.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint ust_reader_pages_getCurrent();
    
    /// <summary>
    /// Opens or runs a file through the shell with a verb, file, parameters, directory and show
    /// command. The result is a handle-typed value that means success only when it is greater than
    /// 32.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern HINSTANCE__* ShellExecuteW(HWND__* p0, char* p1, char* p2, char* p3, char* p4, int p5);
    
    /// <summary>
    /// Cdecl, no arguments, returning a uint count. Valid indices for
    /// ust_reader_load_errors_getText range from 0 up to this count minus one, so a count of 0
    /// leaves none.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint ust_reader_load_errors_getCount();
    
    /// <summary>
    /// Takes a double and returns a U1 bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ust_reader_relativeposition_navigateTo(double p0);
    
    /// <summary>
    /// Takes two sbyte pointers and returns a U1 bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool ust_reader_load_isSupported(sbyte* p0, sbyte* p1);
    
    /// <summary>
    /// Takes an sbyte pointer and returns a uint.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe uint ust_stream_newWriteFileStream(sbyte* p0);
    
    /// <summary>
    /// Takes a ust_reader_navigation_Modes value and returns a one-byte bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ust_reader_navigation_setMode(ust_reader_navigation_Modes p0);
    
    /// <summary>
    /// Passes two sbyte pointers with no result. The marshaller does not copy them, so both must
    /// stay valid for the length of the call.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void ust_reader_license_set_account(sbyte* p0, sbyte* p1);
    
    /// <summary>
    /// Writes one byte to a C stdio stream. It returns the byte written, or EOF on error.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int fputc(int p0, _iobuf* p1);
    
    /// <summary>
    /// Takes two uint values and an sbyte pointer, and returns a U1 bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool ust_reader_bookmark_add(uint p0, uint p1, sbyte* p2);
    
    /// <summary>
    /// Takes two uint values and returns a U1 bool.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ust_reader_bookmark_compareUId(uint p0, uint p1);
    
    /// <summary>
    /// Cdecl, no arguments, returning a uint count.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern uint ust_reader_search_getCount();
    
    /// <summary>
    /// Returns a U1 bool with no arguments.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ust_reader_playback_play();
    
    /// <summary>
    /// Cdecl, no arguments, no result.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void ust_reader_free_document();
    
    /// <summary>
    /// Takes a uint and returns a one-byte bool through U1.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool ust_reader_headings_navigateTo(uint p0);
    
    /// <summary>
    /// Takes an sbyte pointer and returns a raw sbyte pointer. Neither is copied or freed by the
    /// runtime.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe sbyte* ust_reader_renderer_getUri(sbyte* p0);
    
    /// <summary>
    /// Wide-path counterpart of CreateDirectoryA, with the same rules: nonzero on success, and
    /// ERROR_ALREADY_EXISTS when the path is already there. It does not create missing parent
    /// directories.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static unsafe extern int CreateDirectoryW(char* p0, _SECURITY_ATTRIBUTES* p1);
    
    /// <summary>
    /// An exception filter used during frame unwinding. It gets the exception pointers and returns
    /// an int disposition that tells the dispatcher how to continue.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
    
    /// <summary>
    /// Returns the address of the per-thread slot for the context record of the exception currently
    /// being handled.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void** __current_exception_context();
    
    /// <summary>
    /// Returns the address of the per-thread slot for the exception record currently being handled.
    /// Reading it outside exception handling gives whatever value the slot holds at that moment.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void** __current_exception();
    
    /// <summary>
    /// Returns a void pointer with no arguments. It is bound through MethodImpl Unmanaged and
    /// PreserveSig rather than DllImport.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* _getFiberPtrId();
    
    /// <summary>
    /// Runs C runtime termination routines, such as atexit handlers and stream flushing, without
    /// ending the process.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _cexit();
    
    /// <summary>
    /// Suspends the calling thread for the given milliseconds. A value of zero gives up the rest of
    /// the time slice to other ready threads.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void Sleep(uint p0);
    
    /// <summary>
    /// Ends the process abnormally without running atexit handlers or flushing C stdio buffers, and
    /// without running managed finally blocks.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void abort();
    
    /// <summary>
    /// Sets up the C runtime's global buffer-check cookie. It has to run before any native function
    /// that checks the cookie returns; otherwise that check compares against a different value.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void __security_init_cookie();
    
    /// <summary>
    /// Waits while another thread completes guarded one-time initialization. It is used between
    /// _Init_thread_lock and _Init_thread_unlock, with the lock held.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _Init_thread_wait_v2();
    
    /// <summary>
    /// Wakes threads blocked in _Init_thread_wait_v2 once guarded initialization has finished.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _Init_thread_notify();
    
    /// <summary>
    /// Releases the lock taken by _Init_thread_lock. Every lock must be paired with an unlock on
    /// the same thread.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _Init_thread_unlock();
    
    /// <summary>
    /// Takes the runtime lock that guards one-time initialization. It pairs with
    /// _Init_thread_unlock.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern void _Init_thread_lock();

    /// <summary>
    /// Allocates a byte count passed as a 32-bit uint and returns null on failure. The block must
    /// be released with free, not with delete, HeapFree or LocalFree.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    internal static extern unsafe void* malloc(uint p0);
}
