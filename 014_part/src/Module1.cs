internal partial class Module1
{
    /// <summary>
    /// Returns _Where whatever size is passed, so no memory is allocated here and the object is
    /// built in storage the caller already owns.
    /// </summary>
    internal unsafe static void* @new(uint __unnamed000, void* _Where, i.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal unsafe static void delete(void* A_0, void* A_1, i.__clr_placement_new_t A_2)
    {
    }

    /// <summary>
    /// Reads the 32-bit word at byte offset 4 of the handle and reports true for any non-zero
    /// value, false only for exactly 0.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool bxu(bs.dll.Handle* handle)
    {
        return *(int*)((nint)handle + 4) != 0;
    }

    /// <summary>
    /// Same as the three-argument overload: the address _Where comes back as is, so the caller must
    /// supply storage of at least _Size bytes.
    /// </summary>
    internal unsafe static void* @new(uint _Size, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Passes the address of the exception_ptr to __ExceptionPtrDestroy; the eight bytes of c
    /// themselves are not freed and can be reused.
    /// </summary>
    internal unsafe static void byf(std.exception_ptr* c)
    {
        __ExceptionPtrDestroy((void*)c);
    }

    /// <summary>
    /// Copy-construct: both 4-byte words of c are set to 0 before __ExceptionPtrCopy runs, so the
    /// copy writes into an empty target rather than whatever bytes were there; c is returned so
    /// calls can be chained.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static std.exception_ptr* byg(std.exception_ptr* c, std.exception_ptr* _Rhs)
    {
        *(int*)c = 0;
        *(int*)((nint)c + 4) = 0;

        __ExceptionPtrCopy((void*)c, (void*)_Rhs);

        return c;
    }

    /// <summary>
    /// Returns c without reading or writing any bytes of it or of A_0.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static std.fc* byl(std.fc* c, std.fc* A_0)
    {
        return c;
    }

    internal unsafe static void* byq(uint _Bytes)
    {
        return @new(_Bytes);
    }

    /// <summary>
    /// These container and iterator hooks have empty bodies, so calling them changes neither c nor
    /// any argument.
    /// </summary>
    internal unsafe static void bys(std._Container_base0* c)
    {
    }

    internal unsafe static void byt(std._Container_base0* c, std._Container_base0* A_0)
    {
    }

    internal unsafe static void byu(std._Container_base0* c, std._Fake_allocator* A_0)
    {
    }

    internal unsafe static void byv(std._Iterator_base0* c, void* A_0)
    {
    }

    /// <summary>
    /// Returns null for every iterator, so callers see no container attached to it.
    /// </summary>
    internal unsafe static std._Container_base0* byw(std._Iterator_base0* c)
    {
        return null;
    }

    /// <summary>
    /// Assignment that writes two words: offset 4 of c is set to 0, then the first word is copied
    /// from _Right; the word at offset 4 of _Right is never read.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static std._Iterator_base12* byx(std._Iterator_base12* c, std._Iterator_base12* _Right)
    {
        *(int*)((nint)c + 4) = 0;
        *(int*)c = *(int*)_Right;
        return c;
    }

    /// <summary>
    /// Unlike byx, only the first word is copied and offset 4 of c is left as it was.
    /// </summary>
    internal unsafe static std._Iterator_base12* byy(std._Iterator_base12* c, std._Iterator_base12* _Right)
    {
        *(int*)c = *(int*)_Right;
        return c;
    }

    /// <summary>
    /// Returns c with no bytes written; bza below has an empty body.
    /// </summary>
    internal unsafe static std._Fake_proxy_ptr_impl* byz(std._Fake_proxy_ptr_impl* c, std._Fake_allocator* A_0, std._Container_base0* A_1)
    {
        return c;
    }

    internal unsafe static void bza(std._Fake_proxy_ptr_impl* c)
    {
    }

    internal unsafe static void bzf(std._Ref_count_base* c)
    {
    }

    /// <summary>
    /// Returns null for every type_info passed in.
    /// </summary>
    internal unsafe static void* bzj(std._Ref_count_base* c, type_info* A_0)
    {
        return null;
    }

    /// <summary>
    /// Sets the two 32-bit counters at offsets 4 and 8 to 1 each; the first word of c is not
    /// written.
    /// </summary>
    internal unsafe static std._Ref_count_base* bzk(std._Ref_count_base* c)
    {
        *(int*)((nint)c + 4) = 1;
        *(int*)((nint)c + 8) = 1;
        return c;
    }

    /// <summary>
    /// Zeroes the first two 32-bit words of c and returns it.
    /// </summary>
    internal unsafe static std.fz* bzt(std.fz* c)
    {
        *(int*)c = 0;
        *(int*)((nint)c + 4) = 0;
        return c;
    }

    /// <summary>
    /// bzu and bzv reinterpret c as another type and forward it unchanged to cmg and cly.
    /// </summary>
    internal unsafe static void bzu(std.ga* c)
    {
        cmg((std.jo*)c);
    }

    internal unsafe static void bzv(std.fw* c)
    {
        cly((std.jk*)c);
    }

    /// <summary>
    /// True when the 32-bit word at offset 4 of the thread object is non-zero.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool bzw(std.thread* c)
    {
        return *(int*)((nint)c + 4) != 0;
    }

    /// <summary>
    /// Stores the _This pointer, cast to a 32-bit int, in the first word of c.
    /// </summary>
    internal unsafe static ba.__l2.gl* cax(ba.__l2.gl* c, HWBookshelfCore* _This)
    {
        *(int*)c = (int)_This;
        return c;
    }

    internal unsafe static void cay(std.gm* c)
    {
        ckh((std.hw*)c);
    }

    /// <summary>
    /// Reads the Message pointer kept at offset 40 of the core and builds the managed copy with
    /// cez; cez dereferences it right away, so the field must be set before this call.
    /// </summary>
    internal unsafe static CliMessage caz(HWBookshelfCore* c)
    {
        return cez(c, (bs.dll.Message*)(*(int*)((nint)c + 40)));
    }

    /// <summary>
    /// Predicate: true when the 32-bit value at offset 48 of book equals the value captured in c by
    /// cbg.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cbf(am.__l5.dy* c, bs.dll.Book* book)
    {
        return *(int*)((nint)book + 48) == *(int*)c;
    }

    /// <summary>
    /// Copies the value d points to, not the pointer d, so later cbf calls compare against this
    /// snapshot even if the caller's variable changes.
    /// </summary>
    internal unsafe static am.__l5.dy* cbg(am.__l5.dy* c, uint* d)
    {
        *(int*)c = *(int*)d;
        return c;
    }

    /// <summary>
    /// Same capture as cbg, for another holder type.
    /// </summary>
    internal unsafe static am.__l2.go* cbi(am.__l2.go* c, uint* d)
    {
        *(int*)c = *(int*)d;
        return c;
    }

    /// <summary>
    /// Reads the Book pointer at offset 44 of the core and converts it with cfb.
    /// </summary>
    internal unsafe static CliBook cbj(HWBookshelfCore* c)
    {
        return cfb(c, (bs.dll.Book*)(*(int*)((nint)c + 44)));
    }

    /// <summary>
    /// Stores the Location pointer that d points to, not the address d itself.
    /// </summary>
    internal unsafe static ah.__l9.gq* cbp(ah.__l9.gq* c, bs.dll.Location** d)
    {
        *(int*)c = *(int*)d;
        return c;
    }

    /// <summary>
    /// Captures two pointer values, the provider at offset 0 and the category at offset 4, each
    /// read through its double pointer.
    /// </summary>
    internal unsafe static al.__l2.gr* cbs(al.__l2.gr* c, bs.dll.ContentProvider** d, bs.dll.Category** f)
    {
        *(int*)c = *(int*)d;
        *(int*)((nint)c + 4) = *(int*)f;
        return c;
    }

    /// <summary>
    /// Captures the magazine pointer at offset 0 and the issue pointer at offset 4.
    /// </summary>
    internal unsafe static ao.__l2.gu* cca(ao.__l2.gu* c, bs.dll.Magazine** d, bs.dll.Issue** f)
    {
        *(int*)c = *(int*)d;
        *(int*)((nint)c + 4) = *(int*)f;
        return c;
    }

    /// <summary>
    /// Reads the Issue pointer at offset 48 of the core and converts it with cey.
    /// </summary>
    internal unsafe static CliIssue ccb(HWBookshelfCore* c)
    {
        return cey(c, (bs.dll.Issue*)(*(int*)((nint)c + 48)));
    }

    /// <summary>
    /// Fills 13 bytes of c: three pointer values at offsets 0, 4 and 8, then only the single byte
    /// of the bool at offset 12.
    /// </summary>
    internal unsafe static ax.__l2.gv* ccf(ax.__l2.gv* c, bs.dll.ContentProvider** d, sbyte** f, sbyte** h, bool* n)
    {
        *(int*)c = *(int*)d;
        *(int*)((nint)c + 4) = *(int*)f;
        *(int*)((nint)c + 8) = *(int*)h;
        *(byte*)((nint)c + 12) = (*(byte*)n);
        return c;
    }

    /// <summary>
    /// The provider pointer goes in the first word; f is copied with chs into the object embedded
    /// at offset 4, not stored as a pointer.
    /// </summary>
    internal unsafe static ay.__l2.gw* cci(ay.__l2.gw* c, bs.dll.ContentProvider** d, std.dl* f)
    {
        *(int*)c = *(int*)d;
        chs((std.dl*)((nint)c + 4), f);
        return c;
    }

    /// <summary>
    /// Stores _This at offset 0 and the magazine pointer read through d at offset 4.
    /// </summary>
    internal unsafe static ak.__l2.gz* cct(ak.__l2.gz* c, HWBookshelfCore* _This, bs.dll.Magazine** d)
    {
        *(int*)c = (int)_This;
        *(int*)((nint)c + 4) = *(int*)d;
        return c;
    }

    /// <summary>
    /// ccu and ccv differ only in the fixed ContentProviderType passed to cdb, ARTICLE here and
    /// SERIES in ccv.
    /// </summary>
    internal unsafe static System.Collections.Generic.List<CliContentProvider> ccu(HWBookshelfCore* c)
    {
        return cdb(c, bs.dll.ContentProviderType.ARTICLE);
    }

    internal unsafe static System.Collections.Generic.List<CliContentProvider> ccv(HWBookshelfCore* c)
    {
        return cdb(c, bs.dll.ContentProviderType.SERIES);
    }

    /// <summary>
    /// Reads the head of the category list at offset 52 of the core; ceu turns the whole tree into
    /// managed objects.
    /// </summary>
    internal unsafe static System.Collections.Generic.List<CliCategory> ccx(HWBookshelfCore* c)
    {
        return ceu(c, (bs.dll.Category*)(*(int*)((nint)c + 52)));
    }

    /// <summary>
    /// Captures a provider pointer at offset 0 and a string pointer at offset 4.
    /// </summary>
    internal unsafe static at.__l2.ha* cda(at.__l2.ha* c, bs.dll.ContentProvider** d, sbyte** f)
    {
        *(int*)c = *(int*)d;
        *(int*)((nint)c + 4) = *(int*)f;
        return c;
    }

    /// <summary>
    /// Note the order of parameters: d is the destination and c is the string pointer stored into
    /// it.
    /// </summary>
    internal unsafe static e.__l2.__Data* cdh(e.__l2.__Data* d, sbyte* c)
    {
        *(int*)d = (int)c;
        return d;
    }

    /// <summary>
    /// Stores the address d itself, not the pointer it holds, unlike cef below, which stores *d.
    /// </summary>
    internal unsafe static e.__l2.hc* cdj(e.__l2.hc* c, sbyte** d)
    {
        *(int*)c = (int)d;
        return c;
    }

    internal unsafe static e.__l2.hd* cdl(e.__l2.hd* c, HWBookshelfCore* _This)
    {
        *(int*)c = (int)_This;
        return c;
    }

    /// <summary>
    /// Recovers the core pointer from the first word of c and passes id on to cab; data is not
    /// read.
    /// </summary>
    internal unsafe static void cdm(e.__l2.he* c, uint id, e.__l2.__Data* data)
    {
        cab((HWBookshelfCore*)(*(int*)c), id);
    }

    internal unsafe static e.__l2.he* cdn(e.__l2.he* c, HWBookshelfCore* _This)
    {
        *(int*)c = (int)_This;
        return c;
    }

    /// <summary>
    /// Stores _This at offset 0 and the string pointer read through d at offset 4.
    /// </summary>
    internal unsafe static au.__l2.hb* cdo(au.__l2.hb* c, HWBookshelfCore* _This, sbyte** d)
    {
        *(int*)c = (int)_This;
        *(int*)((nint)c + 4) = *(int*)d;
        return c;
    }

    /// <summary>
    /// These three forward c, cast to a related type, to cjq, cjt and cjw; cfm, cfo and cfq further
    /// down forward to the same three.
    /// </summary>
    internal unsafe static void cdp(std.hf* c)
    {
        cjq((std.hq*)c);
    }

    internal unsafe static void cdq(std.hg* c)
    {
        cjt((std.hs*)c);
    }

    internal unsafe static void cdr(std.hh* c)
    {
        cjw((std.ht*)c);
    }

    /// <summary>
    /// Stores _This at offset 0 and the location pointer read through d at offset 4.
    /// </summary>
    internal unsafe static ag.__l12.hj* cdx(ag.__l12.hj* c, HWBookshelfCore* _This, bs.dll.Location** d)
    {
        *(int*)c = (int)_This;
        *(int*)((nint)c + 4) = *(int*)d;
        return c;
    }

    internal unsafe static g.__l2.hl* ceb(g.__l2.hl* c, HWBookshelfCore* _This)
    {
        *(int*)c = (int)_This;
        return c;
    }

    internal unsafe static ad.__l2.hk* cec(ad.__l2.hk* c, HWBookshelfCore* _This)
    {
        *(int*)c = (int)_This;
        return c;
    }

    /// <summary>
    /// Stores the pointer that d points to, so the captured string does not depend on d afterwards.
    /// </summary>
    internal unsafe static an.__l2.ed* cef(an.__l2.ed* c, sbyte** d)
    {
        *(int*)c = *(int*)d;
        return c;
    }

    /// <summary>
    /// Predicate: true when the 32-bit value at offset 24 of magazine equals the value captured in
    /// c by cei.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool ceh(ap.__l2.ef* c, bs.dll.Magazine* magazine)
    {
        return *(int*)((nint)magazine + 24) == *(int*)c;
    }

    internal unsafe static ap.__l2.ef* cei(ap.__l2.ef* c, uint* d)
    {
        *(int*)c = *(int*)d;
        return c;
    }

    /// <summary>
    /// Walks a singly linked list whose next pointer sits at offset 36 of each Issue; a null head
    /// gives an empty list, never null. For a chain A to B to null, the result is [cey(A), cey(B)].
    /// </summary>
    internal unsafe static System.Collections.Generic.List<CliIssue> cel(HWBookshelfCore* c, bs.dll.Issue* bsIssues)
    {
        {
            System.Collections.Generic.List<CliIssue> cliIssues = new System.Collections.Generic.List<CliIssue>();
            bs.dll.Issue* i = bsIssues;
            if (i != null)
            {
                do
                {
                    CliIssue cliIssue = cey(c, i);
                    cliIssues.Add(cliIssue);
                    i = (bs.dll.Issue*)(*(int*)((nint)i + 36));
                } while (i != null);
            }
            return cliIssues;
        }
    }

    /// <summary>
    /// Copies the int d points to into offset 0 and the action type f points to into offset 4.
    /// </summary>
    internal unsafe static ai.__l2.hm* ceq(ai.__l2.hm* c, int* d, bs.dll.BookActionType* f)
    {
        *(int*)c = *d;
        *(int*)((nint)c + 4) = *(int*)f;
        return c;
    }

    /// <summary>
    /// Reads the result pointer at offset 64 of the core; null gives a null reference, otherwise
    /// the two leading ints and the UTF-8 string at offset 8 fill a new CliBookActionResult.
    /// </summary>
    internal unsafe static CliBookActionResult cer(HWBookshelfCore* c)
    {
        bs.dll.BookActionResult* bookActionResult = (bs.dll.BookActionResult*)(*(int*)((nint)c + 64));
        if (bookActionResult == null)
        {
            return null!;
        }
        return new CliBookActionResult(*(int*)bookActionResult, *(int*)((nint)bookActionResult + 4), convertUtf8ToWideChar((sbyte*)(*(int*)((nint)bookActionResult + 8))));
    }

    /// <summary>
    /// Each Location node holds the content-type string at 0, the url string at 4, a flag byte at
    /// 8, the size at 12 and the next node at 16; a null head gives an empty list.
    /// </summary>
    internal unsafe static System.Collections.Generic.List<CliLocation> ces(HWBookshelfCore* c, bs.dll.Location* bsLocation)
    {
        {
            System.Collections.Generic.List<CliLocation> cliLocations = new System.Collections.Generic.List<CliLocation>();
            bs.dll.Location* i = bsLocation;
            if (i != null)
            {
                do
                {
                    {
                        CliLocation cliLocation = new CliLocation();
                        cliLocation.contentType = convertUtf8ToWideChar((sbyte*)(*(int*)i));
                        cliLocation.availableLocally = *(byte*)((nint)i + 8) != 0;
                        // The int is reinterpreted as uint, so a stored size above int.MaxValue
                        // keeps its bit pattern instead of turning negative.
                        cliLocation.size = (uint)(*(int*)((nint)i + 12));
                        cliLocation.url = convertUtf8ToWideChar((sbyte*)(*(int*)((nint)i + 4)));
                        cliLocations.Add(cliLocation);
                    }
                    i = (bs.dll.Location*)(*(int*)((nint)i + 16));
                } while (i != null);
            }
            return cliLocations;
        }
    }

    /// <summary>
    /// Each MetaNvp node is three words: name string, value string, then the next node; a null head
    /// gives an empty list.
    /// </summary>
    internal unsafe static System.Collections.Generic.List<CliMetaNvp> cet(HWBookshelfCore* c, bs.dll.MetaNvp* bsMetaNvp)
    {
        {
            System.Collections.Generic.List<CliMetaNvp> cliMetaNvps = new System.Collections.Generic.List<CliMetaNvp>();
            bs.dll.MetaNvp* i = bsMetaNvp;
            if (i != null)
            {
                do
                {
                    {
                        CliMetaNvp cliMetaNvp = new CliMetaNvp();
                        cliMetaNvp.name = convertUtf8ToWideChar((sbyte*)(*(int*)i));
                        cliMetaNvp.value = convertUtf8ToWideChar((sbyte*)(*(int*)((nint)i + 4)));
                        cliMetaNvps.Add(cliMetaNvp);
                    }
                    i = (bs.dll.MetaNvp*)(*(int*)((nint)i + 8));
                } while (i != null);
            }
            return cliMetaNvps;
        }
    }

    /// <summary>
    /// Converts a category tree: each node has name at 0, filter at 4, render-info list at 8, first
    /// child at 12 and next sibling at 16; this loop walks the siblings and recursion handles the
    /// children.
    /// </summary>
    internal unsafe static System.Collections.Generic.List<CliCategory> ceu(HWBookshelfCore* c, bs.dll.Category* bsCategory)
    {
        {
            System.Collections.Generic.List<CliCategory> cliCategories = new System.Collections.Generic.List<CliCategory>();
            bs.dll.Category* i = bsCategory;
            if (i != null)
            {
                do
                {
                    {
                        CliCategory cliCategory = new CliCategory();
                        cliCategory.name = convertUtf8ToWideChar((sbyte*)(*(int*)i));
                        cliCategory.filter = convertUtf8ToWideChar((sbyte*)(*(int*)((nint)i + 4)));
                        cliCategory.renderInfo = cew(c, (bs.dll.RenderInfo*)(*(int*)((nint)i + 8)));
                        // ceu and cev are identical except that each converts children with the
                        // other, so the mutual recursion goes as deep as the tree and ends where a
                        // first-child pointer is null and an empty list comes back.
                        cliCategory.firstChild = cev(c, (bs.dll.Category*)(*(int*)((nint)i + 12)));
                        cliCategories.Add(cliCategory);
                    }
                    i = (bs.dll.Category*)(*(int*)((nint)i + 16));
                } while (i != null);
            }
            return cliCategories;
        }
    }

    /// <summary>
    /// Mirror of ceu; see the node layout there.
    /// </summary>
    internal unsafe static System.Collections.Generic.List<CliCategory> cev(HWBookshelfCore* c, bs.dll.Category* bsCategory)
    {
        {
            System.Collections.Generic.List<CliCategory> cliCategories = new System.Collections.Generic.List<CliCategory>();
            bs.dll.Category* i = bsCategory;
            if (i != null)
            {
                do
                {
                    {
                        CliCategory cliCategory = new CliCategory();
                        cliCategory.name = convertUtf8ToWideChar((sbyte*)(*(int*)i));
                        cliCategory.filter = convertUtf8ToWideChar((sbyte*)(*(int*)((nint)i + 4)));
                        cliCategory.renderInfo = cew(c, (bs.dll.RenderInfo*)(*(int*)((nint)i + 8)));
                        cliCategory.firstChild = ceu(c, (bs.dll.Category*)(*(int*)((nint)i + 12)));
                        cliCategories.Add(cliCategory);
                    }
                    i = (bs.dll.Category*)(*(int*)((nint)i + 16));
                } while (i != null);
            }
            return cliCategories;
        }
    }

    /// <summary>
    /// Each RenderInfo node holds two strings at 0 and 4 and the next node at 8; both strings go
    /// straight to the CliRenderInfo constructor.
    /// </summary>
    internal unsafe static System.Collections.Generic.List<CliRenderInfo> cew(HWBookshelfCore* c, bs.dll.RenderInfo* bsRenderInfo)
    {
        {
            System.Collections.Generic.List<CliRenderInfo> cliRenderInfos = new System.Collections.Generic.List<CliRenderInfo>();
            bs.dll.RenderInfo* i = bsRenderInfo;
            if (i != null)
            {
                do
                {
                    {
                        CliRenderInfo cliRenderInfo = new CliRenderInfo(convertUtf8ToWideChar((sbyte*)(*(int*)i)), convertUtf8ToWideChar((sbyte*)(*(int*)((nint)i + 4))));
                        cliRenderInfos.Add(cliRenderInfo);
                    }
                    i = (bs.dll.RenderInfo*)(*(int*)((nint)i + 8));
                } while (i != null);
            }
            return cliRenderInfos;
        }
    }

    /// <summary>
    /// message must not be null: the two strings at 0 and 4, the type at 8, the parameter list head
    /// at 12 and the int at 16 are read without a check.
    /// </summary>
    internal unsafe static CliMessage cez(HWBookshelfCore* c, bs.dll.Message* message)
    {
        {
            return new CliMessage(
                convertUtf8ToWideChar((sbyte*)(*(int*)message)),
                convertUtf8ToWideChar((sbyte*)(*(int*)((nint)message + 4))),
                (bs.dll.MessageType)(*(int*)((nint)message + 8)),
                cfa(c, (bs.dll.MessageParam*)(*(int*)((nint)message + 12))),
                *(int*)((nint)message + 16)
            );
        }
    }

    /// <summary>
    /// Each MessageParam node has name at 0, value at 4, a selected byte at 8, where any non-zero
    /// value is true, and the next node at 12.
    /// </summary>
    internal unsafe static System.Collections.Generic.List<CliMessageParam> cfa(HWBookshelfCore* c, bs.dll.MessageParam* @params)
    {
        {
            System.Collections.Generic.List<CliMessageParam> cliParams = new System.Collections.Generic.List<CliMessageParam>();
            bs.dll.MessageParam* i = @params;
            if (i != null)
            {
                do
                {
                    {
                        CliMessageParam cliParam = new CliMessageParam();
                        cliParam.name = convertUtf8ToWideChar((sbyte*)(*(int*)i));
                        cliParam.value = convertUtf8ToWideChar((sbyte*)(*(int*)((nint)i + 4)));
                        cliParam.selected = (*(byte*)((nint)i + 8) != 0);
                        cliParams.Add(cliParam);
                    }
                    i = (bs.dll.MessageParam*)(*(int*)((nint)i + 12));
                } while (i != null);
            }
            return cliParams;
        }
    }

    /// <summary>
    /// Same conversion as cer, but the result pointer is passed in rather than read from offset 64
    /// of the core.
    /// </summary>
    internal unsafe static CliBookActionResult cfd(HWBookshelfCore* c, bs.dll.BookActionResult* bookActionResult)
    {
        {
            if (bookActionResult == null)
            {
                return null!;
            }
            return new CliBookActionResult(*(int*)bookActionResult, *(int*)((nint)bookActionResult + 4), convertUtf8ToWideChar((sbyte*)(*(int*)((nint)bookActionResult + 8))));
        }
    }

    /// <summary>
    /// The first word of c is a node pointer; the element is read 8 bytes past the start of that
    /// node, and cfg, cfj, cfs, cfv, cgh, cjj, cjm, cjp, ckb, ckf and ckn use the same offset.
    /// </summary>
    internal unsafe static bs.dll.Magazine** cff(std.hn* c)
    {
        return (bs.dll.Magazine**)(*(int*)c + 8);
    }

    internal unsafe static bs.dll.Magazine** cfg(std.eg* c)
    {
        return (bs.dll.Magazine**)(*(int*)c + 8);
    }

    /// <summary>
    /// Iterators here compare by node pointer alone: this and the other != helpers return true when
    /// the first words differ, and the matching == helpers further down return the opposite.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cfh(std.ho* c, std.ho* _Right)
    {
        return *(int*)c != *(int*)_Right;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cfi(std.em* c, std.em* _Right)
    {
        return *(int*)c != *(int*)_Right;
    }

    internal unsafe static bs.dll.ContentProvider** cfj(std.ee* c)
    {
        return (bs.dll.ContentProvider**)(*(int*)c + 8);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cfk(std.hp* c, std.hp* _Right)
    {
        return *(int*)c != *(int*)_Right;
    }

    internal unsafe static void cfm(std.hq* c)
    {
        cjq((std.hq*)c);
    }

    internal unsafe static void cfo(std.hs* c)
    {
        cjt((std.hs*)c);
    }

    internal unsafe static void cfq(std.ht* c)
    {
        cjw((std.ht*)c);
    }

    internal unsafe static bs.dll.ContentProvider** cfs(std.hu* c)
    {
        return (bs.dll.ContentProvider**)(*(int*)c + 8);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cft(std.ex* c, std.ex* _Right)
    {
        return *(int*)c != *(int*)_Right;
    }

    internal unsafe static bs.dll.Book** cfv(std.hv* c)
    {
        return (bs.dll.Book**)(*(int*)c + 8);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cfw(std.dr* c, std.dr* _Right)
    {
        return *(int*)c == *(int*)_Right;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cfx(std.en* c, std.en* _Right)
    {
        return *(int*)c != *(int*)_Right;
    }

    /// <summary>
    /// Clears the word at offset 36, the same word cib tests and that chu, cjs, cjv, cjy and cki
    /// also zero.
    /// </summary>
    internal unsafe static std.gm* cfy(std.gm* c, void* A_0)
    {
        *(int*)((nint)c + 36) = 0;
        return c;
    }

    internal unsafe static void cfz(std.hw* c)
    {
        ckh(c);
    }

    /// <summary>
    /// Hands the buffer pointer to the caller and zeroes the stored word, so a later cgc passes 0
    /// to ffp rather than the buffer just returned.
    /// </summary>
    internal unsafe static sbyte* cga(msclr.interop.details.hx* c)
    {
        int number = *(int*)c;
        *(int*)c = 0;
        return (sbyte*)number;
    }

    /// <summary>
    /// Unlike cga, the stored pointer is left in place, so the object keeps it.
    /// </summary>
    internal unsafe static sbyte* cgb(msclr.interop.details.hx* c)
    {
        return (sbyte*)(*(int*)c);
    }

    /// <summary>
    /// Passes the stored pointer to ffp.
    /// </summary>
    internal unsafe static void cgc(msclr.interop.details.hx* c)
    {
        ffp((sbyte*)(*(int*)c));
    }

    /// <summary>
    /// Stores the pointer returned by ffk for _size bytes in the first word, ready for cgb, cga or
    /// cgc.
    /// </summary>
    internal unsafe static msclr.interop.details.hx* cgd(msclr.interop.details.hx* c, uint _size)
    {
        *(int*)c = (int)ffk(_size);
        return c;
    }

    internal unsafe static uint* cgh(std.el* c)
    {
        return (uint*)(*(int*)c + 8);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cgi(std.db* c, std.db* _Right)
    {
        return *(int*)c != *(int*)_Right;
    }

    /// <summary>
    /// Writes the first word of c into d and returns d; cgt, cgv, cgz, chb, chi, chk, cii and ciq
    /// copy the same way.
    /// </summary>
    internal unsafe static std.el* cgn(std.ja* c, std.el* d)
    {
        *(int*)d = *(int*)c;
        return d;
    }

    /// <summary>
    /// Passes c, its own first word and _Val to cqq; cgy and chh follow the same pattern with cqt
    /// and cra.
    /// </summary>
    internal unsafe static void cgq(std.jb* c, bs.dll.ContentProvider** _Val)
    {
        cqq(c, *(int*)c, _Val);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cgr(std.jb* c)
    {
        return *(int*)((nint)c + 4) == 0;
    }

    internal unsafe static uint cgs(std.jb* c)
    {
        return (uint)(*(int*)((nint)c + 4));
    }

    internal unsafe static std.hu* cgt(std.jb* c, std.hu* d)
    {
        *(int*)d = *(int*)c;
        return d;
    }

    internal unsafe static std.ee* cgv(std.jb* c, std.ee* d)
    {
        *(int*)d = *(int*)c;
        return d;
    }

    internal unsafe static void cgy(std.gs* c, bs.dll.Magazine** _Val)
    {
        cqt(c, *(int*)c, _Val);
    }

    internal unsafe static std.hn* cgz(std.gs* c, std.hn* d)
    {
        *(int*)d = *(int*)c;
        return d;
    }

    internal unsafe static std.eg* chb(std.gs* c, std.eg* d)
    {
        *(int*)d = *(int*)c;
        return d;
    }

    /// <summary>
    /// Forwards c unchanged to cky; chm does the same with clf.
    /// </summary>
    internal unsafe static void chd(std.gs* c)
    {
        cky(c);
    }

    /// <summary>
    /// Copy-construct: both words are zeroed first so ckx starts from a blank object, and only then
    /// does ckz copy from _Right.
    /// </summary>
    internal unsafe static std.gs* fkm(std.gs* c, std.gs* _Right)
    {
        *(int*)c = 0;
        *(int*)((nint)c + 4) = 0;
        ckx(c);
        ckz(c, _Right);
        return c;
    }

    internal unsafe static void chh(std.gn* c, bs.dll.Book** _Val)
    {
        cra(c, *(int*)c, _Val);
    }

    internal unsafe static std.hv* chi(std.gn* c, std.hv* d)
    {
        *(int*)d = *(int*)c;
        return d;
    }

    internal unsafe static std.dq* chk(std.gn* c, std.dq* d)
    {
        *(int*)d = *(int*)c;
        return d;
    }

    internal unsafe static void chm(std.gn* c)
    {
        clf(c);
    }

    /// <summary>
    /// Same order as fkm: zero both words, run cle, then copy from _Right with clh.
    /// </summary>
    internal unsafe static std.gn* fkn(std.gn* c, std.gn* _Right)
    {
        *(int*)c = 0;
        *(int*)((nint)c + 4) = 0;
        cle(c);
        clh(c, _Right);
        return c;
    }

    /// <summary>
    /// Forwards c, cast to another type, to clq.
    /// </summary>
    internal unsafe static sbyte* cho(std.dl* c)
    {
        return clq((std.ki*)c);
    }

    /// <summary>
    /// Counts bytes up to the terminating zero and calls the three-argument chp with that length:
    /// for "abc", ptr2 stops at index 3 and 3 is passed; for an empty string the loop is skipped
    /// and 0 is passed.
    /// </summary>
    internal unsafe static std.dl* chp(std.dl* c, sbyte* _Ptr)
    {
        sbyte* ptr2 = _Ptr;
        if (*_Ptr != 0)
        {
            do
            {
                ptr2 = (sbyte*)((nint)ptr2 + 1);
            } while (*ptr2 != 0);
        }
        int ptr3 = (int)((nint)ptr2 - (nint)_Ptr);
        return chp(c, _Ptr, (uint)ptr3);
    }

    /// <summary>
    /// Assigning an object to itself returns at once, so clk and cln only run when c and _Right are
    /// different objects.
    /// </summary>
    internal unsafe static std.dl* chr(std.dl* c, std.dl* _Right)
    {
        std.dl* ptr = c;
        if (ptr == _Right)
        {
            return c;
        }
        clk(c);
        cln(c, _Right);
        return c;
    }

    internal unsafe static std.fy* cht(std.jj* c)
    {
        return (std.fy*)(*(int*)c);
    }

    /// <summary>
    /// Clears the word at offset 36 and returns c.
    /// </summary>
    internal unsafe static std.fw* chu(std.fw* c, void* A_0)
    {
        *(int*)((nint)c + 36) = 0;
        return c;
    }

    internal unsafe static void chw(std.jk* c)
    {
        cly(c);
    }

    /// <summary>
    /// Returns the address 16 bytes past the node pointer held in the first word of c.
    /// </summary>
    internal unsafe static std.jm* chy(std.jl* c)
    {
        return (std.jm*)(*(int*)c + 16);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool chz(std.jn* c, std.jn* _Right)
    {
        return *(int*)c != *(int*)_Right;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cia(std.jn* c, std.jn* _Right)
    {
        return *(int*)c == *(int*)_Right;
    }

    /// <summary>
    /// True when the word at offset 36 is non-zero, the word that the constructors of this pattern
    /// set to 0.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cib(std.ga* c)
    {
        return *(int*)((nint)c + 36) != 0;
    }

    internal unsafe static void cid(std.jo* c)
    {
        cmg(c);
    }

    /// <summary>
    /// True when the first two words are equal; cih returns the first and cig the second of these
    /// same two words.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cif(std.jp* c)
    {
        return *(int*)c == *(int*)((nint)c + 4);
    }

    internal unsafe static std.fy* cig(std.jp* c)
    {
        return (std.fy*)(*(int*)((nint)c + 4));
    }

    internal unsafe static std.fy* cih(std.jp* c)
    {
        return (std.fy*)(*(int*)c);
    }

    internal unsafe static std.jj* cii(std.jp* c, std.jj* d)
    {
        *(int*)d = *(int*)c;
        return d;
    }

    /// <summary>
    /// True when the first word of c is non-zero.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cik(std.fy* c)
    {
        return *(int*)c != 0;
    }

    /// <summary>
    /// Calls bzh with the word at offset 4 only when it is non-zero; a zero word leads to no call.
    /// </summary>
    internal unsafe static void cim(std.fy* c)
    {
        uint space = (uint)(*(int*)((nint)c + 4));
        if ((int)space != 0)
        {
            bzh(space);
        }
    }

    /// <summary>
    /// Sets both words to 0, so cif on the result is true and cik is false.
    /// </summary>
    internal unsafe static std.fy* cin(std.fy* c, void* A_0)
    {
        *(int*)c = 0;
        *(int*)((nint)c + 4) = 0;
        return c;
    }

    /// <summary>
    /// Looks up _Keyval with crx and stores the pointer it returns in the first word of d.
    /// </summary>
    internal unsafe static std.jl* cip(std.jq* c, std.jl* d, bs.dll.CallbackTypes* _Keyval)
    {
        *(int*)d = (int)crx(c, _Keyval);
        return d;
    }

    internal unsafe static std.jl* ciq(std.jq* c, std.jl* d)
    {
        *(int*)d = *(int*)c;
        return d;
    }

    /// <summary>
    /// These constructors store the node pointer A_0 in the first word; the second argument is not
    /// written anywhere.
    /// </summary>
    internal unsafe static std.el* cir(std.el* c, std.jr* A_0, std.js* A_1)
    {
        *(int*)c = (int)A_0;
        return c;
    }

    internal unsafe static std.hu* cis(std.hu* c, std.jt* A_0, std.ju* A_1)
    {
        *(int*)c = (int)A_0;
        return c;
    }

    internal unsafe static std.ee* cit(std.ee* c, std.jt* A_0, std.ju* A_1)
    {
        *(int*)c = (int)A_0;
        return c;
    }

    internal unsafe static std.hn* ciu(std.hn* c, std.jv* A_0, std.jw* A_1)
    {
        *(int*)c = (int)A_0;
        return c;
    }

    internal unsafe static std.eg* civ(std.eg* c, std.jv* A_0, std.jw* A_1)
    {
        *(int*)c = (int)A_0;
        return c;
    }

    internal unsafe static std.hv* ciw(std.hv* c, std.jx* A_0, std.jy* A_1)
    {
        *(int*)c = (int)A_0;
        return c;
    }

    internal unsafe static std.dq* cix(std.dq* c, std.jx* A_0, std.jy* A_1)
    {
        *(int*)c = (int)A_0;
        return c;
    }

    internal unsafe static void ciy(std.kc* c)
    {
    }

    internal unsafe static std.jj* ciz(std.jj* c, std.fy* A_0, std._Container_base0* A_1)
    {
        *(int*)c = (int)A_0;
        return c;
    }

    internal unsafe static std.jl* cja(std.jl* c, std.kd* A_0, std.ke* A_1)
    {
        *(int*)c = (int)A_0;
        return c;
    }

    internal unsafe static std.db* cjb(std.db* c, std.jr* A_0, std.js* A_1)
    {
        *(int*)c = (int)A_0;
        return c;
    }

    internal unsafe static std.hp* cjc(std.hp* c, std.jt* A_0, std.ju* A_1)
    {
        *(int*)c = (int)A_0;
        return c;
    }

    internal unsafe static std.ho* cjd(std.ho* c, std.jv* A_0, std.jw* A_1)
    {
        *(int*)c = (int)A_0;
        return c;
    }

    internal unsafe static std.dr* cje(std.dr* c, std.jx* A_0, std.jy* A_1)
    {
        *(int*)c = (int)A_0;
        return c;
    }

    internal unsafe static void cjf(std.ki* c)
    {
    }

    internal unsafe static std.jn* cjg(std.jn* c, std.kd* A_0, std.ke* A_1)
    {
        *(int*)c = (int)A_0;
        return c;
    }

    /// <summary>
    /// Returns _Val without reading it.
    /// </summary>
    internal unsafe static std.jm* cjh(std.jm* _Val)
    {
        return _Val;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cji(std.ho* c, std.ho* _Right)
    {
        return *(int*)c == *(int*)_Right;
    }

    internal unsafe static bs.dll.Magazine** cjj(std.ho* c)
    {
        return (bs.dll.Magazine**)(*(int*)c + 8);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cjk(std.em* c, std.em* _Right)
    {
        return *(int*)c == *(int*)_Right;
    }

    internal unsafe static bs.dll.Magazine** cjm(std.em* c)
    {
        return (bs.dll.Magazine**)(*(int*)c + 8);
    }

    /// <summary>
    /// Stores _Pnode in the first word; _Plist is not kept, so ==, != and element access depend
    /// only on the node pointer.
    /// </summary>
    internal unsafe static std.em* cjn(std.em* c, std.jv* _Pnode, std.jw* _Plist)
    {
        *(int*)c = (int)_Pnode;
        return c;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cjo(std.hp* c, std.hp* _Right)
    {
        return *(int*)c == *(int*)_Right;
    }

    internal unsafe static bs.dll.ContentProvider** cjp(std.hp* c)
    {
        return (bs.dll.ContentProvider**)(*(int*)c + 8);
    }

    /// <summary>
    /// cjs, cjv, cjy and cki each clear offset 36 and return c, the same step as cfy and chu.
    /// </summary>
    internal unsafe static std.hq* cjs(std.hq* c)
    {
        *(int*)((nint)c + 36) = 0;
        return c;
    }

    internal unsafe static std.hs* cjv(std.hs* c)
    {
        *(int*)((nint)c + 36) = 0;
        return c;
    }

    internal unsafe static std.ht* cjy(std.ht* c)
    {
        *(int*)((nint)c + 36) = 0;
        return c;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cjz(std.ex* c, std.ex* _Right)
    {
        return *(int*)c == *(int*)_Right;
    }

    internal unsafe static bs.dll.ContentProvider** ckb(std.ex* c)
    {
        return (bs.dll.ContentProvider**)(*(int*)c + 8);
    }

    internal unsafe static std.ex* ckc(std.ex* c, std.jt* _Pnode, std.ju* _Plist)
    {
        *(int*)c = (int)_Pnode;
        return c;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool ckd(std.en* c, std.en* _Right)
    {
        return *(int*)c == *(int*)_Right;
    }

    internal unsafe static bs.dll.Book** ckf(std.en* c)
    {
        return (bs.dll.Book**)(*(int*)c + 8);
    }

    internal unsafe static std.en* ckg(std.en* c, std.jx* _Pnode, std.jy* _Plist)
    {
        *(int*)c = (int)_Pnode;
        return c;
    }

    internal unsafe static std.hw* cki(std.hw* c)
    {
        *(int*)((nint)c + 36) = 0;
        return c;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool ckl(std.db* c, std.db* _Right)
    {
        return *(int*)c == *(int*)_Right;
    }

    /// <summary>
    /// Returns the address 8 bytes past the node pointer held in c, typed as a uint pointer.
    /// </summary>
    internal unsafe static uint* ckn(std.db* c)
    {
        return (uint*)(*(int*)c + 8);
    }
}
