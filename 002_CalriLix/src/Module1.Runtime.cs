/// <summary>
/// The C++ runtime support the module's start-up and shut-down code reads and calls, and the
/// conversions and file opening behind CConvert and SynolorFile.
/// </summary>
internal partial class Module1
{
    // The DllMain and vcclrit reasons; unchecked((uint)-1) means none is recorded.
    internal static uint __native_dllmain_reason = unchecked((uint)-1);
    internal static uint __native_vcclrit_reason = unchecked((uint)-1);
    // 0 while the native start-up has not run, 2 once it has.
    internal static int __native_startup_state;
    // NativeRuntimeStarted: the native runtime was started here and must be ended here.
    internal static bool InitializedPerDomain;
    internal static bool InitializedDefaultDomain;
    internal static bool UninitializerRegistered;
    internal static bool NativeRuntimeStarted;
    // The number of domains that loaded the module.
    internal static int DomainCount;
    internal static unsafe delegate*<void>* __onexitbegin_m;
    internal static unsafe delegate*<void>* __onexitend_m;
    internal static ulong __exit_list_size;
    internal static unsafe std._Fac_node* _Fac_head;
    internal static object DomainLock;

    /// <summary>
    /// Per-domain start-up may run only outside DllMain, where the loader lock is not held.
    /// </summary>
    internal static bool CanInitializeDomain()
    {
        return !IsInDllMain();
    }

    /// <summary>
    /// The native start-up belongs to the default domain.
    /// </summary>
    internal static bool IsDefaultDomain()
    {
        return System.AppDomain.CurrentDomain.IsDefaultAppDomain();
    }

    internal static void InitializeNative()
    {
        __native_startup_state = 2;
        NativeRuntimeStarted = true;
        InitializedDefaultDomain = true;
    }

    internal static unsafe void InitializeDomain(CrtImplementationDetails.LanguageSupport* c)
    {
        if (NeedsInitialization())
        {
            if (IsDefaultDomain() && !InitializedDefaultDomain)
            {
                InitializeDefaultAppDomain(c);
            }
            InitializedPerDomain = true;
        }
        InitializeUninitializer(c);
        UninitializerRegistered = true;
        ExitHookArmed = 1;
    }

    internal static unsafe void UninitializeNative()
    {
        UninitializeDefaultDomain(null);
    }

    /// <summary>
    /// Runs the domain's exit functions, last registered first, and frees their table.
    /// </summary>
    internal static unsafe void _app_exit_callback()
    {
        if (__onexitbegin_app_domain == null)
        {
            return;
        }
        delegate*<void>* begin = (delegate*<void>*)_decode_pointer(__onexitbegin_app_domain);
        delegate*<void>* end = (delegate*<void>*)_decode_pointer(__onexitend_app_domain);
        while (--end >= begin)
        {
            delegate*<void> pf = (delegate*<void>)_decode_pointer(*end);
            pf();
        }
        System.Runtime.InteropServices.Marshal.FreeHGlobal(new System.IntPtr(begin));
        __onexitbegin_app_domain = null;
        __onexitend_app_domain = null;
    }

    /// <summary>
    /// Runs the module's exit functions, last registered first, and frees their table.
    /// </summary>
    internal static unsafe void _exit_callback()
    {
        if (__onexitbegin_m == null)
        {
            return;
        }
        delegate*<void>* begin = (delegate*<void>*)_decode_pointer(__onexitbegin_m);
        delegate*<void>* end = (delegate*<void>*)_decode_pointer(__onexitend_m);
        while (--end >= begin)
        {
            delegate*<void> pf = (delegate*<void>)_decode_pointer(*end);
            pf();
        }
        System.Runtime.InteropServices.Marshal.FreeHGlobal(new System.IntPtr(begin));
        __onexitbegin_m = null;
        __onexitend_m = null;
    }

    /// <summary>
    /// Adds pf to the domain's exit functions, doubling the table when it is full. Returns 0, or
    /// -1 when no table was set up.
    /// </summary>
    internal static unsafe int _atexit_m_appdomain(delegate*<void> pf)
    {
        if (__onexitbegin_app_domain == null)
        {
            return -1;
        }
        delegate*<void>* begin = (delegate*<void>*)_decode_pointer(__onexitbegin_app_domain);
        delegate*<void>* end = (delegate*<void>*)_decode_pointer(__onexitend_app_domain);
        ulong count = (ulong)(end - begin);
        if (count == __exit_list_size_app_domain)
        {
            __exit_list_size_app_domain *= 2;
            begin = (delegate*<void>*)System.Runtime.InteropServices.Marshal.ReAllocHGlobal(new System.IntPtr(begin), new System.IntPtr((long)__exit_list_size_app_domain * sizeof(delegate*<void>))).ToPointer();
            end = begin + count;
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(begin);
        }
        *end = (delegate*<void>)_encode_pointer(pf);
        __onexitend_app_domain = (delegate*<void>*)_encode_pointer(end + 1);
        return 0;
    }

    internal static unsafe void DestroyFacNode(std._Fac_node* c)
    {
        if (c->facet != null)
        {
            FacetDecref(c->facet);
        }
    }

    internal static void StoreDomainLock(object value)
    {
        DomainLock = value;
    }

    internal static object GetDomainLock()
    {
        return DomainLock;
    }

    internal static void ClearDomainLock()
    {
        DomainLock = null;
    }

    /// <summary>
    /// Parses a decimal number, or a hexadecimal one when iHex is non-zero, with an optional 0x.
    /// Returns 0, or 32 when the text is empty, holds another character or does not fit.
    /// </summary>
    internal static unsafe int ParseUInt(CConvert* c, sbyte* pString, uint* pResult, int iHex)
    {
        string text = new string(pString).Trim();
        System.Globalization.NumberStyles style = System.Globalization.NumberStyles.None;
        if (iHex != 0)
        {
            style = System.Globalization.NumberStyles.AllowHexSpecifier;
            if (text.StartsWith("0x") || text.StartsWith("0X"))
            {
                text = text.Substring(2);
            }
        }
        uint value;
        if (!uint.TryParse(text, style, System.Globalization.CultureInfo.InvariantCulture, out value))
        {
            return 32;
        }
        *pResult = value;
        return 0;
    }

    /// <summary>
    /// Parses up to iMax octets separated by ':', '-', '.' or spaces, hexadecimal when iHex is
    /// non-zero, starting at octet iFirst of pOctets. Returns the number of octets parsed, or -1
    /// when one is not a number below 256 or there are more than iMax.
    /// </summary>
    internal static unsafe int ParseOctets(CConvert* c, sbyte* pText, byte* pOctets, int iMax, int iHex, int iFirst)
    {
        string[] parts = new string(pText).Split(new char[] { ':', '-', '.', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length > iMax - iFirst)
        {
            return -1;
        }
        System.Globalization.NumberStyles style = iHex != 0 ? System.Globalization.NumberStyles.AllowHexSpecifier : System.Globalization.NumberStyles.None;
        for (int i = 0; i < parts.Length; i++)
        {
            byte octet;
            if (!byte.TryParse(parts[i], style, System.Globalization.CultureInfo.InvariantCulture, out octet))
            {
                return -1;
            }
            pOctets[iFirst + i] = octet;
        }
        return parts.Length;
    }

    /// <summary>
    /// Opens the file object on the named path: type 1 asks for a folder, any other type for a
    /// file. Returns 0 when it exists, or 2 when it does not.
    /// </summary>
    internal static unsafe int OpenPath(SynolorFile* c, ushort wFileType, sbyte* pcaName)
    {
        string path = new string(pcaName);
        bool found = wFileType == 1 ? System.IO.Directory.Exists(path) : System.IO.File.Exists(path);
        return found ? 0 : 2;
    }

    /// <summary>
    /// Clears an unsigned SNMP value.
    /// </summary>
    internal static unsafe void DestroySnmpUInt32(SnmpUInt32* c)
    {
        c->value = 0;
        c->valid = false;
    }

    internal static unsafe void DestroyVb(Vb* c)
    {
        VbDestroy(c);
    }
}
