/*
 * Small static helpers over raw native pointers for the rest of Module1. Many return their
 * argument unchanged or do nothing, a group stores or exchanges pointer slots, and the rest
 * allocate, release, or forward to routines at a fixed offset inside a block. Allocation through
 * dgb turns an element count into bytes, calls byp for counts above 357913941, and uses @new for
 * small requests or the 32-byte-aligned cyy path for 4096 bytes or more. Release goes through
 * delete with a byte size fixed per block type. Blocks are read by offset: the word at offset 0
 * often holds an allocator or key pointer, and payloads start at offset 4.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
internal partial class Module1
{
    /// <summary>
    /// Returns the pointer unchanged, so a caller can route an address through a typed call without
    /// altering it; the same pass-through shape repeats for many pointer types below.
    /// </summary>
    internal unsafe static al.__l2.gr* cvs(al.__l2.gr* _Arg)
    {
        return _Arg;
    }

    internal unsafe static aq.__l2.gt* cvu(aq.__l2.gt* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ao.__l2.gu* cvw(ao.__l2.gu* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ax.__l2.gv* cvy(ax.__l2.gv* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ay.__l2.gw* cwa(ay.__l2.gw* _Arg)
    {
        return _Arg;
    }

    internal unsafe static aj.__l3.gx* cwc(aj.__l3.gx* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ae.__l2.gy* cwe(ae.__l2.gy* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ak.__l2.gz* cwg(ak.__l2.gz* _Arg)
    {
        return _Arg;
    }

    internal unsafe static at.__l2.ha* cwi(at.__l2.ha* _Arg)
    {
        return _Arg;
    }

    internal unsafe static e.__l2.hc* cwl(e.__l2.hc* _Arg)
    {
        return _Arg;
    }

    internal unsafe static e.__l2.hd* cwn(e.__l2.hd* _Arg)
    {
        return _Arg;
    }

    internal unsafe static e.__l2.he* cwp(e.__l2.he* _Arg)
    {
        return _Arg;
    }

    internal unsafe static au.__l2.hb* cwr(au.__l2.hb* _Arg)
    {
        return _Arg;
    }

    internal unsafe static af.__l5.hi* cwt(af.__l5.hi* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ag.__l12.hj* cwv(ag.__l12.hj* _Arg)
    {
        return _Arg;
    }

    internal unsafe static g.__l2.hl* cwx(g.__l2.hl* _Arg)
    {
        return _Arg;
    }

    internal unsafe static ad.__l2.hk* cwz(ad.__l2.hk* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Accepts a first/last pair and does nothing with it, so a range passed here gets no
    /// per-element action; cxd is the same for another element type.
    /// </summary>
    internal unsafe static void cxb(std.ee* _First, std.ee* _Last)
    {
    }

    internal unsafe static void cxd(std.eg* _First, std.eg* _Last)
    {
    }

    internal unsafe static ai.__l2.hm* cxf(ai.__l2.hm* _Arg)
    {
        return _Arg;
    }

    internal unsafe static uint* cxh(uint* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Does nothing with the pointer and frees nothing, unlike cxj below, which releases a 12-byte
    /// block.
    /// </summary>
    internal unsafe static void cxi(std.kn* __unnamed000, uint* _Ptr)
    {
    }

    /// <summary>
    /// Releases the block at _Ptr through delete with a fixed size of 12 bytes. _Al is not
    /// consulted, so the block must have been allocated with exactly that size.
    /// </summary>
    internal unsafe static void cxj(std.kn* _Al, std.jr* _Ptr)
    {
        void* ptr = _Ptr;
        uint bytes = 12u;
        delete(ptr, bytes);
    }

    /// <summary>
    /// Frees one 12-byte std.jt element, the size dgb uses per element, so it pairs with a
    /// single-element dgb allocation such as the one dfk makes; dif below does the same.
    /// </summary>
    internal unsafe static void cxk(std.ko* _Al, std.jt* _Ptr)
    {
        void* ptr = _Ptr;
        uint bytes = 12u;
        delete(ptr, bytes);
    }

    internal unsafe static bs.dll.ContentProvider** cxl(bs.dll.ContentProvider** _Arg)
    {
        return _Arg;
    }

    internal unsafe static void cxn(std.kp* _Al, std.jv* _Ptr)
    {
        void* ptr = _Ptr;
        uint bytes = 12u;
        delete(ptr, bytes);
    }

    internal unsafe static bs.dll.Magazine** cxo(bs.dll.Magazine** _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.kp* cxq(std.kp* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.em* cxr(std.em* _Arg)
    {
        return _Arg;
    }

    internal unsafe static bs.dll.Book** cxu(bs.dll.Book** _Val)
    {
        return _Val;
    }

    internal unsafe static void cxv(std.kr* __unnamed000, bs.dll.Book** _Ptr)
    {
    }

    internal unsafe static bs.dll.Book** cxw(bs.dll.Book** _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.kr* cxy(std.kr* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.en* cxz(std.en* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.ku* cyc(std.ku* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Raises *_Capacity by one, allocates that many elements through dnu, then lowers it again, so
    /// the caller's value is unchanged on return while the allocation gets one extra slot. For
    /// example, a capacity of 15 asks dnu for 16 and leaves 15 in place. The value is read as int,
    /// so 0xFFFFFFFF wraps to 0 before the call.
    /// </summary>
    internal unsafe static sbyte* cyd(std.ku* _Al, uint* _Capacity)
    {
        int* intPtr = (int*)_Capacity;
        *intPtr = *intPtr + 1;
        uint num = (uint)(*(int*)_Capacity);
        sbyte* sbytePtr = dnu(_Al, num);
        int* intPtr1 = (int*)_Capacity;
        *intPtr1 = *intPtr1 - 1;
        return sbytePtr;
    }

    /// <summary>
    /// Stores the pointer held in *_Bytes into *_Obj; only the slot is written, and no pointed-to
    /// memory is copied or freed.
    /// </summary>
    internal unsafe static void cye(sbyte** _Obj, sbyte** _Bytes)
    {
        *_Obj = *_Bytes;
    }

    /// <summary>
    /// Returns true only when the flag byte at offset 13 of _Bound is zero and *_Keyval is not less
    /// than the key stored at offset 16. Example: stored key 5 with key value 7 gives true, key
    /// value 3 gives false, and a nonzero flag gives false whatever the keys are.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool cyg(std.jq* __unnamed000, std.kd* _Bound, bs.dll.CallbackTypes* _Keyval)
    {
        int num;
        if (*((sbyte*)_Bound + 13) == 0 && (byte)(*_Keyval < *(bs.dll.CallbackTypes*)((byte*)_Bound + 16) ? 1 : 0) == 0)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return (byte)num != 0;
    }

    /// <summary>
    /// Fills a two-field record at _Tmp: the node pointer from *_Val1 at offset 0 and the flag from
    /// *_Val2 at offset 4. It returns _Tmp so the call can be used as a value; cym below writes the
    /// same layout.
    /// </summary>
    internal unsafe static std.mk* cyh(std.mk* _Tmp, std.kd** _Val1, bool* _Val2)
    {
        *(std.kd**)_Tmp = *_Val1;
        *(bool*)((byte*)_Tmp + 4) = *_Val2;
        return _Tmp;
    }

    internal unsafe static bs.dll.CallbackTypes* cyi(bs.dll.CallbackTypes* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the key pointer in the first word of the record and returns it; the key is
    /// referenced, not copied.
    /// </summary>
    internal unsafe static std.nn* cyj(std.nn* __unnamed000, bs.dll.CallbackTypes* __unnamed001)
    {
        *(bs.dll.CallbackTypes**)__unnamed000 = __unnamed001;
        return __unnamed000;
    }

    internal unsafe static std.fc* cyk(std.fc* __unnamed000)
    {
        return __unnamed000;
    }

    internal unsafe static std.mk* cym(std.mk* _Tmp, std.kd** _Val1, bool* _Val2)
    {
        *(std.kd**)_Tmp = *_Val1;
        *(bool*)((byte*)_Tmp + 4) = *_Val2;
        return _Tmp;
    }

    internal unsafe static std.jv** cyn(std.jv** _Val)
    {
        return _Val;
    }

    internal unsafe static std.jv** cyo(std.jv** _Arg)
    {
        return _Arg;
    }

    internal unsafe static void cyp(std.jv** _Obj)
    {
    }

    internal unsafe static std.jv** cyq(std.jv** _Arg)
    {
        return _Arg;
    }

    internal unsafe static uint* cyr(uint* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.jx** cys(std.jx** _Val)
    {
        return _Val;
    }

    internal unsafe static std.jx** cyt(std.jx** _Arg)
    {
        return _Arg;
    }

    internal unsafe static void cyu(std.jx** _Obj)
    {
    }

    internal unsafe static std.jx** cyv(std.jx** _Arg)
    {
        return _Arg;
    }

    internal unsafe static sbyte** cyw(sbyte** _Val)
    {
        return _Val;
    }

    internal unsafe static sbyte** cyx(sbyte** _Arg)
    {
        return _Arg;
    }

    internal unsafe static void* cyy(uint _Bytes)
    {
        uint num = _Bytes + 35u;
        // If adding 35 wraps past the 32-bit range, the sum is no larger than _Bytes; that is how
        // overflow is caught before byp is called.
        if (num <= _Bytes)
        {
            byp();
        }
        void* block = @new(num);
        // A null block goes to _invalid_parameter_noinfo_noreturn; the null return after it is
        // reached only if that call returns.
        if (block == null)
        {
            _invalid_parameter_noinfo_noreturn();
            return ((void*)0);
        }
        else
        {
            // Example: block 0x1004 plus 35 is 0x1027, masked to 0x1020, leaving 28 bytes in
            // front. The mask removes at most 31 of the 35 added bytes, so at least 4 bytes always
            // remain for the saved address.
            void* ptr = (void*)(((uint)block + 35u) & 4294967264u);
            *((int*)ptr - 1) = (int)block;
            return ptr;
        }
    }

    internal unsafe static bs.RequestQueue.RequestBase** cyz(bs.RequestQueue.RequestBase** _Arg)
    {
        return _Arg;
    }

    internal unsafe static std._Ref_count_base** cza(std._Ref_count_base** _Arg)
    {
        return _Arg;
    }

    internal unsafe static void czb(std.kd** _Obj)
    {
    }

    /// <summary>
    /// Passes the member at offset 8 of _Ptr to cly without freeing the block itself; czy does the
    /// same, and czx also frees when its flag bit is set.
    /// </summary>
    internal unsafe static void czc(std.le* __unnamed000, std.jm* _Ptr)
    {
        std.fw* MallocAllocator = (std.fw*)((byte*)_Ptr + 8);
        cly((std.jk*)MallocAllocator);
    }

    /// <summary>
    /// Writes *_New_val, cast from void*, into *_Val and returns the previous pointer, so the
    /// caller takes over whatever was stored before. czf, czi, dii, dij and dil repeat this
    /// exchange for other types.
    /// </summary>
    internal unsafe static std.kd* czd(std.kd** _Val, void** _New_val)
    {
        std.kd* kdPointer = *_Val;
        *_Val = (std.kd*)*_New_val;
        return kdPointer;
    }

    /// <summary>
    /// Plain slot store like cye; czg, czh, czj and czm repeat it for their element types.
    /// </summary>
    internal unsafe static void cze(std.jx** _Obj, std.jx** _Bytes)
    {
        *_Obj = *_Bytes;
    }

    internal unsafe static std.jx* czf(std.jx** _Val, std.jx** _New_val)
    {
        std.jx* jxPointer = *_Val;
        *_Val = *_New_val;
        return jxPointer;
    }

    internal unsafe static void czg(std.jx** _Obj, std.jx** _Bytes)
    {
        *_Obj = *_Bytes;
    }

    internal unsafe static void czh(std.jv** _Obj, std.jv** _Bytes)
    {
        *_Obj = *_Bytes;
    }

    internal unsafe static std.jv* czi(std.jv** _Val, std.jv** _New_val)
    {
        std.jv* jvPointer = *_Val;
        *_Val = *_New_val;
        return jvPointer;
    }

    internal unsafe static void czj(std.jv** _Obj, std.jv** _Bytes)
    {
        *_Obj = *_Bytes;
    }

    internal unsafe static bs.dll.Magazine** czk(bs.dll.Magazine** _Val)
    {
        return _Val;
    }

    internal unsafe static void czl(std.kp* __unnamed000, bs.dll.Magazine** _Ptr)
    {
    }

    internal unsafe static void czm(std.jt** _Obj, std.jt** _Bytes)
    {
        *_Obj = *_Bytes;
    }

    internal unsafe static bs.dll.ContentProvider** czn(bs.dll.ContentProvider** _Val)
    {
        return _Val;
    }

    internal unsafe static void czo(std.ko* __unnamed000, bs.dll.ContentProvider** _Ptr)
    {
    }

    /// <summary>
    /// Returns the largest int value as a fixed limit.
    /// </summary>
    internal static int czq()
    {
        return 2147483647;
    }

    /// <summary>
    /// Reports any two allocators of this type as equal by returning true without reading either
    /// one.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool czs(std.ku* _Lhs, std.ku* _Rhs)
    {
        return true;
    }

    internal unsafe static std.ke* czt(std.ke* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Converts an element count to bytes at 64 bytes each. Counts above 67108863 go to byp first,
    /// because 67108864 times 64 is 2^32 and would wrap to zero in uint arithmetic. Example: 3
    /// gives 192.
    /// </summary>
    internal static uint czu(uint _Count)
    {
        if (_Count > 67108863)
        {
            byp();
        }
        return _Count * 64u;
    }

    /// <summary>
    /// Runs cly on the member at offset 8, then frees the whole 48-byte block only when bit 0 of
    /// A_0 is set. Either way it returns the original pointer, which must not be dereferenced after
    /// the free.
    /// </summary>
    internal unsafe static void* czx(std.jm* __unnamed000, uint A_0)
    {
        std.fw* MallocAllocator = (std.fw*)((byte*)__unnamed000 + 8);
        cly((std.jk*)MallocAllocator);
        if ((A_0 & 1u) == 0u)
        {
            return __unnamed000;
        }
        else
        {
            void* ptr = __unnamed000;
            uint bytes = 48u;
            delete(ptr, bytes);
            return __unnamed000;
        }
    }

    internal unsafe static void czy(std.jm* __unnamed000)
    {
        std.fw* MallocAllocator = (std.fw*)((byte*)__unnamed000 + 8);
        cly((std.jk*)MallocAllocator);
    }

    /// <summary>
    /// Forwards to dfw, which frees the 12-byte block referenced at offset 4 when that pointer is
    /// non-null.
    /// </summary>
    internal unsafe static void daa(std.np* __unnamed000)
    {
        dfw((std.om*)__unnamed000);
    }

    /// <summary>
    /// Frees this 12-byte object only when _Dealloc is true; with false it does nothing, and the
    /// caller keeps responsibility for the memory. Every _Dealloc helper below follows the same
    /// flag rule, each with its own fixed size.
    /// </summary>
    internal unsafe static void dab(std.nq* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 12u;
            delete(ptr, bytes);
        }
    }

    /// <summary>
    /// Returns the address 4 bytes into the object, where the payload starts after the leading
    /// word; every accessor of this form below uses the same offset.
    /// </summary>
    internal unsafe static void* dac(std.nq* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    internal unsafe static void dah(std.nr* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 8u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* dai(std.nr* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    /// <summary>
    /// Hands the payload at offset 4, viewed as ad.__l2.hk, to cdz; freeing the enclosing 8-byte
    /// block is left to dah.
    /// </summary>
    internal unsafe static void dak(std.nr* __unnamed000)
    {
        cdz((ad.__l2.hk*)((byte*)__unnamed000 + 4));
    }

    internal unsafe static void dan(std.ns* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 8u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* dao(std.ns* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    /// <summary>
    /// Passes the payload at offset 4, plus a copy of the handle value read from _Val, to cea.
    /// </summary>
    internal unsafe static void daq(std.ns* __unnamed000, bs.dll.Handle* _Val)
    {
        cea((g.__l2.hl*)((byte*)__unnamed000 + 4), *_Val);
    }

    internal unsafe static void dat(std.nt* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 12u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* dau(std.nt* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    internal unsafe static void daz(std.nu* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 16u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* dba(std.nu* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    /// <summary>
    /// Runs cdt on the payload at offset 4; freeing the 16-byte block is left to daz.
    /// </summary>
    internal unsafe static void dbc(std.nu* __unnamed000)
    {
        cdt((af.__l5.hi*)((byte*)__unnamed000 + 4));
    }

    internal unsafe static void dbf(std.nv* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 12u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* dbg(std.nv* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    /// <summary>
    /// Runs cdg on the payload at offset 4; freeing the 12-byte block is left to dbf.
    /// </summary>
    internal unsafe static void dbi(std.nv* __unnamed000)
    {
        cdg((au.__l2.hb*)((byte*)__unnamed000 + 4));
    }

    internal unsafe static void dbl(std.nw* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 8u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* dbm(std.nw* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    /// <summary>
    /// Reads the int stored at offset 4 and calls cab with it and the id; the third argument is
    /// ignored.
    /// </summary>
    internal unsafe static void dbo(std.nw* __unnamed000, uint* _Id, e.__l2.__Data* __unnamed002)
    {
        cab(*(int*)((byte*)__unnamed000 + 4), *_Id);
    }

    internal unsafe static void dbr(std.nx* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 8u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* dbs(std.nx* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    /// <summary>
    /// Forwards the payload at offset 4, the dereferenced id, module and window handles, and the
    /// data pointer as given to cdk.
    /// </summary>
    internal unsafe static void dbu(std.nx* __unnamed000, uint* _Id, bs.dll.Handle* _Mod, bs.dll.Handle* _Wnd, e.__l2.__Data* __unnamed005)
    {
        cdk((e.__l2.hd*)((byte*)__unnamed000 + 4), *_Id, *_Mod, *_Wnd, __unnamed005);
    }

    internal unsafe static void dbx(std.ny* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 8u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* dby(std.ny* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    internal unsafe static void dcd(std.nz* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 12u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* dce(std.nz* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    internal unsafe static void dcj(std.oa* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 12u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* dck(std.oa* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    internal unsafe static void dcp(std.ob* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 12u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* dcq(std.ob* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    internal unsafe static void dcv(std.oc* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 20u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* dcw(std.oc* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    /// <summary>
    /// Runs ccm on the payload at offset 4; the 20-byte block itself is freed by dcv.
    /// </summary>
    internal unsafe static void dcy(std.oc* __unnamed000)
    {
        ccm((aj.__l3.gx*)((byte*)__unnamed000 + 4));
    }

    internal unsafe static void* ddc(std.od* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    /// <summary>
    /// Runs cch on the payload at offset 4 and frees nothing.
    /// </summary>
    internal unsafe static void dde(std.od* __unnamed000)
    {
        cch((ay.__l2.gw*)((byte*)__unnamed000 + 4));
    }

    internal unsafe static void ddh(std.oe* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 20u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* ddi(std.oe* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    /// <summary>
    /// Runs cce on the payload at offset 4; the 20-byte block itself is freed by ddh.
    /// </summary>
    internal unsafe static void ddk(std.oe* __unnamed000)
    {
        cce((ax.__l2.gv*)((byte*)__unnamed000 + 4));
    }

    internal unsafe static void ddn(std.of* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 12u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* ddo(std.of* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    internal unsafe static void ddt(std.og* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 8u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* ddu(std.og* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    internal unsafe static void ddz(std.oh* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 12u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* dea(std.oh* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    internal unsafe static void def(std.oi* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 8u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* deg(std.oi* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    internal unsafe static void del(std.oj* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 32u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* dem(std.oj* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    /// <summary>
    /// Runs cbl on the payload at offset 4; the 32-byte block itself is freed by del.
    /// </summary>
    internal unsafe static void deo(std.oj* __unnamed000)
    {
        cbl((az.__l2.gp*)((byte*)__unnamed000 + 4));
    }

    internal unsafe static void der(std.ok* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 8u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* des(std.ok* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    /// <summary>
    /// Runs cbh on the payload at offset 4; the 8-byte block itself is freed by der.
    /// </summary>
    internal unsafe static void deu(std.ok* __unnamed000)
    {
        cbh((am.__l2.go*)((byte*)__unnamed000 + 4));
    }

    internal unsafe static void dex(std.ol* __unnamed000, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            void* ptr = __unnamed000;
            uint bytes = 8u;
            delete(ptr, bytes);
        }
    }

    internal unsafe static void* dey(std.ol* __unnamed000)
    {
        return (byte*)__unnamed000 + 4;
    }

    /// <summary>
    /// Passes the payload at offset 4 and the values read from the three argument pointers to caw;
    /// the pointers themselves are not kept.
    /// </summary>
    internal unsafe static void dfa(std.ol* __unnamed000, int* __unnamed001, bs.dll.CallbackTypes* _Id, bs.dll.Handle* _CallbackHandle)
    {
        caw((ba.__l2.gl*)((byte*)__unnamed000 + 4), *__unnamed001, *_Id, *_CallbackHandle);
    }

    /// <summary>
    /// Clears the slot at offset 4 first, then fills it with one node from cnt using the allocator
    /// stored at offset 0. If cnt does not return, the slot is left null rather than holding a
    /// stale pointer.
    /// </summary>
    internal unsafe static void dfe(std.mx* __unnamed000)
    {
        *(std.jx**)((byte*)__unnamed000 + 4) = null;
        *(std.jx**)((byte*)__unnamed000 + 4) = cnt(*(std.kr**)__unnamed000, 1u);
    }

    /// <summary>
    /// Takes the pointer out of the slot at offset 4 and nulls the slot, so the caller now owns the
    /// node and the holder no longer refers to it.
    /// </summary>
    internal unsafe static std.jx* dff(std.mx* __unnamed000)
    {
        std.jx* num = *(std.jx**)((byte*)__unnamed000 + 4);
        *(std.jx**)((byte*)__unnamed000 + 4) = null;
        return num;
    }

    /// <summary>
    /// Initializes the holder with the allocator pointer at offset 0 and an empty slot at offset 4.
    /// dfe then fills the slot, and dff hands it to the caller.
    /// </summary>
    internal unsafe static std.mx* dfg(std.mx* __unnamed000, std.kr* _Al_)
    {
        *(std.kr**)__unnamed000 = _Al_;
        *(std.jx**)((byte*)__unnamed000 + 4) = null;
        return __unnamed000;
    }

    /// <summary>
    /// Same clear-then-allocate pattern as dfe for std.jv nodes from cnp; dfi and dfj are the
    /// matching take and init helpers.
    /// </summary>
    internal unsafe static void dfh(std.my* __unnamed000)
    {
        *(std.jv**)((byte*)__unnamed000 + 4) = null;
        *(std.jv**)((byte*)__unnamed000 + 4) = cnp(*(std.kp**)__unnamed000, 1u);
    }

    internal unsafe static std.jv* dfi(std.my* __unnamed000)
    {
        std.jv* num = *(std.jv**)((byte*)__unnamed000 + 4);
        *(std.jv**)((byte*)__unnamed000 + 4) = null;
        return num;
    }

    internal unsafe static std.my* dfj(std.my* __unnamed000, std.kp* _Al_)
    {
        *(std.kp**)__unnamed000 = _Al_;
        *(std.jv**)((byte*)__unnamed000 + 4) = null;
        return __unnamed000;
    }

    /// <summary>
    /// Same pattern using dgb with a count of 1, so the slot receives a 12-byte std.jt block that
    /// cxk or dif can free.
    /// </summary>
    internal unsafe static void dfk(std.mz* __unnamed000)
    {
        *(std.jt**)((byte*)__unnamed000 + 4) = null;
        *(std.jt**)((byte*)__unnamed000 + 4) = dgb(*(std.ko**)__unnamed000, 1u);
    }

    internal unsafe static std.mz* dfl(std.mz* __unnamed000, std.ko* _Al_)
    {
        *(std.ko**)__unnamed000 = _Al_;
        *(std.jt**)((byte*)__unnamed000 + 4) = null;
        return __unnamed000;
    }

    /// <summary>
    /// Zeroes the int at offset 36 and ignores A_0; no other field of the object is written.
    /// </summary>
    internal unsafe static std.hg* cfn(std.hg* __unnamed000, void* A_0)
    {
        *(int*)((byte*)__unnamed000 + 36) = 0;
        return __unnamed000;
    }

    /// <summary>
    /// Returns 357913941 as the maximum element count. This is the largest count whose product with
    /// 12 fits in 32 bits (357913941 times 12 is 4294967292), which matches the limit dgb checks;
    /// dga returns the same value.
    /// </summary>
    internal unsafe static uint dfq(std.ja* __unnamed000)
    {
        return 357913941u;
    }

    /// <summary>
    /// Compares two callback ids with the built-in less-than on their values; cyg applies the same
    /// ordering to the key at offset 16 of a node.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dfs(std.lf* __unnamed000, bs.dll.CallbackTypes* __unnamed001, bs.dll.CallbackTypes* __unnamed002)
    {
        return (byte)(*__unnamed001 < *__unnamed002 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Reinterprets the pointer as the comparator type without adjusting the address, so the
    /// comparator is taken to start at the object's first byte.
    /// </summary>
    internal unsafe static std.lf* dft(std.jq* __unnamed000)
    {
        return (std.lf*)__unnamed000;
    }

    /// <summary>
    /// Frees the 12-byte block referenced at offset 4 and skips the call when that pointer is null;
    /// the slot itself is not cleared afterward.
    /// </summary>
    internal unsafe static void dfw(std.om* __unnamed000)
    {
        void* ptr = *(void**)((byte*)__unnamed000 + 4);
        if (ptr != null)
        {
            uint bytes = 12u;
            delete(ptr, bytes);
        }
    }

    /// <summary>
    /// Same clear-then-allocate pattern, taking one std.jm from cug with the allocator stored at
    /// offset 0.
    /// </summary>
    internal unsafe static void dfx(std.mn* __unnamed000)
    {
        *(std.jm**)((byte*)__unnamed000 + 4) = null;
        *(std.jm**)((byte*)__unnamed000 + 4) = cug(*(std.le**)__unnamed000, 1u);
    }

    internal unsafe static std.mn* dfy(std.mn* __unnamed000, std.le* _Al_)
    {
        *(std.le**)__unnamed000 = _Al_;
        *(std.jm**)((byte*)__unnamed000 + 4) = null;
        return __unnamed000;
    }

    internal unsafe static std.kn* fks(std.ja* __unnamed000)
    {
        return (std.kn*)__unnamed000;
    }

    internal unsafe static uint dga(std.kn* __unnamed000)
    {
        return 357913941u;
    }

    internal unsafe static std.jt* dgb(std.ko* __unnamed000, uint _Count)
    {
        if (_Count > 357913941u)
        {
            byp();
        }
        uint num = _Count * 12u;
        void* ptr;
        // A count of zero gives null with no allocation, and sizes under 4096 bytes use @new
        // directly. Example: a count of 1 is 12 bytes from @new, while a count of 400 is 4800
        // bytes and goes through cyy for 32-byte alignment.
        if (num == 0u)
        {
            ptr = ((void*)0);
        }
        else if (num < 4096u)
        {
            ptr = @new(num);
        }
        else
        {
            ptr = cyy(num);
        }
        return (std.jt*)ptr;
    }

    internal unsafe static std.lf* dgc(std.ml* __unnamed000)
    {
        return (std.lf*)__unnamed000;
    }

    internal unsafe static std.kn* flc(std.lk* __unnamed000)
    {
        return (std.kn*)__unnamed000;
    }

    internal unsafe static std.dq* dgg(std.dq* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.hv* dgh(std.hv* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns true without looking at the argument; each of these constant-true checks through dic
    /// has the same behavior.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dgj(ba.__l2.gl* _Arg)
    {
        return true;
    }

    internal unsafe static std.hv* dgl(std.hv* _Arg)
    {
        return _Arg;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dgm(am.__l2.go* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dgo(az.__l2.gp* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dgq(ah.__l9.gq* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dgs(al.__l2.gr* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dgu(aq.__l2.gt* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dgw(ao.__l2.gu* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dgy(ax.__l2.gv* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dha(ay.__l2.gw* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dhc(aj.__l3.gx* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dhe(ae.__l2.gy* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dhg(ak.__l2.gz* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dhi(at.__l2.ha* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dhk(e.__l2.hc* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dhm(e.__l2.hd* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dho(e.__l2.he* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dhq(au.__l2.hb* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dhs(af.__l5.hi* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dhu(ag.__l12.hj* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dhw(g.__l2.hl* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dhy(ad.__l2.hk* _Arg)
    {
        return true;
    }

    internal unsafe static std.hu* dia(std.hu* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.hn* dib(std.hn* _Arg)
    {
        return _Arg;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool dic(ai.__l2.hm* _Arg)
    {
        return true;
    }

    internal unsafe static void die(std.jr** __unnamed000)
    {
    }

    /// <summary>
    /// Same fixed 12-byte release as cxk for a std.jt element; the allocator argument is unused.
    /// </summary>
    internal unsafe static void dif(std.ko* __unnamed000, std.jt* _Ptr)
    {
        void* ptr = _Ptr;
        uint bytes = 12u;
        delete(ptr, bytes);
    }

    /// <summary>
    /// Copies the pointer value from the second slot into the first, and the allocator argument is
    /// unused; dih and dik do the same for their element types.
    /// </summary>
    internal unsafe static void dig(std.ko* __unnamed000, bs.dll.ContentProvider** __unnamed001, bs.dll.ContentProvider** __unnamed002)
    {
        *__unnamed001 = *__unnamed002;
    }

    internal unsafe static void dih(std.kp* __unnamed000, bs.dll.Magazine** __unnamed001, bs.dll.Magazine** __unnamed002)
    {
        *__unnamed001 = *__unnamed002;
    }

    internal unsafe static std.jv* dii(std.jv** _Val, std.jv** _New_val)
    {
        std.jv* jvPointer = *_Val;
        *_Val = *_New_val;
        return jvPointer;
    }

    /// <summary>
    /// Exchange on a plain uint: writes *_New_val into *_Val and returns the previous value. For
    /// example, 7 and 9 leave 9 in place and return 7.
    /// </summary>
    internal unsafe static uint dij(uint* _Val, uint* _New_val)
    {
        uint num = *_Val;
        *_Val = *_New_val;
        return num;
    }

    internal unsafe static void dik(std.kr* __unnamed000, bs.dll.Book** __unnamed001, bs.dll.Book** __unnamed002)
    {
        *__unnamed001 = *__unnamed002;
    }

    internal unsafe static std.jx* dil(std.jx** _Val, std.jx** _New_val)
    {
        std.jx* jxPointer = *_Val;
        *_Val = *_New_val;
        return jxPointer;
    }

    /// <summary>
    /// Allocates *_Count elements through dnu with no adjustment, unlike cyd, which adds one for
    /// the call.
    /// </summary>
    internal unsafe static sbyte* dim(std.ku* _Al, uint* _Count)
    {
        return dnu(_Al, *_Count);
    }

    internal unsafe static sbyte** din(sbyte** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reinterprets the std.jm pointer as a pointer to a callback id at the same address, with no
    /// offset applied.
    /// </summary>
    internal unsafe static bs.dll.CallbackTypes* dio(std.jm* _Val)
    {
        return (bs.dll.CallbackTypes*)_Val;
    }

    internal unsafe static std.kd** dip(std.kd** _Arg)
    {
        return _Arg;
    }
}
