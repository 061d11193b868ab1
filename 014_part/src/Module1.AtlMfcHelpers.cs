/*
 * Low-level helpers that work on raw native memory through fixed byte offsets. They cover
 * overflow-checked addition, a linked list whose head pointer sits at offset 4 and whose nodes
 * hold a next pointer at offset 0 and data at offset 8, and durations stored as one long count.
 * They also cover a wide string whose length sits at offset 16, and two circular lists of heading
 * and page nodes. The allocators share one path: counts whose byte size cannot fit a uint go to
 * byp, zero bytes give null, 4096 bytes or more go to cyy, and smaller requests go to @new. Text
 * moves between UTF-16 buffers, UTF-8 buffers from ffk and managed strings, next to thin wrappers
 * over C stdio byte I/O.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

internal partial class Module1
{
    /// <summary>
    /// Status returned by the Add helpers when a sum does not fit; they return 0 on success.
    /// </summary>
    private const int IntsafeArithmeticOverflow = unchecked((int)0x80070216);

    /// <summary>
    /// Tests for overflow before adding, and writes *ptResult only on success, so the caller's
    /// value stays as it was on failure. With tLeft = 4294967290 and tRight = 10, MaxValue - tLeft
    /// is 5, which is less than 10, so the overflow status comes back.
    /// </summary>
    internal static unsafe int UIntAdd(uint* ptResult, uint tLeft, uint tRight)
    {
        // Subtracting from MaxValue cannot wrap, unlike computing the sum first and checking it
        // afterwards.
        if (uint.MaxValue - tLeft < tRight)
        {
            return IntsafeArithmeticOverflow;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    internal static unsafe int ULongAdd(uint* ptResult, uint tLeft, uint tRight)
    {
        if (uint.MaxValue - tLeft < tRight)
        {
            return IntsafeArithmeticOverflow;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    /// <summary>
    /// Both bounds are checked on a 64-bit sum, so neither operand can wrap during the test.
    /// int.MaxValue + 1 gives 2147483648, which is above int.MaxValue, so the overflow status comes
    /// back and *ptResult is not written.
    /// </summary>
    internal static unsafe int IntAdd(int* ptResult, int tLeft, int tRight)
    {
        if ((long)tLeft + tRight > int.MaxValue || (long)tLeft + tRight < int.MinValue)
        {
            return IntsafeArithmeticOverflow;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    internal static unsafe void DestroyAtlObject(ATL.ys* c)
    {
        ebc(c);
    }

    /// <summary>
    /// Adds nAlign - 1 and then masks off the low bits, which rounds n up to a multiple of nAlign
    /// when nAlign is a power of two. For n = 13 and nAlign = 8: 8 + 13 - 1 = 20, and 20 &amp; ~7 =
    /// 16. A value that is already aligned, such as 16, stays 16.
    /// </summary>
    internal static int AlignUp(int n, uint nAlign)
    {
        return (int)nAlign + n - 1 & ~((int)nAlign - 1);
    }

    /// <summary>
    /// Appends every element of pNewList to c in order, handing each one to edu.
    /// </summary>
    internal static unsafe void AddTailList(aam* c, aam* pNewList)
    {
        if (pNewList == null)
        {
            // A null source list raises the MFC invalid-argument exception before any field is
            // read.
            AfxThrowInvalidArgException();
        }
        // The head position is read from offset 4 of the source list, the same field
        // GetHeadPosition returns.
        __POSITION* position = *(__POSITION**)((byte*)pNewList + 4);
        while (position != null)
        {
            aam.CNode* node = (aam.CNode*)position;
            // The next position is taken from the node's first field before edu runs, so the walk
            // does not depend on what edu does with c.
            position = *(__POSITION**)position;
            // The element value lives 8 bytes into each node, the same address that GetNext
            // returns.
            edu(c, (uint*)((byte*)node + 8));
        }
    }

    /// <summary>
    /// Returns the list to its empty state by zeroing the int at offset 12 and the pointers at 16,
    /// 8 and 4, which include the head read by GetHeadPosition.
    /// </summary>
    internal static unsafe void RemoveAll(aam* c)
    {
        aam.CNode* node = *(aam.CNode**)((byte*)c + 4);
        while (node != null)
        {
            node = *(aam.CNode**)node;
        }
        *(int*)((byte*)c + 12) = 0;
        *(void**)((byte*)c + 16) = null;
        *(void**)((byte*)c + 8) = null;
        *(void**)((byte*)c + 4) = null;
        // The block pointer at offset 20 goes to fhn and is then cleared, so calling RemoveAll
        // again passes null rather than the same pointer.
        fhn(*(void**)((byte*)c + 20));
        *(void**)((byte*)c + 20) = null;
    }

    /// <summary>
    /// The chrono helpers treat both duration types as one long count at offset 0: nanoseconds for
    /// jf and milliseconds for ma.
    /// </summary>
    internal static unsafe std.chrono.jf* NanosecondsFromCount(std.chrono.jf* c, long* _Val)
    {
        *(long*)c = *_Val;
        return c;
    }

    internal static unsafe std.chrono.ma* MillisecondsFromInt(std.chrono.ma* c, int* _Val)
    {
        *(long*)c = *_Val;
        return c;
    }

    internal static unsafe std.chrono.ma* MillisecondsFromLong(std.chrono.ma* c, long* _Val)
    {
        *(long*)c = *_Val;
        return c;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqualsNull(std.ga* _Other, void* unused)
    {
        return cib(_Other);
    }

    internal static unsafe char** MaxPointer(char** _Left, char** _Right)
    {
        // Compares the two char pointers that are pointed to, and returns the address of the
        // larger. When they are equal, _Left wins.
        return *_Left >= *_Right ? _Left : _Right;
    }

    /// <summary>
    /// Dereferences the count and delegates to AllocateChars, so the same size limit and allocation
    /// split apply.
    /// </summary>
    internal static unsafe char* AllocateFromCount(std.kt* _Al, uint* _Count)
    {
        return AllocateChars(_Al, *_Count);
    }

    internal static unsafe char* UnfancyChar(char* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.xj* AddressOfXj(std.xj* _Val)
    {
        return _Val;
    }

    internal static unsafe std.dl* ForwardDl(std.dl* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.kt* ForwardAllocator(std.kt* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ie* AddressOfIe(std.ie* _Val)
    {
        return _Val;
    }

    internal static unsafe char* AddressOfChar(char* _Val)
    {
        return _Val;
    }

    internal static unsafe std.kh* AddressOfStringVal(std.kh* _Val)
    {
        return _Val;
    }

    internal static unsafe void ConstructCharPointer(char** _Obj, char** c)
    {
        *_Obj = *c;
    }

    internal static unsafe std.hw* ForwardHw(std.hw* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void DestroyCharPointer(char** _Obj)
    {
    }

    internal static unsafe std.jo* ForwardJo(std.jo* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void DestroyRestoredTabInfo(CMFCRestoredTabInfo* c)
    {
        fgf((ATL.vq*)c);
    }

    /// <summary>
    /// Hands the stored facet pointer to the caller and clears the holder, so the holder no longer
    /// refers to it. Calling it twice gives null the second time.
    /// </summary>
    internal static unsafe std._Facet_base* ReleaseFacet(std.mt* c)
    {
        std._Facet_base* facet = *(std._Facet_base**)c;
        *(std._Facet_base**)c = null;
        return facet;
    }

    internal static unsafe std.xk* ResetXk(std.xk* c)
    {
        *(int*)((byte*)c + 36) = 0;
        return c;
    }

    /// <summary>
    /// One less than AllocatorMaxSize, so after AllocateForCapacity adds one for the terminator,
    /// the count still passes the check in AllocateChars.
    /// </summary>
    internal static unsafe uint WStringMaxSize(std.gb* c)
    {
        return 2147483646u;
    }

    /// <summary>
    /// Allocates room for _Count UTF-16 chars. The 2147483647 limit keeps the doubling within a
    /// uint: the largest allowed count gives 4294967294 bytes.
    /// </summary>
    internal static unsafe char* AllocateChars(std.kt* c, uint _Count)
    {
        if (_Count > 2147483647u)
        {
            byp();
        }
        // Two bytes per char. For example, 2048 chars gives 4096 bytes and takes the cyy path,
        // while 2047 chars gives 4094 bytes and goes to @new.
        uint bytes = _Count << 1;
        void* buffer;
        // A zero count allocates nothing and returns null.
        if (bytes == 0u)
        {
            buffer = null;
        }
        else if (bytes >= 4096u)
        {
            buffer = cyy(bytes);
        }
        else
        {
            buffer = @new(bytes);
        }
        return (char*)buffer;
    }

    /// <summary>
    /// Moves a time point forward by adding the nanosecond duration to its long count.
    /// </summary>
    internal static unsafe std.chrono.je* AddToTimePoint(std.chrono.je* c, std.chrono.jf* _Dur)
    {
        *(long*)c = *(long*)c + *(long*)_Dur;
        return c;
    }

    internal static unsafe std.nb* GetFirstOfPair(std.na* c)
    {
        return (std.nb*)c;
    }

    internal static unsafe std.kt* GetWStringAllocator(std.gb* c)
    {
        return (std.kt*)c;
    }

    internal static unsafe uint AllocatorMaxSize(std.kt* allocator)
    {
        return 2147483647u;
    }

    internal static unsafe std.chrono.jf* AddNanoseconds(std.chrono.jf* c, std.chrono.jf* _Right)
    {
        *(long*)c = *(long*)c + *(long*)_Right;
        return c;
    }

    internal static unsafe std.kt* GetKbAllocator(std.kb* c)
    {
        return (std.kt*)c;
    }

    /// <summary>
    /// Returns null for an empty list. Callers must stop walking at null, because GetNext
    /// dereferences the position it is given.
    /// </summary>
    internal static unsafe __POSITION* GetHeadPosition(aam* c)
    {
        return *(__POSITION**)((byte*)c + 4);
    }

    /// <summary>
    /// Advances *rPosition to the node's next link and returns the address of that node's element
    /// at offset 8, so one loop both reads and steps.
    /// </summary>
    internal static unsafe uint* GetNext(aam* c, __POSITION** rPosition)
    {
        aam.CNode* node = (aam.CNode*)*rPosition;
        *rPosition = *(__POSITION**)node;
        return (uint*)((byte*)node + 8);
    }

    /// <summary>
    /// Copies nCount 32-bit elements between the buffer and the archive, chunk by chunk. A null
    /// buffer is allowed only when nCount is 0.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, uint* pElements, int nCount)
    {
        // 536870911 elements is 2147483644 bytes, so one chunk's byte count stays within the int
        // range.
        const uint MaxChunk = 536870911u;
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        // Bit 0 of the int at offset 24 of the archive selects the branch: when clear, chunks go
        // to fhf, and when set they come through fhe.
        if ((*(int*)((byte*)ar + 24) & 1) == 0)
        {
            uint remaining = (uint)nCount;
            uint* p = pElements;
            while (remaining > 0u)
            {
                // For nCount = 600000000, the first pass handles 536870911 elements and the second
                // handles the remaining 63129089.
                uint chunk = remaining >= MaxChunk ? MaxChunk : remaining;
                fhf(ar, p, chunk * 4u);
                remaining -= chunk;
                // Pointer arithmetic on uint* moves forward by chunk elements, which matches chunk
                // * 4 bytes.
                p += chunk;
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            uint* p = pElements;
            while (remaining > 0u)
            {
                uint chunk = remaining >= MaxChunk ? MaxChunk : remaining;
                uint bytes = chunk * 4u;
                // A byte count other than the one requested stops the loop and raises an archive
                // exception with cause 3.
                if (fhe(ar, p, bytes) != bytes)
                {
                    AfxThrowArchiveException(3, null);
                    return;
                }
                remaining -= chunk;
                p += chunk;
            }
        }
    }

    /// <summary>
    /// Stores the facet pointer directly, with no reference counting.
    /// </summary>
    internal static unsafe std.mt* ConstructFacetHolder(std.mt* c, std._Facet_base* _Ptr)
    {
        *(std._Facet_base**)c = _Ptr;
        return c;
    }

    internal static unsafe xg* ForwardXg(xg* _Arg)
    {
        return _Arg;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MillisecondsGreater(std.chrono.ma* _Left, std.chrono.ma* _Right)
    {
        // Greater-than expressed as a swapped less-than on the millisecond counts. Equal counts
        // give false.
        return *(long*)_Right < *(long*)_Left;
    }

    /// <summary>
    /// One millisecond is 1000000 nanoseconds, so 3 ms becomes 3000000 ns.
    /// </summary>
    internal static unsafe std.chrono.jf* NanosecondsFromMilliseconds(std.chrono.jf* c, std.chrono.ma* _Dur)
    {
        *(long*)c = *(long*)_Dur * 1000000L;
        return c;
    }

    internal static unsafe std.kt* AddressOfAllocator(std.kt* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Asks for one char more than the capacity, so the buffer has room for the terminator that
    /// SetLength and PopBack write at index length. It then restores *_Capacity, so the caller sees
    /// its value unchanged. For a capacity of 7, 8 chars (16 bytes) are allocated and *_Capacity is
    /// 7 again afterwards.
    /// </summary>
    internal static unsafe char* AllocateForCapacity(std.kt* _Al, uint* _Capacity)
    {
        *_Capacity = *_Capacity + 1u;
        char* buffer = AllocateChars(_Al, *_Capacity);
        *_Capacity = *_Capacity - 1u;
        return buffer;
    }

    internal static unsafe void StoreCharPointer(char** _Obj, char** c)
    {
        *_Obj = *c;
    }

    internal static unsafe char** ForwardCharPointerRef(char** _Val)
    {
        return _Val;
    }

    internal static unsafe char** AddressOfCharPointer(char** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.kt* UnfancyAllocator(std.kt* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Swaps in the new facet pointer and returns the previous one. Freeing the old pointer is left
    /// to the caller.
    /// </summary>
    internal static unsafe std._Facet_base* ExchangeFacet(std._Facet_base** _Val, void** _New_val)
    {
        std._Facet_base* old = *_Val;
        *_Val = (std._Facet_base*)*_New_val;
        return old;
    }

    /// <summary>
    /// Same limit and doubling as AllocateChars, without allocating. For example, 10 chars gives 20
    /// bytes.
    /// </summary>
    internal static uint CharByteCount(uint _Count)
    {
        if (_Count > 2147483647u)
        {
            byp();
        }
        return _Count << 1;
    }

    /// <summary>
    /// Transfers ownership of the stored pointer to the caller and leaves the holder null.
    /// </summary>
    internal static unsafe std.abf* ReleaseAbf(std.abe* c)
    {
        std.abf* ptr = *(std.abf**)c;
        *(std.abf**)c = null;
        return ptr;
    }

    internal static unsafe std.abf* GetAbf(std.abe* c)
    {
        return *(std.abf**)c;
    }

    /// <summary>
    /// Deletes the owned object as a 4-byte block only when the pointer is non-null, so an empty or
    /// released holder is left alone.
    /// </summary>
    internal static unsafe void DestroyAbe(std.abe* c)
    {
        void* ptr = *(void**)c;
        if (ptr != null)
        {
            delete(ptr, 4u);
        }
    }

    /// <summary>
    /// Deletes its own 8-byte block only when _Dealloc is true. Otherwise the call has no effect.
    /// </summary>
    internal static unsafe void DeleteAbg(std.abg* c, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete((void*)c, 8u);
        }
    }

    /// <summary>
    /// The stored callable begins 4 bytes into the object, and InvokeAbg uses that same offset.
    /// </summary>
    internal static unsafe void* GetAbgStorage(std.abg* c)
    {
        return (byte*)c + 4;
    }

    internal static unsafe void InvokeAbg(std.abg* c, std.dl* d)
    {
        dzt((xg*)((byte*)c + 4), d);
    }

    internal static unsafe long NanosecondCount(std.chrono.jf* c)
    {
        return *(long*)c;
    }

    internal static unsafe std.abi* GetAbhFirst(std.abh* c)
    {
        return (std.abi*)c;
    }

    internal static unsafe void DeleteAbf(std.abi* c, std.abf* _Ptr)
    {
        delete((void*)_Ptr, 4u);
    }

    /// <summary>
    /// The tag parameter only selects this overload. The facet pointer is copied into the first
    /// field.
    /// </summary>
    internal static unsafe std.na* ConstructNa(std.na* c, std._Zero_then_variadic_args_t tag, std._Facet_base** d)
    {
        *(std._Facet_base**)c = *d;
        return c;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCallable(xg* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MillisecondsLess(std.chrono.ma* _Left, std.chrono.ma* _Right)
    {
        return *(long*)_Left < *(long*)_Right;
    }

    /// <summary>
    /// The millisecond operand is scaled to nanoseconds first, so the subtraction is done in
    /// nanoseconds. 5000000 ns minus 2 ms gives 3000000 ns.
    /// </summary>
    internal static unsafe std.chrono.jf* SubtractMilliseconds(std.chrono.jf* c, std.chrono.jf* _Left, std.chrono.ma* _Right)
    {
        long nanoseconds = *(long*)_Right * 1000000L;
        *(long*)c = *(long*)_Left - nanoseconds;
        return c;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NanosecondsLess(std.chrono.jf* _Left, std.chrono.jf* _Right)
    {
        return *(long*)_Left < *(long*)_Right;
    }

    internal static unsafe std.chrono.jf* ConvertMillisecondsToNanoseconds(std.chrono.jf* c, std.chrono.ma* _Dur)
    {
        *(long*)c = *(long*)_Dur * 1000000L;
        return c;
    }

    internal static unsafe long MillisecondCount(std.chrono.ma* c)
    {
        return *(long*)c;
    }

    /// <summary>
    /// Moves the owned pointer from _Right into c and nulls _Right, so only one holder deletes it.
    /// Whatever c held before is overwritten, not freed.
    /// </summary>
    internal static unsafe std.abe* MoveAbe(std.abe* c, std.abe* _Right)
    {
        std.abf* ptr = *(std.abf**)_Right;
        *(std.abf**)_Right = null;
        *(std.abf**)c = ptr;
        return c;
    }

    internal static unsafe char** UnfancyCharPointer(char** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns the old pointer after storing the new one, and does not free either of them.
    /// </summary>
    internal static unsafe std.abf* ExchangeAbf(std.abf** _Val, void** _New_val)
    {
        std.abf* old = *_Val;
        *_Val = (std.abf*)*_New_val;
        return old;
    }

    internal static unsafe xg* AddressOfXg(xg* _Val)
    {
        return _Val;
    }

    internal static unsafe void InvokeXg(xg* _Obj, std.dl* _Arg1)
    {
        dzt(_Obj, _Arg1);
    }

    internal static unsafe xg* UnfancyXg(xg* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.zd* IdentityZd(std.zd* c)
    {
        return c;
    }

    internal static unsafe xg* AssignXg(xg* c, xg* other)
    {
        return c;
    }

    internal static unsafe std.abi* GetAbeDeleter(std.abe* c)
    {
        return (std.abi*)c;
    }

    internal static unsafe std._Facet_base** ForwardFacetPointer(std._Facet_base** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.chrono.jf* SubtractNanoseconds(std.chrono.jf* c, std.chrono.jf* _Left, std.chrono.jf* _Right)
    {
        *(long*)c = *(long*)_Left - *(long*)_Right;
        return c;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NanosecondsGreaterThanMilliseconds(std.chrono.jf* _Left, std.chrono.ma* _Right)
    {
        // Swaps the operands and calls the mixed-unit less-than, which keeps all comparison in
        // nanoseconds.
        return MillisecondsLessThanNanoseconds(_Right, _Left);
    }

    /// <summary>
    /// Takes ownership of _Ptr. DestroyAbe later deletes it unless it has been released or moved
    /// out first.
    /// </summary>
    internal static unsafe std.abe* ConstructAbe(std.abe* c, std.abf* _Ptr)
    {
        *(std.abf**)c = _Ptr;
        return c;
    }

    internal static unsafe std.abi* ForwardAbi(std.abi* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Only the pointer is stored. The deleter argument is not read.
    /// </summary>
    internal static unsafe std.abh* ConstructAbhWithDeleter(std.abh* c, std._One_then_variadic_args_t tag, std.abi* _Val1, std.abf** d)
    {
        *(std.abf**)c = *d;
        return c;
    }

    internal static unsafe xg* MoveXg(xg* _Arg)
    {
        return _Arg;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool MillisecondsLessThanNanoseconds(std.chrono.ma* _Left, std.chrono.jf* _Right)
    {
        // Scales the milliseconds to nanoseconds before comparing. 2 ms against 2000001 ns is
        // true, and against 2000000 ns is false.
        return *(long*)_Left * 1000000L < *(long*)_Right;
    }

    /// <summary>
    /// Integer division truncates toward zero. 2999999 ns becomes 2 ms, and -1500000 ns becomes -1
    /// ms.
    /// </summary>
    internal static unsafe std.chrono.ma* MillisecondsFromNanoseconds(std.chrono.ma* c, std.chrono.jf* _Dur)
    {
        *(long*)c = *(long*)_Dur / 1000000L;
        return c;
    }

    internal static unsafe std.abh* ConstructAbh(std.abh* c, std._Zero_then_variadic_args_t tag, std.abf** d)
    {
        *(std.abf**)c = *d;
        return c;
    }

    internal static unsafe std.abf** ForwardAbfPointer(std.abf** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.abf** AddressOfAbfPointer(std.abf** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Placement form: returns _Where unchanged and allocates nothing. The tag type only picks the
    /// overload, and the matching delete below does nothing.
    /// </summary>
    internal static unsafe void* @new(uint size, void* _Where, y.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe void delete(void* ptr, void* where, y.__clr_placement_new_t tag)
    {
    }

    internal static uint GetDefaultMode()
    {
        return 3u;
    }

    internal static unsafe void RegisterCleanup1()
    {
        // Hands the address of ekb to _atexit_m.
        _atexit_m(&ekb);
    }

    internal static unsafe void RunCleanup1()
    {
        dxl();
    }

    /// <summary>
    /// Uses WideCharToMultiByte with code page 65001 (UTF-8) twice: first with a null buffer to
    /// measure a null-terminated input, whose result counts the terminator, then again to convert
    /// into the ffk buffer.
    /// </summary>
    internal static unsafe sbyte* WCharToUTF8Char(char* wcText)
    {
        int size = WideCharToMultiByte(65001u, 0u, wcText, -1, null, 0, null, null) + 1;
        sbyte* result = (sbyte*)ffk((uint)size);
        WideCharToMultiByte(65001u, 0u, wcText, -1, result, size, null, null);
        return result;
    }

    internal static unsafe uint FindChar(std.gb* c, [MarshalAs(UnmanagedType.U2)] char _Ch, uint _Off)
    {
        // Passes the data pointer, the length stored at offset 16 and the start offset to ekn. The
        // search range is the current length, not any spare capacity.
        return ekn(flq((std.kh*)c), *(uint*)((byte*)c + 16), _Off, _Ch);
    }

    internal static unsafe uint GetLength(std.gb* c)
    {
        return *(uint*)((byte*)c + 16);
    }

    internal static unsafe char* GetData(std.gb* c)
    {
        return flq((std.kh*)c);
    }

    /// <summary>
    /// Returning early on self-assignment keeps ecb from running on c when c is also the source
    /// passed to ecc.
    /// </summary>
    internal static unsafe std.gb* AssignWString(std.gb* c, std.gb* _Right)
    {
        if (c == _Right)
        {
            return c;
        }
        ecb(c);
        ecc(c, _Right);
        return c;
    }

    /// <summary>
    /// Accepts offsets up to and including the length. For a length of 5, offset 5 passes and
    /// offset 6 calls ekm.
    /// </summary>
    internal static unsafe void CheckOffset(std.kh* c, uint _Off)
    {
        if (*(uint*)((byte*)c + 16) < _Off)
        {
            ekm();
        }
    }

    internal static unsafe std.gb* ForwardWString(std.gb* _Val)
    {
        return _Val;
    }

    internal static unsafe void SwapAllocatorsIfNeeded(std.kt* _Left, std.kt* _Right)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where, z.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Writes _C into _N consecutive chars and returns the start. When _N is 0, nothing is written.
    /// </summary>
    internal static unsafe char* wmemset(char* _S, [MarshalAs(UnmanagedType.U2)] char _C, uint _N)
    {
        char* p = _S;
        while (_N > 0u)
        {
            *p = _C;
            p++;
            _N--;
        }
        return _S;
    }

    /// <summary>
    /// The managed string constructor takes an int length, so counts above int.MaxValue are
    /// rejected with an exception instead of being cast to a negative value.
    /// </summary>
    internal static unsafe string ToManagedString(char* _src, uint _count)
    {
        if (_count > 2147483647u)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        return new string(_src, 0, (int)_count);
    }

    /// <summary>
    /// Reads the length at offset 16 and the data pointer, then builds the string with the same
    /// int.MaxValue limit as ToManagedString.
    /// </summary>
    internal static unsafe string WStringToManaged(std.gb* _from_obj)
    {
        uint count = *(uint*)((byte*)_from_obj + 16);
        char* data = flq((std.kh*)_from_obj);
        if (count > 2147483647u)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        return new string(data, 0, (int)count);
    }

    /// <summary>
    /// A null string maps to a null pointer. Otherwise the buffer from ffk has one extra byte for
    /// the terminating zero. For example, "é" encodes to 2 bytes, so 3 bytes are allocated.
    /// </summary>
    internal static unsafe sbyte* convertSystemStringToUtf8(string value)
    {
        if (value == null)
        {
            return null;
        }
        byte[] bytes = Encoding.UTF8.GetBytes(value);
        sbyte* result = (sbyte*)ffk((uint)(bytes.Length + 1));
        Marshal.Copy(bytes, 0, new IntPtr(result), bytes.Length);
        result[bytes.Length] = 0;
        return result;
    }

    /// <summary>
    /// Shrinks the length by one and writes a terminator at the new end, so the data stays
    /// null-terminated.
    /// </summary>
    internal static unsafe void PopBack(std.gb* c)
    {
        uint size = *(uint*)((byte*)c + 16) - 1u;
        *(uint*)((byte*)c + 16) = size;
        ece((std.kh*)c)[size] = '\0';
    }

    internal static unsafe char* ElementAt(std.gb* c, uint _Off)
    {
        return ece((std.kh*)c) + _Off;
    }

    /// <summary>
    /// Sets the length and writes '\0' at index _New_size. The buffer must therefore hold at least
    /// _New_size + 1 chars.
    /// </summary>
    internal static unsafe void SetLength(std.gb* c, uint _New_size)
    {
        *(uint*)((byte*)c + 16) = _New_size;
        ece((std.kh*)c)[_New_size] = '\0';
    }

    internal static unsafe char* FillChars(char* _First, uint _Count, [MarshalAs(UnmanagedType.U2)] char _Ch)
    {
        char* p = _First;
        uint remaining = _Count;
        while (remaining > 0u)
        {
            *p = _Ch;
            p++;
            remaining--;
        }
        return _First;
    }

    internal static unsafe void* @new(uint size, void* _Where, k.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe void delete(void* ptr, void* where, k.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void RegisterCleanup2()
    {
        _atexit_m(&emk);
    }

    internal static unsafe void RunCleanup2()
    {
        dxl();
    }

    internal static unsafe void* @new(uint size, void* _Where, m.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe void delete(void* ptr, void* where, m.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void RegisterCleanup3()
    {
        _atexit_m(&enz);
    }

    internal static unsafe void RunCleanup3()
    {
        dxl();
    }

    /// <summary>
    /// Stores the five caller pointers at offsets 0 to 16, 4 bytes apart. The Theme keeps these
    /// pointers, so the strings must stay valid for as long as the Theme is used.
    /// </summary>
    internal static unsafe HWUstReader.Theme* ConstructTheme(HWUstReader.Theme* c, sbyte* textColor, sbyte* backgroundColor, sbyte* sentenceHighlightColor, sbyte* wordHighlightColor, sbyte* textHighlightColor)
    {
        *(sbyte**)c = textColor;
        *(sbyte**)((byte*)c + 4) = backgroundColor;
        *(sbyte**)((byte*)c + 8) = sentenceHighlightColor;
        *(sbyte**)((byte*)c + 12) = wordHighlightColor;
        *(sbyte**)((byte*)c + 16) = textHighlightColor;
        return c;
    }

    internal static unsafe void DestroyHeadingList(std.amt* c)
    {
        TidyHeadingList(c);
    }

    /// <summary>
    /// Starts the list with a null head and a size of 0, then allocates the sentinel. Destroying
    /// through TidyHeadingList requires that this sentinel exists.
    /// </summary>
    internal static unsafe std.amt* ConstructHeadingList(std.amt* c)
    {
        *(void**)c = null;
        *(int*)((byte*)c + 4) = 0;
        AllocateHeadingSentinel(c);
        return c;
    }

    internal static unsafe void DestroyPageList(std.amu* c)
    {
        TidyPageList(c);
    }

    internal static unsafe std.amu* ConstructPageList(std.amu* c)
    {
        *(void**)c = null;
        *(int*)((byte*)c + 4) = 0;
        AllocatePageSentinel(c);
        return c;
    }

    /// <summary>
    /// Allocates one node and links both of its pointers (offsets 0 and 4) back to itself, so an
    /// empty list is a sentinel that loops to itself in both directions.
    /// </summary>
    internal static unsafe void AllocateHeadingSentinel(std.amt* c)
    {
        std.amw* head = AllocateHeadingNodes((std.amv*)c, 1u);
        *(std.amw**)head = head;
        *(std.amw**)((byte*)head + 4) = head;
        *(std.amw**)c = head;
    }

    /// <summary>
    /// eoz receives the list together with its sentinel, and then the sentinel itself is freed as a
    /// 40-byte heading node.
    /// </summary>
    internal static unsafe void TidyHeadingList(std.amt* c)
    {
        eoz((std.amv*)c, *(std.amw**)c);
        delete(*(void**)c, 40u);
    }

    internal static unsafe void AllocatePageSentinel(std.amu* c)
    {
        std.amy* head = AllocatePageNodes((std.amx*)c, 1u);
        *(std.amy**)head = head;
        *(std.amy**)((byte*)head + 4) = head;
        *(std.amy**)c = head;
    }

    /// <summary>
    /// The page list mirrors the heading list: epc runs with the sentinel, and the sentinel is then
    /// freed as a 32-byte page node.
    /// </summary>
    internal static unsafe void TidyPageList(std.amu* c)
    {
        epc((std.amx*)c, *(std.amy**)c);
        delete(*(void**)c, 32u);
    }

    internal static unsafe std.amv* GetHeadingAllocator(std.amt* c)
    {
        return (std.amv*)c;
    }

    /// <summary>
    /// 107374182 is the largest count whose size at 40 bytes per node fits in a uint: 107374182 *
    /// 40 = 4294967280. Zero, large and small sizes follow the same three paths as AllocateChars.
    /// </summary>
    internal static unsafe std.amw* AllocateHeadingNodes(std.amv* c, uint _Count)
    {
        if (_Count > 107374182u)
        {
            byp();
        }
        uint bytes = _Count * 40u;
        void* buffer;
        if (bytes == 0u)
        {
            buffer = null;
        }
        else if (bytes >= 4096u)
        {
            buffer = cyy(bytes);
        }
        else
        {
            buffer = @new(bytes);
        }
        return (std.amw*)buffer;
    }

    internal static unsafe std.amx* GetPageAllocator(std.amu* c)
    {
        return (std.amx*)c;
    }

    /// <summary>
    /// 134217727 * 32 = 4294967264, which is the largest multiple of 32 that fits in a uint. One
    /// page node is 32 bytes, so 128 of them take the cyy path.
    /// </summary>
    internal static unsafe std.amy* AllocatePageNodes(std.amx* c, uint _Count)
    {
        if (_Count > 134217727u)
        {
            byp();
        }
        uint bytes = _Count * 32u;
        void* buffer;
        if (bytes == 0u)
        {
            buffer = null;
        }
        else if (bytes >= 4096u)
        {
            buffer = cyy(bytes);
        }
        else
        {
            buffer = @new(bytes);
        }
        return (std.amy*)buffer;
    }

    internal static unsafe std.amv* GetHeadingPairAllocator(std.amz* c)
    {
        return (std.amv*)c;
    }

    internal static unsafe std.amx* GetPagePairAllocator(std.ana* c)
    {
        return (std.amx*)c;
    }

    /// <summary>
    /// Empties the pair by setting a null pointer and a size of 0. Unlike ConstructHeadingList, it
    /// allocates no sentinel.
    /// </summary>
    internal static unsafe std.amz* ConstructHeadingPair(std.amz* c, std._Zero_then_variadic_args_t tag)
    {
        *(void**)c = null;
        *(int*)((byte*)c + 4) = 0;
        return c;
    }

    internal static unsafe std.ana* ConstructPagePair(std.ana* c, std._Zero_then_variadic_args_t tag)
    {
        *(void**)c = null;
        *(int*)((byte*)c + 4) = 0;
        return c;
    }

    internal static unsafe void StoreHeadingNodePointer(std.amw** _Obj, std.amw** c)
    {
        *_Obj = *c;
    }

    internal static unsafe void DeallocateHeadingNode(std.amv* _Al, std.amw* _Ptr)
    {
        delete((void*)_Ptr, 40u);
    }

    internal static unsafe void StorePageNodePointer(std.amy** _Obj, std.amy** c)
    {
        *_Obj = *c;
    }

    internal static unsafe void DeallocatePageNode(std.amx* _Al, std.amy* _Ptr)
    {
        delete((void*)_Ptr, 32u);
    }

    /// <summary>
    /// Performs the same bound check and multiplication as AllocateHeadingNodes without allocating.
    /// For example, 3 nodes give 120 bytes.
    /// </summary>
    internal static uint HeadingNodeBytes(uint _Count)
    {
        if (_Count > 107374182u)
        {
            byp();
        }
        return _Count * 40u;
    }

    internal static uint PageNodeBytes(uint _Count)
    {
        if (_Count > 134217727u)
        {
            byp();
        }
        return _Count * 32u;
    }

    internal static unsafe std.anb* ConstructHeadingListVal(std.anb* c)
    {
        *(void**)c = null;
        *(int*)((byte*)c + 4) = 0;
        return c;
    }

    internal static unsafe std.amv* IdentityHeadingAllocator(std.amv* c)
    {
        return c;
    }

    internal static unsafe std.ane* ConstructPageListVal(std.ane* c)
    {
        *(void**)c = null;
        *(int*)((byte*)c + 4) = 0;
        return c;
    }

    internal static unsafe std.amx* IdentityPageAllocator(std.amx* c)
    {
        return c;
    }

    internal static unsafe std.amw** AddressOfHeadingNodePointer(std.amw** _Val)
    {
        return _Val;
    }

    internal static unsafe std.amw** ForwardHeadingNodePointer(std.amw** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void FreeHeadingNode(std.amv* _Al, std.amw* _Ptr)
    {
        delete((void*)_Ptr, 40u);
    }

    internal static unsafe void DestroyHeadingNodePointer(std.amw** _Obj)
    {
    }

    internal static unsafe std.amy** AddressOfPageNodePointer(std.amy** _Val)
    {
        return _Val;
    }

    internal static unsafe std.amy** ForwardPageNodePointer(std.amy** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void FreePageNode(std.amx* _Al, std.amy* _Ptr)
    {
        delete((void*)_Ptr, 32u);
    }

    internal static unsafe void DestroyPageNodePointer(std.amy** _Obj)
    {
    }

    internal static unsafe HWUstReader.HeadingInfo* AddressOfHeading(HWUstReader.HeadingInfo* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Empty: the heading element needs no cleanup here. DestroyPage below behaves the same way.
    /// </summary>
    internal static unsafe void DestroyHeading(std.amv* allocator, HWUstReader.HeadingInfo* _Ptr)
    {
    }

    internal static unsafe HWUstReader.PageInfo* AddressOfPage(HWUstReader.PageInfo* _Val)
    {
        return _Val;
    }

    internal static unsafe void DestroyPage(std.amx* allocator, HWUstReader.PageInfo* _Ptr)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where, j.__clr_placement_new_t tag)
    {
        return _Where;
    }

    internal static unsafe void delete(void* ptr, void* where, j.__clr_placement_new_t tag)
    {
    }

    internal static unsafe int CreateDirectory(char* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes)
    {
        return CreateDirectoryW(lpPathName, lpSecurityAttributes);
    }

    /// <summary>
    /// Searches only the first _N chars and returns a pointer to the first match, or null when
    /// there is none. A zero count returns null at once.
    /// </summary>
    internal static unsafe char* wmemchr(char* _S, [MarshalAs(UnmanagedType.U2)] char _C, uint _N)
    {
        for (uint i = 0u; i < _N; i++)
        {
            if (_S[i] == _C)
            {
                return _S + i;
            }
        }
        return null;
    }

    /// <summary>
    /// Compares chars as unsigned 16-bit values and returns only -1, 0 or 1. For 'a' against 'b'
    /// the result is -1.
    /// </summary>
    internal static unsafe int wmemcmp(char* _S1, char* _S2, uint _N)
    {
        for (uint i = 0u; i < _N; i++)
        {
            if (_S1[i] != _S2[i])
            {
                return _S1[i] >= _S2[i] ? 1 : -1;
            }
        }
        return 0;
    }

    internal static unsafe void RegisterCleanup4()
    {
        _atexit_m(&erk);
    }

    internal static unsafe void RunCleanup4()
    {
        dxl();
    }

    /// <summary>
    /// Layout: an int at 0, the text pointer at 4, then two doubles at 8 and 16. The text pointer
    /// is stored, not copied.
    /// </summary>
    internal static unsafe HWUstReader.PageInfo* ConstructPageInfo(HWUstReader.PageInfo* c, int position, sbyte* text, double audioLength, double relativePosition)
    {
        *(int*)c = position;
        *(sbyte**)((byte*)c + 4) = text;
        *(double*)((byte*)c + 8) = audioLength;
        *(double*)((byte*)c + 16) = relativePosition;
        return c;
    }

    /// <summary>
    /// The level int sits at 8, and the first double starts at 16, so bytes 12 to 15 go unused and
    /// the last double ends at byte 32.
    /// </summary>
    internal static unsafe HWUstReader.HeadingInfo* ConstructHeadingInfo(HWUstReader.HeadingInfo* c, int position, sbyte* name, int level, double audioLength, double relativePosition)
    {
        *(int*)c = position;
        *(sbyte**)((byte*)c + 4) = name;
        *(int*)((byte*)c + 8) = level;
        *(double*)((byte*)c + 16) = audioLength;
        *(double*)((byte*)c + 24) = relativePosition;
        return c;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StreamIsReadable(Stream* c)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StreamIsWritable(Stream* c)
    {
        return true;
    }

    internal static unsafe void StreamClose(Stream* c)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StreamSeek(Stream* c, long offset, ust_stream_Direction direction)
    {
        return false;
    }

    internal static unsafe long StreamPosition(Stream* c)
    {
        return 0L;
    }

    internal static unsafe long StreamLength(Stream* c)
    {
        return 0L;
    }

    internal static unsafe long StreamRead(Stream* c, byte* data, long len)
    {
        return 0L;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StreamWrite(Stream* c, byte* data, long len)
    {
        return false;
    }

    /// <summary>
    /// Passes the buffer pointer at offset 8 to ffp, then clears it and the long at offset 12. A
    /// second reset therefore passes null.
    /// </summary>
    internal static unsafe void ResetBuffer(BufferWriteStream* c)
    {
        ffp(*(void**)((byte*)c + 8));
        *(void**)((byte*)c + 8) = null;
        *(long*)((byte*)c + 12) = 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReadByte(sbyte* _Byte, _iobuf* _File)
    {
        // fgetc returns EOF (-1) at end of file or on error, which is reported as false without
        // touching *_Byte.
        int value = fgetc(_File);
        if (value == -1)
        {
            return false;
        }
        *_Byte = (sbyte)value;
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool WriteByte(sbyte _Byte, _iobuf* _File)
    {
        // fputc returns EOF on failure, so any other return counts as success.
        return fputc(_Byte, _File) != -1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool UngetByte(sbyte* _Byte, _iobuf* _File)
    {
        // Casting to byte keeps the pushed value in the range 0 to 255. A byte of -1 (0xFF) is
        // passed as 255 rather than colliding with EOF, which ungetc does not push back.
        return ungetc((byte)*_Byte, _File) != -1;
    }

    internal static unsafe void SetStateDefault([MarshalAs(UnmanagedType.U1)] bool state)
    {
        // Passes 0 and the given flag to ess.
        ess(0, state);
    }
}
