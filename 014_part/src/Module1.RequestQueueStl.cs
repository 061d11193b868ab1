internal unsafe partial class Module1 {
internal static bool* diq(bool* _Arg) {
    return _Arg;
}

/// <summary>
/// Writes the address held in _This_arg into the first 4 bytes of _This and returns _This, so the
/// object holds one 4-byte reference. doj below does the same.
/// </summary>
internal static std.nn* dir(std.nn* _This, bs.dll.CallbackTypes* _This_arg) {
    *(int*)(_This) = (int)_This_arg;
    return _This;
}

internal static std.piecewise_construct_t* dis(std.piecewise_construct_t* _Arg) {
    return _Arg;
}

internal static std.nn* dit(std.nn* _Arg) {
    return _Arg;
}

/// <summary>
/// Returns the pointer it receives without reading or writing through it. The many one-line
/// functions of this shape below behave the same way for their own pointer types.
/// </summary>
internal static std.fc* diu(std.fc* _Arg) {
    return _Arg;
}

/// <summary>
/// Copies one 4-byte word, the stored address, from _Src into _Obj. Only the address is copied; the
/// object it points to is not.
/// </summary>
internal static void diw(std.kd** _Obj, std.kd** _Src) {
        *(int*)(_Obj) = *(int*)(_Src);
}

internal static std.kd** dix(std.kd** _Arg) {
    return _Arg;
}

internal static std.kd** diy(std.kd** _Val) {
    return _Val;
}

internal static std.jx** diz(std.jx** _Arg) {
    return _Arg;
}

internal static std.jx** dja(std.jx** _Arg) {
    return _Arg;
}

internal static std.jv** djb(std.jv** _Arg) {
    return _Arg;
}

internal static std.jv** djc(std.jv** _Arg) {
    return _Arg;
}

internal static std.jt** djd(std.jt** _Val) {
    return _Val;
}

internal static std.jt** dje(std.jt** _Arg) {
    return _Arg;
}

internal static uint* djf(uint* _Arg) {
    return _Arg;
}

internal static std.ku* djh(std.ku* _Arg) {
    return _Arg;
}

/// <summary>
/// Same one-word address copy as diw, for std.jr pointers.
/// </summary>
internal static void dji(std.jr** _Obj, std.jr** _Src) {
        *(int*)(_Obj) = *(int*)(_Src);
}

internal static ai.__l2.hm* djk(ai.__l2.hm* _Val) {
    return _Val;
}

internal static ai.__l2.hm* djm(ai.__l2.hm* _Arg) {
    return _Arg;
}

internal static ad.__l2.hk* djo(ad.__l2.hk* _Val) {
    return _Val;
}

/// <summary>
/// Passes the object straight to cdz and does nothing else, so any change in behaviour belongs in
/// cdz.
/// </summary>
internal static void djp(ad.__l2.hk* _Obj) {
    cdz(_Obj);
}

internal static ad.__l2.hk* djq(ad.__l2.hk* _Arg) {
    return _Arg;
}

internal static g.__l2.hl* djs(g.__l2.hl* _Val) {
    return _Val;
}

/// <summary>
/// The handle is read here and passed to cea by value, so cea gets a copy and not the caller's
/// storage.
/// </summary>
internal static void djt(g.__l2.hl* _Obj, bs.dll.Handle* _Arg1) {
    cea(_Obj, *_Arg1);
}

internal static g.__l2.hl* dju(g.__l2.hl* _Arg) {
    return _Arg;
}

internal static ag.__l12.hj* djw(ag.__l12.hj* _Val) {
    return _Val;
}

internal static ag.__l12.hj* djy(ag.__l12.hj* _Arg) {
    return _Arg;
}

internal static af.__l5.hi* dka(af.__l5.hi* _Val) {
    return _Val;
}

internal static void dkb(af.__l5.hi* _Obj) {
    cdt(_Obj);
}

internal static af.__l5.hi* dkc(af.__l5.hi* _Arg) {
    return _Arg;
}

internal static au.__l2.hb* dke(au.__l2.hb* _Val) {
    return _Val;
}

internal static void dkf(au.__l2.hb* _Obj) {
    cdg(_Obj);
}

internal static au.__l2.hb* dkg(au.__l2.hb* _Arg) {
    return _Arg;
}

internal static e.__l2.he* dki(e.__l2.he* _Val) {
    return _Val;
}

internal static uint* dkj(uint* _Arg) {
    return _Arg;
}

internal static e.__l2.__Data* dkk(e.__l2.__Data* _Arg) {
    return _Arg;
}

/// <summary>
/// Reads the first 4-byte word of _Obj and the uint behind _Arg1, and passes both values to cab.
/// </summary>
internal static void dkl(e.__l2.he* _Obj, uint* _Arg1, e.__l2.__Data* _Arg2) {
    cab(*(int*)(_Obj), *(uint*)(_Arg1));
}

internal static e.__l2.he* dkm(e.__l2.he* _Arg) {
    return _Arg;
}

internal static e.__l2.hd* dko(e.__l2.hd* _Val) {
    return _Val;
}

/// <summary>
/// Forwards to cdk. The uint and both handles are read and passed by value, while the data pointer
/// _Arg4 is passed on as an address.
/// </summary>
internal static void dkp(e.__l2.hd* _Obj, uint* _Arg1, bs.dll.Handle* _Arg2, bs.dll.Handle* _Arg3, e.__l2.__Data* _Arg4) {
    cdk(_Obj, *(uint*)(_Arg1), *_Arg2, *_Arg3, _Arg4);
}

internal static e.__l2.hd* dkq(e.__l2.hd* _Arg) {
    return _Arg;
}

internal static e.__l2.hc* dks(e.__l2.hc* _Val) {
    return _Val;
}

internal static bool* dkt(bool* _Arg) {
    return _Arg;
}

internal static e.__l2.hc* dkv(e.__l2.hc* _Arg) {
    return _Arg;
}

internal static at.__l2.ha* dkx(at.__l2.ha* _Val) {
    return _Val;
}

internal static at.__l2.ha* dkz(at.__l2.ha* _Arg) {
    return _Arg;
}

internal static ak.__l2.gz* dlb(ak.__l2.gz* _Val) {
    return _Val;
}

internal static ak.__l2.gz* dld(ak.__l2.gz* _Arg) {
    return _Arg;
}

internal static ae.__l2.gy* dlf(ae.__l2.gy* _Val) {
    return _Val;
}

internal static ae.__l2.gy* dlh(ae.__l2.gy* _Arg) {
    return _Arg;
}

internal static aj.__l3.gx* dlj(aj.__l3.gx* _Val) {
    return _Val;
}

internal static void dlk(aj.__l3.gx* _Obj) {
    ccm(_Obj);
}

internal static aj.__l3.gx* dlm(aj.__l3.gx* _Arg) {
    return _Arg;
}

internal static ay.__l2.gw* dlo(ay.__l2.gw* _Val) {
    return _Val;
}

internal static void dlp(ay.__l2.gw* _Obj) {
    cch(_Obj);
}

internal static ay.__l2.gw* dlq(ay.__l2.gw* _Arg) {
    return _Arg;
}

internal static ax.__l2.gv* dls(ax.__l2.gv* _Val) {
    return _Val;
}

internal static void dlt(ax.__l2.gv* _Obj) {
    cce(_Obj);
}

internal static ax.__l2.gv* dlu(ax.__l2.gv* _Arg) {
    return _Arg;
}

internal static ao.__l2.gu* dlw(ao.__l2.gu* _Val) {
    return _Val;
}

internal static ao.__l2.gu* dly(ao.__l2.gu* _Arg) {
    return _Arg;
}

internal static aq.__l2.gt* dma(aq.__l2.gt* _Val) {
    return _Val;
}

internal static aq.__l2.gt* dmc(aq.__l2.gt* _Arg) {
    return _Arg;
}

internal static al.__l2.gr* dme(al.__l2.gr* _Val) {
    return _Val;
}

internal static al.__l2.gr* dmg(al.__l2.gr* _Arg) {
    return _Arg;
}

internal static ah.__l9.gq* dmi(ah.__l9.gq* _Val) {
    return _Val;
}

internal static ah.__l9.gq* dmk(ah.__l9.gq* _Arg) {
    return _Arg;
}

internal static az.__l2.gp* dmm(az.__l2.gp* _Val) {
    return _Val;
}

internal static void dmn(az.__l2.gp* _Obj) {
    cbl(_Obj);
}

internal static az.__l2.gp* dmo(az.__l2.gp* _Arg) {
    return _Arg;
}

internal static am.__l2.go* dmq(am.__l2.go* _Val) {
    return _Val;
}

internal static void dmr(am.__l2.go* _Obj) {
    cbh(_Obj);
}

internal static am.__l2.go* dms(am.__l2.go* _Arg) {
    return _Arg;
}

internal static ba.__l2.gl* dmu(ba.__l2.gl* _Val) {
    return _Val;
}

internal static int* dmv(int* _Arg) {
    return _Arg;
}

internal static bs.dll.CallbackTypes* dmw(bs.dll.CallbackTypes* _Arg) {
    return _Arg;
}

/// <summary>
/// Dereferences the int, the callback type and the handle so that caw receives values; _Obj is
/// passed through unchanged.
/// </summary>
internal static void dmx(ba.__l2.gl* _Obj, int* _Arg1, bs.dll.CallbackTypes* _Arg2, bs.dll.Handle* _Arg3) {
    caw(_Obj, *_Arg1, *(bs.dll.CallbackTypes*)(_Arg2), *_Arg3);
}

internal static ba.__l2.gl* dmy(ba.__l2.gl* _Arg) {
    return _Arg;
}

/// <summary>
/// Swaps in a new value and returns the old one. The 4-byte word at _Val is saved, then replaced by
/// the word at _New_val, and the saved word is returned. If _Val holds A and _New_val holds B,
/// afterwards _Val holds B and the result is A.
/// </summary>
internal static std.jx* dna(std.jx** _Val, void** _New_val) {
      std.jx* _Result;
        _Result = (std.jx*)*(int*)(_Val);
        *(int*)(_Val) = *(int*)(_New_val);
    return _Result;
}

/// <summary>
/// Same exchange as dna, for std.jv pointers.
/// </summary>
internal static std.jv* dnb(std.jv** _Val, void** _New_val) {
      std.jv* _Result;
        _Result = (std.jv*)*(int*)(_Val);
        *(int*)(_Val) = *(int*)(_New_val);
    return _Result;
}

internal static std.lj* dnc(std.lj* _This) {
    return _This;
}

internal static std.lc* dnd(std.lc* _This) {
    return _This;
}

/// <summary>
/// Assigns one gw to another in two parts. The leading 4-byte word is copied directly, then the
/// std.dl member that starts at byte 4 is handed to fko, so that member follows fko's rules rather
/// than a raw copy.
/// </summary>
internal static ay.__l2.gw* fll(ay.__l2.gw* _This, ay.__l2.gw* _Right) {
        *(int*)(_This) = *(int*)(_Right);
        fko((std.dl*)((nint)_This + 4), (std.dl*)((nint)_Right + 4));
    return _This;
}

internal static std.li* dne(std.li* _This) {
    return _This;
}

internal static std.lh* dnf(std.lh* _This) {
    return _This;
}

internal static std.lg* dng(std.lg* _This) {
    return _This;
}

internal static std.la* dnh(std.la* _This) {
    return _This;
}

/// <summary>
/// Assigns by raw copy of two 4-byte words at offsets 0 and 4, 8 bytes in all. The other functions
/// below with this attribute copy one word, two words or, for gv, more in the same way.
/// </summary>
[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static ai.__l2.hm* ceq(ai.__l2.hm* _This, ai.__l2.hm* _Right) {
        *(int*)(_This) = *(int*)(_Right);
        *(int*)((nint)_This + 4) = *(int*)((nint)_Right + 4);
    return _This;
}

[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static ad.__l2.hk* cec(ad.__l2.hk* _This, ad.__l2.hk* _Right) {
        *(int*)(_This) = *(int*)(_Right);
    return _This;
}

[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static g.__l2.hl* ceb(g.__l2.hl* _This, g.__l2.hl* _Right) {
        *(int*)(_This) = *(int*)(_Right);
    return _This;
}

[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static ag.__l12.hj* cdx(ag.__l12.hj* _This, ag.__l12.hj* _Right) {
        *(int*)(_This) = *(int*)(_Right);
        *(int*)((nint)_This + 4) = *(int*)((nint)_Right + 4);
    return _This;
}

[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static au.__l2.hb* cdo(au.__l2.hb* _This, au.__l2.hb* _Right) {
        *(int*)(_This) = *(int*)(_Right);
        *(int*)((nint)_This + 4) = *(int*)((nint)_Right + 4);
    return _This;
}

[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static e.__l2.he* cdn(e.__l2.he* _This, e.__l2.he* _Right) {
        *(int*)(_This) = *(int*)(_Right);
    return _This;
}

[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static e.__l2.hd* cdl(e.__l2.hd* _This, e.__l2.hd* _Right) {
        *(int*)(_This) = *(int*)(_Right);
    return _This;
}

[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static e.__l2.hc* cdj(e.__l2.hc* _This, e.__l2.hc* _Right) {
        *(int*)(_This) = *(int*)(_Right);
    return _This;
}

[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static at.__l2.ha* cda(at.__l2.ha* _This, at.__l2.ha* _Right) {
        *(int*)(_This) = *(int*)(_Right);
        *(int*)((nint)_This + 4) = *(int*)((nint)_Right + 4);
    return _This;
}

[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static ak.__l2.gz* cct(ak.__l2.gz* _This, ak.__l2.gz* _Right) {
        *(int*)(_This) = *(int*)(_Right);
        *(int*)((nint)_This + 4) = *(int*)((nint)_Right + 4);
    return _This;
}

/// <summary>
/// Same split as fll: word 0 is copied directly, and the std.dl member at byte 4 goes to chs
/// instead of fko.
/// </summary>
[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static ay.__l2.gw* cci(ay.__l2.gw* _This, ay.__l2.gw* _Right) {
        *(int*)(_This) = *(int*)(_Right);
        chs((std.dl*)((nint)_This + 4), (std.dl*)((nint)_Right + 4));
    return _This;
}

/// <summary>
/// Copies 13 bytes: three 4-byte words at offsets 0, 4 and 8, then a single byte at offset 12.
/// Bytes 13 to 15 of _This are left as they were.
/// </summary>
[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static ax.__l2.gv* ccf(ax.__l2.gv* _This, ax.__l2.gv* _Right) {
        *(int*)(_This) = *(int*)(_Right);
        *(int*)((nint)_This + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)_This + 8) = *(int*)((nint)_Right + 8);
        *((byte*)((nint)_This + 12)) = *((byte*)((nint)_Right + 12));
    return _This;
}

[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static ao.__l2.gu* cca(ao.__l2.gu* _This, ao.__l2.gu* _Right) {
        *(int*)(_This) = *(int*)(_Right);
        *(int*)((nint)_This + 4) = *(int*)((nint)_Right + 4);
    return _This;
}

/// <summary>
/// Copies nothing from _Right; _This is returned unchanged.
/// </summary>
[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static aq.__l2.gt* dni(aq.__l2.gt* _This, aq.__l2.gt* _Right) {
    return _This;
}

[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static al.__l2.gr* cbs(al.__l2.gr* _This, al.__l2.gr* _Right) {
        *(int*)(_This) = *(int*)(_Right);
        *(int*)((nint)_This + 4) = *(int*)((nint)_Right + 4);
    return _This;
}

[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static ah.__l9.gq* cbp(ah.__l9.gq* _This, ah.__l9.gq* _Right) {
        *(int*)(_This) = *(int*)(_Right);
    return _This;
}

[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static am.__l2.go* cbi(am.__l2.go* _This, am.__l2.go* _Right) {
        *(int*)(_This) = *(int*)(_Right);
    return _This;
}

[global::System.Runtime.CompilerServices.SpecialNameAttribute]
internal static ba.__l2.gl* cax(ba.__l2.gl* _This, ba.__l2.gl* _Right) {
        *(int*)(_This) = *(int*)(_Right);
    return _This;
}

/// <summary>
/// Reports the one-byte flag at offset 192, which dnl sets. Any nonzero byte reads as true.
/// </summary>
[return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
internal static bool dnj(bs.RequestQueue.fv* _This) {
    return (*((byte*)((nint)_This + 192))) != 0;
}

/// <summary>
/// Returns the 4-byte value at offset 188, the same value that dnl, dnn and dno pass on as their
/// first uint argument.
/// </summary>
internal static uint dnk(bs.RequestQueue.fv* _This) {
    return (uint)(*(int*)((nint)_This + 188));
}

/// <summary>
/// Fires at most once per object. The flag byte at 192 is set to 1 before the callable at offset
/// 144 is tested and invoked, so any second call sees the flag and does nothing, including a call
/// made from inside dny. If the callable is empty (dnx returns false), the flag is still set and no
/// later call to dnl will invoke it.
/// </summary>
internal static void dnl(bs.RequestQueue.fv* _This) {
    if (*((byte*)((nint)_This + 192)) == 0) {
        *((byte*)((nint)_This + 192)) = 1;
        bs.RequestQueue.fv* _Ptr = (bs.RequestQueue.fv*)((nint)_This + 144);
        if (dnx((std.hf*)_Ptr)) {
            dny((std.hq*)_Ptr, (uint)(*(int*)((nint)_This + 188)), (e.__l2.__Data*)((nint)_This + 184));
        }
    }
}

/// <summary>
/// Invokes the callable stored at offset 104 only when it is not empty. It passes the value at 188,
/// the handle at offset 4, the caller's handle h and the address of the data at 184.
/// </summary>
internal static void dnn(bs.RequestQueue.fv* _This, bs.dll.Handle h) {
      bs.RequestQueue.fv* _Ptr = (bs.RequestQueue.fv*)((nint)_This + 104);
    if (dnz((std.hg*)_Ptr)) {
        doa((std.hs*)_Ptr, (uint)(*(int*)((nint)_This + 188)), *(bs.dll.Handle*)((nint)_This + 4), h, (e.__l2.__Data*)((nint)_This + 184));
    }
}

/// <summary>
/// Same as dnn except that the callable is read from offset 64. The two slots can therefore be set
/// and tested independently while receiving identical arguments.
/// </summary>
internal static void dno(bs.RequestQueue.fv* _This, bs.dll.Handle h) {
      bs.RequestQueue.fv* _Ptr = (bs.RequestQueue.fv*)((nint)_This + 64);
    if (dnz((std.hg*)_Ptr)) {
        doa((std.hs*)_Ptr, (uint)(*(int*)((nint)_This + 188)), *(bs.dll.Handle*)((nint)_This + 4), h, (e.__l2.__Data*)((nint)_This + 184));
    }
}

/// <summary>
/// Allocates a single 12-byte node through dod, using the address held in the first word, and
/// stores it at offset 4. The field is zeroed first so it holds zero, not an old address, while dod
/// runs.
/// </summary>
internal static void dnr(std.om* _This) {
        *(int*)((nint)_This + 4) = 0;
        *(int*)((nint)_This + 4) = (int)dod((std.kn*)*(int*)(_This), 1);
}

/// <summary>
/// Records the allocator address and leaves the node field at offset 4 empty until dnr fills it.
/// </summary>
internal static std.om* dns(std.om* _This, std.kn* _Al_) {
        *(int*)(_This) = (int)_Al_;
        *(int*)((nint)_This + 4) = 0;
    return _This;
}

internal static sbyte* dnu(std.ku* _This, uint _Count) {
      void* _Ptr;
    if (_Count == 0) {
        _Ptr = null;
    }
    else if (_Count >= 4096u) {
        (_Ptr) = (void*)(cyy(_Count));
    }
    else {
        (_Ptr) = (void*)(@new(_Count));
    }
    return (sbyte*)(_Ptr);
}

/// <summary>
/// Appends _Val through dpm and discards the returned element pointer.
/// </summary>
internal static void dnv(std.jp* _This, std.fy* _Val) {
    dpm((std.jp*)_This, _Val);
}

[return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
internal static bool dnx(std.hf* _This) {
    return ((*(int*)((nint)_This + 36) == 0) ? 0 : 1) != 0;
}

[return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
internal static bool dnz(std.hg* _This) {
    return ((*(int*)((nint)_This + 36) == 0) ? 0 : 1) != 0;
}

[return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
internal static bool dob(std.hh* _This) {
    return ((*(int*)((nint)_This + 36) == 0) ? 0 : 1) != 0;
}

internal static std.jr* dod(std.kn* _This, uint _Count) {
    if (_Count > 357913941u) {
        byp();
    }

      std.jr* _Ptr;
      uint _Num_bytes = _Count * 12u;
    if (_Num_bytes == 0) {
        _Ptr = null;
    }
    else if (_Num_bytes >= 4096u) {
        (_Ptr) = (std.jr*)(cyy(_Num_bytes));
    }
    else {
        (_Ptr) = (std.jr*)(@new(_Num_bytes));
    }
    return _Ptr;
}

internal static std.ku* doe(std.ku* _Arg) {
    return _Arg;
}

internal static std.hv* dof(std.hv* _Arg) {
    return _Arg;
}

[return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U1)]
internal static bool doh(std.fy* _Left, void* __unnamed001) {
    return ((*(int*)(_Left) == 0) ? 1 : 0) != 0;
}

internal static void doi(std.jt** _Obj) {
}

internal static std.nn* doj(std.nn* _This, std._Exact_args_t __unnamed000, bs.dll.CallbackTypes* _This_arg) {
        *(int*)(_This) = (int)_This_arg;
    return _This;
}

internal static std.kd** dol(std.kd** _Arg) {
    return _Arg;
}

internal static void dom(std.kn* __unnamed000, uint* _Ptr, uint* _Val) {
        *(uint*)(_Ptr) = *(uint*)(_Val);
}

internal static std.jr** don(std.jr** _Val) {
    return _Val;
}

internal static std.jr** doo(std.jr** _Arg) {
    return _Arg;
}

internal static ai.__l2.hm* dop(ai.__l2.hm* _Arg) {
    return _Arg;
}

internal static ad.__l2.hk* doq(ad.__l2.hk* _Arg) {
    return _Arg;
}

internal static g.__l2.hl* dor(g.__l2.hl* _Arg) {
    return _Arg;
}

internal static ag.__l12.hj* dos(ag.__l12.hj* _Arg) {
    return _Arg;
}

internal static af.__l5.hi* dot(af.__l5.hi* _Arg) {
    return _Arg;
}

internal static au.__l2.hb* dou(au.__l2.hb* _Arg) {
    return _Arg;
}

internal static e.__l2.he* dov(e.__l2.he* _Arg) {
    return _Arg;
}

internal static e.__l2.hd* dow(e.__l2.hd* _Arg) {
    return _Arg;
}

internal static e.__l2.hc* dox(e.__l2.hc* _Arg) {
    return _Arg;
}

internal static at.__l2.ha* doy(at.__l2.ha* _Arg) {
    return _Arg;
}

internal static ak.__l2.gz* doz(ak.__l2.gz* _Arg) {
    return _Arg;
}

internal static ae.__l2.gy* dpa(ae.__l2.gy* _Arg) {
    return _Arg;
}

internal static aj.__l3.gx* dpb(aj.__l3.gx* _Arg) {
    return _Arg;
}

internal static ay.__l2.gw* dpc(ay.__l2.gw* _Arg) {
    return _Arg;
}

internal static ax.__l2.gv* dpd(ax.__l2.gv* _Arg) {
    return _Arg;
}

internal static ao.__l2.gu* dpe(ao.__l2.gu* _Arg) {
    return _Arg;
}

internal static aq.__l2.gt* dpf(aq.__l2.gt* _Arg) {
    return _Arg;
}

internal static al.__l2.gr* dpg(al.__l2.gr* _Arg) {
    return _Arg;
}

internal static ah.__l9.gq* dph(ah.__l9.gq* _Arg) {
    return _Arg;
}

internal static az.__l2.gp* dpi(az.__l2.gp* _Arg) {
    return _Arg;
}

internal static am.__l2.go* dpj(am.__l2.go* _Arg) {
    return _Arg;
}

internal static ba.__l2.gl* dpk(ba.__l2.gl* _Arg) {
    return _Arg;
}

internal static uint dpl(uint _Count) {
    return _Count;
}

/// <summary>
/// Appends one 8-byte element. The words at offsets 0, 4 and 8 act as first, last and end of
/// storage. When last differs from end there is room, so dqj builds the element at last, last moves
/// forward 8 bytes and the new element's address is returned. When last equals end, dqb is called
/// with last as the position and handles the full case.
/// </summary>
internal static std.fy* dpm(std.jp* _This, std.fy* _Val) {
    if ((uint)(*(int*)((int*)_This + 1)) != *(int*)((nint)_This + 8)) {
        std.fy** _Last = (std.fy**)((std.fy**)_This + 1);
        dqj(*(int*)(_Last), _Val);
        std.fy* _First = (std.fy*)*(int*)(_Last);
        *(int*)(_Last) = (int)((nint)_First + 8);
        return _First;
    }

    return dqb(_This, (std.fy*)*(int*)((int*)_This + 1), _Val);
}

internal static std.oq* dpr(std.oq* _This, bs.RequestQueue.RequestBase* _Ptr_) {
        *(int*)(_This) = (int)_Ptr_;
    return _This;
}

internal static void dpt(std.op* _This) {
}

/// <summary>
/// Fills an 8-byte pair: the object pointer goes at offset 0 and its reference-count block at
/// offset 4. dqp checks that second word to decide whether to call bzh.
/// </summary>
internal static void dpu(std.fy* _This, bs.RequestQueue.RequestBase* _Px, std._Ref_count_base* _Rx) {
        *(int*)(_This) = (int)_Px;
        *(int*)((nint)_This + 4) = (int)_Rx;
}

internal static std.fc* dpv(std.fc* _This, std._Exact_args_t __unnamed001) {
    return _This;
}

internal static std.os* dpw(std.os* _This, bs.dll.CallbackTypes* _Arg) {
        *(int*)(_This) = (int)_Arg;
    return _This;
}

/// <summary>
/// Reads back the address that dir or doj stored in the first word.
/// </summary>
internal static bs.dll.CallbackTypes* dpy(std.nn* _Tuple) {
    return (bs.dll.CallbackTypes*)(*(int*)(_Tuple));
}

internal static std.fy* dpz(std.fy* _Arg) {
    return _Arg;
}

/// <summary>
/// Same as the room-available branch of dpm but without the capacity test, so the caller must
/// already know that last differs from end.
/// </summary>
internal static std.fy* dqa(std.jp* _This, std.fy* _Val) {
    dqj(*(int*)((int*)_This + 1), _Val);
    std.fy* _First = (std.fy*)*(int*)((int*)_This + 1);
    *(int*)((int*)_This + 1) = (int)((nint)_First + 8);
    return _First;
}

/// <summary>
/// Zeroes the word at offset 36, the word the emptiness tests read, so a newly set up object
/// reports empty.
/// </summary>
internal static std.fw* chu(std.fw* _This) {
        *(int*)((nint)_This + 36) = 0;
    return _This;
}

/// <summary>
/// Computes a grown capacity from the current one. _Count is the number of 8-byte slots from first
/// (offset 0) to end of storage (offset 8), and _Oldcapacity is half of that, so the proposal is
/// 1.5 times the current size: for example, 4 slots become 6. If adding that half would exceed the
/// maximum from dqf, the maximum is returned instead.
/// </summary>
internal static uint dqe(std.jp* _This, uint _Newsize) {
      uint _Size = (uint)(*(int*)((int*)_This + 2) - *(int*)(_This));
      uint _Count = _Size / 8u;
      uint _Max = dqf(_This);
      uint _Oldcapacity = _Count >> 1;
    if (_Count > _Max - _Oldcapacity) {
        return _Max;
    }

      uint _Newcapacity = _Oldcapacity + _Count;
      uint _Ret;
    // The requested size wins when it is larger. With 4 slots and _Newsize 7 the result is 7, and
    // with 0 slots the result is simply _Newsize.
    if (_Newcapacity < _Newsize) {
        (_Ret) = (uint)(_Newsize);
    }
    else {
        (_Ret) = (uint)(_Newcapacity);
    }
    return _Ret;
}

/// <summary>
/// 536870911 is the largest count of 8-byte elements whose byte size fits in 32 bits. dqr and dqu
/// enforce the same bound.
/// </summary>
internal static uint dqf(std.jp* _This) {
    return 536870911u;
}

internal static std.ld* fky(std.jp* _This) {
    return (std.ld*)(_This);
}

/// <summary>
/// Returns capacity in elements, not the number in use: it measures from first to end of storage
/// and divides by the 8-byte element size.
/// </summary>
internal static uint dqg(std.jp* _This) {
    return (uint)(*(int*)((int*)_This + 2) - *(int*)(_This)) / 8u;
}

internal static uint dqh(std.ld* _Al) {
    return 536870911u;
}

internal static std.ld* flh(std.lt* _This) {
    return (std.ld*)(_This);
}

internal static std.nn* dqi(std.nn* _Arg) {
    return _Arg;
}

internal static std.fy* dqk(std.ld* _Al, uint* _Count) {
    return dqr((std.ld*)_Al, (uint)(*(int*)(_Count)));
}

internal static std.fy* dqn(std.fy** _It) {
    return (std.fy*)*(int*)(_It);
}

/// <summary>
/// Copies the current end (offset 4) into the start word (offset 0) and returns that end. A later
/// dqp on this object then sees an empty range and releases nothing.
/// </summary>
internal static std.fy* dqo(std.ot* _This) {
      std.fy* _Ptr = (std.fy*)*(int*)((nint)_This + 4);
    *(int*)(_This) = (int)_Ptr;
    return _Ptr;
}

/// <summary>
/// Walks the 8-byte elements from the start word to the end word and calls bzh on each element
/// whose second word is nonzero. The outer inequality test keeps the do-while from running on an
/// empty range.
/// </summary>
internal static void dqp(std.ot* _This) {
    if ((*(int*)(_This)) != (*(int*)((nint)_This + 4))) {
        std.fy* _Ptr = (std.fy*)*(int*)(_This);
        do {
              uint _Rep = (uint)(*(int*)((int*)_Ptr + 1));
            if (_Rep != 0) {
                bzh(_Rep);
            }

            _Ptr = (std.fy*)((nint)_Ptr + 8);
        } while (!(((int)_Ptr == *(int*)((nint)_This + 4))));
    }
}

/// <summary>
/// Starts with both start and end at _Dest, an empty range, and keeps the allocator address at
/// offset 8.
/// </summary>
internal static std.ot* dqq(std.ot* _This, std.fy* _Dest, std.ld* _Al_) {
        *(int*)(_This) = (int)_Dest;
        *(int*)((nint)_This + 4) = (int)_Dest;
        *(int*)((nint)_This + 8) = (int)_Al_;
    return _This;
}

/// <summary>
/// The 8-byte counterpart of dod. Counts above 536870911 go to byp, and the byte size then follows
/// the same zero, small and large allocation paths.
/// </summary>
internal static std.fy* dqr(std.ld* _This, uint _Count) {
    if (_Count > 536870911u) {
        byp();
    }

      std.fy* _Ptr;
      uint _Num_bytes = _Count * 8u;
    if (_Num_bytes == 0) {
        _Ptr = null;
    }
    else if (_Num_bytes >= 4096u) {
        (_Ptr) = (std.fy*)(cyy(_Num_bytes));
    }
    else {
        (_Ptr) = (std.fy*)(@new(_Num_bytes));
    }
    return _Ptr;
}

internal static std.fy* dqs(std.fy* _Val) {
    return _Val;
}

/// <summary>
/// Moves _Val into the slot at the current end. The slot's second word is cleared, both words are
/// copied from _Val, and _Val is zeroed so it no longer holds the reference. The end then advances
/// by 8, so dqp covers this element too.
/// </summary>
internal static void dqt(std.ot* _This, std.fy* _Val) {
      std.fy* _Ptr = (std.fy*)*(int*)((nint)_This + 4);
    *(int*)((int*)_Ptr + 1) = 0;
    *(int*)((int*)_Ptr) = *(int*)(_Val);
    *(int*)((int*)_Ptr + 1) = *(int*)((int*)_Val + 1);
    *(int*)(_Val) = 0;
    *(int*)((int*)_Val + 1) = 0;
    *(int*)((nint)_This + 4) = *(int*)((nint)_This + 4) + 8;
}

/// <summary>
/// Returns the byte size of _Count 8-byte elements after the same bound check as dqr; for example,
/// 3 gives 24.
/// </summary>
internal static uint dqu(uint _Count) {
    if (_Count > 536870911u) {
        byp();
    }

    return _Count * 8u;
}

internal static std.fy* dqv(std.fy* _Arg) {
    return _Arg;
}

/// <summary>
/// Same move as dqt but into a slot the caller chooses, without advancing any range.
/// </summary>
internal static void dqw(std.ld* __unnamed000, std.fy* _Ptr, std.fy* _Val) {
        *(int*)((int*)_Ptr + 1) = 0;
        *(int*)((int*)_Ptr) = *(int*)(_Val);
        *(int*)((int*)_Ptr + 1) = *(int*)((int*)_Val + 1);
        *(int*)(_Val) = 0;
        *(int*)((int*)_Val + 1) = 0;
}

/// <summary>
/// Placement form: no memory is allocated and the given address is returned as it is.
/// </summary>
internal static void* @new(uint __unnamed000, void* _Where, q.__clr_placement_new_t __unnamed002) {
    return _Where;
}

internal static void dqy(std.fx* _This) {
    drn((std.jq*)_This);
}

/// <summary>
/// Sets both words of the pair to zero, giving a pair that doh reports as empty and that dqp skips.
/// </summary>
internal static std.fy* cin(std.fy* _This) {
        *(int*)(_This) = 0;
        *(int*)((nint)_This + 4) = 0;
    return _This;
}

/// <summary>
/// Calls terminate when the word at offset 4 is still nonzero, so that word must be cleared before
/// this runs.
/// </summary>
internal static void dqz(std.thread* _This) {
    if ((((*(int*)((nint)_This + 4) == 0)) ? 0 : 1) != 0) {
        terminate();
    }
}

/// <summary>
/// Same check as dqz, on a bookshelf.
/// </summary>
internal static void drd(bookshelf* _This) {
    if ((((*(int*)((nint)_This + 4) == 0)) ? 0 : 1) != 0) {
        terminate();
    }
}

internal static void drg(std.ja* _This) {
    drp((std.ja*)_This);
}

/// <summary>
/// Zeroes both words, then dro installs the head node.
/// </summary>
internal static std.ja* drh(std.ja* _This) {
        *(int*)(_This) = 0;
        *(int*)((nint)_This + 4) = 0;
        dro((std.ja*)_This);
    return _This;
}

internal static void dri(std.jb* _This) {
    drr((std.jb*)_This);
}

internal static std.jb* drj(std.jb* _This) {
        *(int*)(_This) = 0;
        *(int*)((nint)_This + 4) = 0;
        drq((std.jb*)_This);
    return _This;
}

/// <summary>
/// Zeroes both words before ckx runs, so ckx starts from a cleared object.
/// </summary>
internal static std.gs* che(std.gs* _This) {
        *(int*)(_This) = 0;
        *(int*)((nint)_This + 4) = 0;
        ckx((std.gs*)_This);
    return _This;
}

/// <summary>
/// Zeroes both words before cle runs.
/// </summary>
internal static std.gn* chn(std.gn* _This) {
        *(int*)(_This) = 0;
        *(int*)((nint)_This + 4) = 0;
        cle((std.gn*)_This);
    return _This;
}

internal static std.ga* cic(std.ga* _This) {
        *(int*)((nint)_This + 36) = 0;
    return _This;
}

internal static void drk(std.jp* _This) {
    drs((std.jp*)_This);
}

/// <summary>
/// Sets up an empty vector: first, last and end of storage are all zero. dqg then returns 0, and
/// the first dpm append takes the dqb path.
/// </summary>
internal static std.jp* drl(std.jp* _This) {
        *(int*)(_This) = 0;
        *(int*)((nint)_This + 4) = 0;
        *(int*)((nint)_This + 8) = 0;
    return _This;
}

/// <summary>
/// Clears both words before dru runs, so dru starts from a zeroed object.
/// </summary>
internal static std.fx* drm(std.fx* _This) {
    {
        *(int*)(_This) = 0;
        *(int*)((nint)_This + 4) = 0;
        dru((std.jq*)_This);
    }
    return _This;
}

/// <summary>
/// Passes the same address to dsa under two types.
/// </summary>
internal static void drn(std.jq* _This) {
    dsa((std.ke*)_This, (std.le*)_This);
}

/// <summary>
/// Creates an empty circular list. One 12-byte node is allocated and its first two words point back
/// at itself, so moving forward or back from the head returns to the head. The node's address
/// becomes the first word of _This.
/// </summary>
internal static void dro(std.ja* _This) {
      std.jr* _Head = dod((std.kn*)_This, 1);
    *(int*)(_Head) = (int)_Head;
    *(int*)((nint)_Head + 4) = (int)_Head;
    *(int*)(_This) = (int)_Head;
}

/// <summary>
/// cqm receives the head address while the node is still allocated, and only afterward is the
/// 12-byte head freed. Reversing the two calls would pass freed memory to cqm.
/// </summary>
internal static void drp(std.ja* _This) {
    cqm((std.kn*)_This, *(int*)(_This));
    delete((void*)*(int*)(_This), 12u);
}

/// <summary>
/// Same empty-list setup as dro, but the head node comes from dgb.
/// </summary>
internal static void drq(std.jb* _This) {
      std.jt* _Head = dgb((std.ko*)_This, 1);
    *(int*)(_Head) = (int)_Head;
    *(int*)((nint)_Head + 4) = (int)_Head;
    *(int*)(_This) = (int)_Head;
}

/// <summary>
/// Same teardown order as drp: cqp runs before the 12-byte head is freed.
/// </summary>
internal static void drr(std.jb* _This) {
    cqp((std.ko*)_This, *(int*)(_This));
    delete((void*)*(int*)(_This), 12u);
}

/// <summary>
/// Same setup as drm, on a std.jq: both words are zeroed, then dru runs.
/// </summary>
internal static std.jq* drt(std.jq* _This, std.lf* _Parg) {
    {
        *(int*)(_This) = 0;
        *(int*)((nint)_This + 4) = 0;
        dru((std.jq*)_This);
    }
    return _This;
}
}
