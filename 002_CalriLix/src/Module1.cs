internal partial class Module1
{
    /// <summary>
    /// Reports whether __native_dllmain_reason holds anything other than unchecked((uint)-1), which
    /// is uint.MaxValue (4294967295) and is the value every test in this group treats as "no reason
    /// recorded". The U1 return attribute makes the bool a single byte when it is marshaled to
    /// native code. IsInProcessAttach and IsInProcessDetach narrow the same field to the exact
    /// values 1 and 0.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsInDllMain()
    {
        return __native_dllmain_reason != unchecked((uint)-1);
    }

    /// <summary>
    /// True only for the exact value 1. The sentinel and every other value give false, so this test
    /// and IsInProcessDetach can never both be true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsInProcessAttach()
    {
        return __native_dllmain_reason == 1U;
    }

    /// <summary>
    /// True only when the reason is exactly 0. Because 0 differs from the sentinel, a true result
    /// here also makes IsInDllMain true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsInProcessDetach()
    {
        return __native_dllmain_reason == 0U;
    }

    /// <summary>
    /// Same sentinel test as IsInDllMain, applied to __native_vcclrit_reason. IsSafeForManagedCode
    /// lets a true result from this field override whatever the DllMain reason says.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsInVcclrit()
    {
        return __native_vcclrit_reason != unchecked((uint)-1);
    }

    /// <summary>
    /// Decides in three steps. If no DllMain reason is recorded, the result is true. Otherwise a
    /// recorded vcclrit reason also gives true. Otherwise the result is true only when the DllMain
    /// reason is neither 1 nor 0. Example: reason 1 with the vcclrit field at the sentinel passes
    /// both early checks and yields false, while reason 2 in the same situation yields true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode()
    {
        if (__native_dllmain_reason == unchecked((uint)-1))
        {
            return true;
        }
        if (__native_vcclrit_reason != unchecked((uint)-1))
        {
            return true;
        }

        return __native_dllmain_reason != 1U && __native_dllmain_reason != 0U;
    }

    /// <summary>
    /// Ignores cookie and returns 0 on every call, with the same void*-in, int-out shape as
    /// UninitializeDefaultDomain. GC.KeepAlive receives a freshly boxed int, so it keeps no caller
    /// object alive and changes no state.
    /// </summary>
    internal static unsafe int DoNothing(void* cookie)
    {
        System.GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when CanInitializeDomain() holds and InitializedPerDomain is false, or when IsDefaultDomain() holds, InitializedDefaultDomain is false and
    /// __native_startup_state is still 0. The &amp;&amp; binds tighter than ||, so the
    /// startup-state test applies only to the second branch.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        return (CanInitializeDomain() && !InitializedPerDomain) ||
            (IsDefaultDomain() && !InitializedDefaultDomain &&
            (__native_startup_state == 0));
    }

    /// <summary>
    /// Reports only the UninitializerRegistered flag. No counter, latch or progress field is
    /// consulted.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool NeedsUninitialization()
    {
        return UninitializerRegistered;
    }

    /// <summary>
    /// With ExitHookArmed back at 0, the next DomainUnload returns at its first check without
    /// touching ExitInProgress, DomainCount or the exit callback.
    /// </summary>
    internal static void ResetExitHookArmed()
    {
        ExitHookArmed = 0;
    }

    /// <summary>
    /// ExitInProgress is the one-shot latch that DomainUnload claims with Interlocked.Exchange.
    /// Clearing it lets the next armed DomainUnload win the exchange and run the exit path again,
    /// including another DomainCount decrement. Call it only when such a second run is intended.
    /// </summary>
    internal static void ResetExitInProgress()
    {
        ExitInProgress = 0;
    }

    /// <summary>
    /// Sets UnloadRegistered to false with a plain, non-interlocked write.
    /// </summary>
    internal static void ResetUnloadRegistered()
    {
        UnloadRegistered = false;
    }

    /// <summary>
    /// Puts StartupProgress back to the zero value of Progress.State, which is the same value the
    /// static field holds before any assignment.
    /// </summary>
    internal static void ResetStartupProgress()
    {
        StartupProgress = 0;
    }

    /// <summary>
    /// Zeroes UnloadProgress. The field has a fixed address, so any pointer already taken to it
    /// stays valid and sees the reset.
    /// </summary>
    internal static void ResetUnloadProgress()
    {
        UnloadProgress = 0;
    }

    /// <summary>
    /// Resets ExitProgress only. The exit latches ExitInProgress and ExitHookArmed have their own
    /// reset methods and are left as they are.
    /// </summary>
    internal static void ResetExitProgress()
    {
        ExitProgress = 0;
    }

    internal static void ResetShutdownProgress()
    {
        // Resets ShutdownProgress to zero, independently of the other three progress fields.
        ShutdownProgress = 0;
    }

    /// <summary>
    /// The message is set before InitializeNative runs, so a load failure inside InitializeNative reports the
    /// default-appdomain text.
    /// </summary>
    internal static unsafe void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* c)
    {
        // The StringBuilder wraps a string that is already complete, so the stored message is
        // exactly the two literals joined, with a trailing newline. SetHandleCellTarget reads the
        // handle from the cell's first eight bytes, so c must have gone through
        // ConstructLanguageSupport before this runs.
        SetHandleCellTarget((GcHandleCell*)c, new System.Text.StringBuilder("The C++ module failed to load while attempting to " + "initialize the default appdomain." + "\n").ToString());
        // If InitializeNative returns normally, the message stays in the cell until the next
        // SetHandleCellTarget on the same cell replaces it.
        InitializeNative();
        return;
    }

    /// <summary>
    /// Stores the unload-registration failure text before registering. A failure inside
    /// RegisterModuleUninitializer then reports this text rather than one left in the cell by
    /// Initialize or InitializeDefaultAppDomain.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void InitializeUninitializer(CrtImplementationDetails.LanguageSupport* c)
    {
        SetHandleCellTarget((GcHandleCell*)c, new System.Text.StringBuilder("The C++ module failed to load during registration for " + "the unload events." + "\n").ToString());
        // DomainUnload fits System.EventHandler because it takes (object, EventArgs) and returns
        // void. The delegate wraps a static method, so it captures no instance.
        RegisterModuleUninitializer(new System.EventHandler(DomainUnload));
        return;
    }

    /// <summary>
    /// Runs _app_exit_callback unconditionally. Unlike DomainUnload, it neither checks
    /// ExitHookArmed nor touches ExitInProgress or DomainCount. Cleanup depends on that, because it
    /// adjusts DomainCount itself and then calls this, so each failed Initialize changes the
    /// counter only once.
    /// </summary>
    internal static void UninitializeAppDomain()
    {
        _app_exit_callback();
        return;
    }

    /// <summary>
    /// The order matters: _exit_callback runs first, and _cexit runs only when NativeRuntimeStarted is set.
    /// __native_startup_state is reset to 0 together with clearing NativeRuntimeStarted, so the native exit path runs
    /// at most once per set of NativeRuntimeStarted.
    /// </summary>
    internal static unsafe int UninitializeDefaultDomain(void* cookie)
    {
        _exit_callback();
        // InitializedPerDomain is cleared whether or not the native runtime was started. After
        // this call, NeedsInitialization's first branch depends only on CanInitializeDomain().
        InitializedPerDomain = false;
        if (NativeRuntimeStarted)
        {
            _cexit();
            __native_startup_state = 0;
            NativeRuntimeStarted = false;
        }
        // Cleared last, after _cexit. Example: NativeRuntimeStarted is true, so _cexit runs and
        // __native_startup_state becomes 0; this line then clears the flag. From here,
        // IsDefaultDomain() alone decides NeedsInitialization's second branch, so the default
        // domain counts as uninitialized again.
        InitializedDefaultDomain = false;
        // Returns 0 on every path, so no failure is reported through the result.
        return 0;
    }

    /// <summary>
    /// PrePrepareMethod asks the runtime to prepare this method ahead of use. The reliability
    /// contract declares that it will not corrupt state and is expected to succeed, which suits a
    /// method registered as the unload handler by InitializeUninitializer.
    /// </summary>
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static void DomainUnload(object source, System.EventArgs arguments)
    {
        // A zero ExitHookArmed makes the whole call a no-op. ResetExitHookArmed produces that
        // state.
        if (ExitHookArmed != 0)
        {
#pragma warning disable 420
            // Interlocked.Exchange returns the previous value. Only the first caller that finds
            // ExitInProgress at 0 enters; every later caller reads 1 and skips both the decrement
            // and the callback until ResetExitInProgress clears the latch.
            if (System.Threading.Interlocked.Exchange(ref ExitInProgress, 1) == 0)
            {
                // The decrement is taken before _app_exit_callback runs. UninitializeNative then runs only for
                // the caller that brought DomainCount to zero, even if the callback changes state.
                bool c = System.Threading.Interlocked.Decrement(ref DomainCount) == 0;

                _app_exit_callback();
                // Example: if DomainCount was 2 it becomes 1, c is false, and only
                // _app_exit_callback runs. If it was 1 it becomes 0, and UninitializeNative
                // follows the callback.
                if (c)
                {
                    UninitializeNative();
                }
            }
#pragma warning restore 420

        }
        return;
    }

    /// <summary>
    /// Gives back the reference that Initialize took, runs the per-domain exit callback, and tears
    /// down native state when that reference was the last. Any exception from these steps is
    /// reported as a nested load exception that carries both innerException (the failure that led
    /// here) and the new failure.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void Cleanup(CrtImplementationDetails.LanguageSupport* c, System.Exception innerException)
    {
        try
        {
            // This pairs with the Interlocked.Increment in Initialize, and UninitializeNative runs only on the
            // transition to zero.
            bool h = System.Threading.Interlocked.Decrement(ref DomainCount) == 0;

            // If UninitializeAppDomain throws, DomainCount has already been decremented, but
            // UninitializeNative is skipped even when h is true, and control goes to the catch
            // clauses below.
            UninitializeAppDomain();

            if (h)
            {
                UninitializeNative();
            }
        }
        catch (System.Exception x2)
        {
            // x2 is the failure from this cleanup and innerException is the one that triggered it;
            // both go to the nested exception. The return is reached only if the imported call
            // returns instead of throwing.
            ThrowNestedModuleLoadException(innerException, x2);
            return;
        }

        catch
        {
            // This general clause catches thrown objects that the typed clause above does not, so
            // null stands in for the cleanup failure.
            ThrowNestedModuleLoadException(innerException, null);
            return;
        }

    }

    /// <summary>
    /// Stores the generic load-failure message, takes one DomainCount reference, and then calls
    /// InitializeDomain. On any failure it gives the reference back through Cleanup and throws a
    /// module load exception built from the cell's current message and the caught exception.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void Initialize(CrtImplementationDetails.LanguageSupport* c)
    {
        bool n = false;
        // Marks the try that follows so that its catch and finally handlers are prepared in
        // advance. They then run without first having to be made ready at the moment a failure
        // occurs.
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetHandleCellTarget((GcHandleCell*)c, new System.Text.StringBuilder("The C++ module failed to load." + "\n").ToString());

            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            // The try is empty and the work sits in finally because, on .NET Framework, a finally
            // block is not interrupted by a thread abort. The increment and n = true therefore
            // happen together or not at all.
            try
            {
            }
            finally
            {
                // DomainCount is shared with Cleanup and DomainUnload, which also use Interlocked
                // on it, and each reference taken here must be given back exactly once. Example:
                // two successful Initialize calls leave 2. The first decrement leaves 1, and only
                // the second reaches 0 and runs UninitializeNative.
                System.Threading.Interlocked.Increment(ref DomainCount);
                n = true;
            }
            // InitializeDomain runs after the counter is taken. If it throws, n is already true and the
            // catch blocks undo the count through Cleanup.
            InitializeDomain(c);
        }
        catch (System.Exception x)
        {
            // Cleanup runs only if the increment happened, which keeps DomainCount balanced.
            if (n)
            {
                Cleanup(c, x);
            }
            // GetHandleCellTarget returns the message set most recently for this cell. That may be
            // a later message set inside InitializeDomain rather than the one set at the start of this method.
            ThrowModuleLoadException(GetHandleCellTarget((GcHandleCell*)c), x);
            return;
        }
        catch
        {
            // Same undo as the typed clause, for thrown objects that are not System.Exception;
            // null replaces the exception in both Cleanup and ThrowModuleLoadException.
            if (n)
            {
                Cleanup(c, null);
            }
            ThrowModuleLoadException(GetHandleCellTarget((GcHandleCell*)c), null);
            return;
        }

    }

    /// <summary>
    /// The LanguageSupport storage is treated as a GcHandleCell, and its first eight bytes receive
    /// a new GCHandle. The same pointer is returned so the caller can use the constructed object
    /// directly. Every construct needs exactly one DestroyLanguageSupport, or the handle stays
    /// allocated.
    /// </summary>
    internal static unsafe CrtImplementationDetails.LanguageSupport* ConstructLanguageSupport(CrtImplementationDetails.LanguageSupport* c)
    {
        AllocHandleCell((GcHandleCell*)c);
        return c;
    }

    /// <summary>
    /// Frees the handle and zeroes the cell. After this, neither the message getter nor the setter
    /// may be used on c until ConstructLanguageSupport runs on it again.
    /// </summary>
    internal static unsafe void DestroyLanguageSupport(CrtImplementationDetails.LanguageSupport* c)
    {
        FreeHandleCell((GcHandleCell*)c);
        return;
    }

    /// <summary>
    /// GCHandle.Alloc(null) creates a normal (strong) handle with no target yet, and its IntPtr
    /// form is written as a 64-bit integer into the cell's first eight bytes. Whatever the cell
    /// held before is overwritten without being read, so a cell that already holds a handle must go
    /// through FreeHandleCell first, or that handle stays allocated.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe GcHandleCell* AllocHandleCell(GcHandleCell* c)
    {
        System.IntPtr h;
        h = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *((long*)c) = h.ToInt64();

        return c;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the stored 64-bit value and frees it. The slot is then set to 0,
    /// so the freed handle value is not left behind for a second free or a later target access.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandleCell(GcHandleCell* c)
    {
        System.IntPtr h;
        h = new System.IntPtr(*((long*)c));
        System.Runtime.InteropServices.GCHandle ex = (System.Runtime.InteropServices.GCHandle)h;
        ex.Free();
        *((long*)c) = 0;

        return;
    }

    /// <summary>
    /// Setting Target on the local GCHandle copy updates the shared handle-table entry, so
    /// GetHandleCellTarget returns the new string afterwards and the previous string is no longer
    /// held by the handle. c is returned unchanged; the calls in this file ignore the result.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe GcHandleCell* SetHandleCellTarget(GcHandleCell* c, string t)
    {
        System.IntPtr h;
        h = new System.IntPtr(*((long*)c));
        System.Runtime.InteropServices.GCHandle ex = (System.Runtime.InteropServices.GCHandle)h;
        ex.Target = t;

        return c;
    }

    /// <summary>
    /// Returns the handle's current target cast to string. The result is null while no message has
    /// been set. SetHandleCellTarget accepts only strings, so the cast holds for cells filled
    /// through it.
    /// </summary>
    internal static unsafe string GetHandleCellTarget(GcHandleCell* c)
    {
        System.IntPtr h;
        h = new System.IntPtr(*((long*)c));
        System.Runtime.InteropServices.GCHandle ex = (System.Runtime.InteropServices.GCHandle)h;
        return (string)ex.Target;
    }

    /// <summary>
    /// Acts as an assignment that leaves *c unchanged and does not read e, returning the
    /// destination as an assignment operator does.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std._Container_base_aux* AssignContainerBase(std._Container_base_aux* c, std._Container_base_aux* e)
    {
        return c;
    }

    /// <summary>
    /// Registers pf with _atexit_m_appdomain. Any non-zero result ends the process through the C
    /// runtime's abort, so a failed registration never returns to the caller.
    /// </summary>
    internal static unsafe void _AtModuleExit_m(delegate*<void> pf)
    {
        if (_atexit_m_appdomain(pf) != 0)
        {
            abort();
        }
        return;
    }

    /// <summary>
    /// Frees every node on the list headed by _Fac_head while holding the lock taken by LockitAcquire(0).
    /// </summary>
    internal static unsafe void _Fac_tidy_m()
    {
        bool n;
        n = false;
        std._Fac_node* c;
        int e;
        // e is the lock index given to both LockitAcquire and LockitRelease. Using one variable
        // for both keeps the pair on the same lock.
        e = 0;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            // Same empty-try pattern as Initialize: the lock is acquired and n is set inside one
            // finally block, so the outer finally releases the lock exactly when it was acquired,
            // even if freeing a node throws.
            try
            {
            }
            finally
            {
                LockitAcquire(e);
                n = true;
            }

            while (_Fac_head != null)
            {
                // The head moves on before the node is deleted, so _Fac_head never points at freed
                // memory. Example: for the list A → B, the first pass deletes A with the head at
                // B, the second deletes B with the head null, and the loop ends.
                c = _Fac_head;
                // The first pointer-sized field of each node holds the next node; it is read
                // through a cast to a node pointer pointer.
                _Fac_head = *(std._Fac_node**)_Fac_head;
                // Flag bit 1 asks DeleteFacNode to free the node's memory as well as run DestroyFacNode on
                // it.
                DeleteFacNode(c, 1U);
            }
        }
        finally
        {
            if (n)
            {
                LockitRelease(e);
            }
        }

        return;
    }

    /// <summary>
    /// DestroyFacNode runs in every case. Bit 1 of e additionally frees the memory through delete,
    /// which is bound to C free. The returned pointer equals c, but after a call with that bit set
    /// it must not be dereferenced.
    /// </summary>
    internal static unsafe void* DeleteFacNode(std._Fac_node* c, uint e)
    {
        DestroyFacNode(c);
        if ((e & 1U) != 0U)
        {
            delete(c);
        }
        return c;
    }

    /// <summary>
    /// Same shape as AssignContainerBase: *c stays as it was, e is not read, and c is returned.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.NativeObject64* AssignNativeObject(std.NativeObject64* c, std.NativeObject64* e)
    {
        return c;
    }

    /// <summary>
    /// DomainHandle holds a raw GCHandle value, which GCHandle.FromIntPtr rebuilds and which is
    /// returned boxed as ValueType. Callers unbox it to GCHandle and must handle the null result
    /// when no handle is stored, including after SetDomainLock or AddLockRef has cleared the field.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe System.ValueType GetDomainHandle()
    {
        if (DomainHandle != null)
        {
            System.IntPtr c = new System.IntPtr(DomainHandle);
            return (System.Runtime.InteropServices.GCHandle.FromIntPtr(c));
        }
        else
        {
            return null;
        }

    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void SetDomainLock(object value)
    {
        // DomainHandle is cleared before StoreDomainLock runs, so GetDomainHandle returns null from then on.
        DomainHandle = null;
        StoreDomainLock(value);
        return;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsLockInitialized()
    {
        // The lock counts as initialized exactly when GetDomainLock returns a non-null object.
        // AtexitDepth plays no part in this test.
        return GetDomainLock() != null;
    }

    /// <summary>
    /// The first reference creates a new lock object and starts the count from 0 before the
    /// increment, so it ends at 1; later calls only increment. Example: three calls from an
    /// uninitialized state give AtexitDepth 3, and three ReleaseLockRef or RemoveLockRef calls
    /// bring it back to 0 and clear the lock.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void AddLockRef()
    {
        if (!IsLockInitialized())
        {
            object c = new object();
            DomainHandle = null;
            StoreDomainLock(c);
            // Resetting here means that a negative count left by an extra release does not carry
            // over: a newly created lock always starts counting from this call.
            AtexitDepth = 0;
        }

        AtexitDepth++;

        return;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static void ReleaseLockRef()
    {

        // Must be balanced with AddLockRef. ClearDomainLock runs only when the count reaches exactly 0. An
        // extra release makes the count negative and ClearDomainLock is not called.
        AtexitDepth--;
        if (AtexitDepth == 0)
        {
            ClearDomainLock();
        }
        return;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static void EnterLock()
    {
        // Monitor.Enter is given whatever GetDomainLock() returns. It throws ArgumentNullException if the
        // lock was never initialized, so use TryEnterLock when that is possible.
        System.Threading.Monitor.Enter(GetDomainLock());
        return;
    }

    /// <summary>
    /// Monitor.Exit needs the calling thread to own the monitor of the same object EnterLock
    /// entered. Otherwise it throws SynchronizationLockException, and a null lock object throws
    /// ArgumentNullException. If the lock was cleared and recreated between enter and exit, this
    /// call would target a different object.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ExitLock()
    {
        System.Threading.Monitor.Exit(GetDomainLock());
        return;
    }

    /// <summary>
    /// Enters only when a lock object exists and reports whether it did. A true result must be
    /// matched by an exit on the same thread; a false result needs none.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool c = false;
        if (IsLockInitialized())
        {
            EnterLock();
            c = true;
        }
        return c;
    }

    /// <summary>
    /// Exits only when a lock object exists. It cannot tell whether this thread entered, so call it
    /// only after a TryEnterLock that returned true.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool c = false;
        if (IsLockInitialized())
        {
            ExitLock();
            c = true;
        }
        return c;
    }

    /// <summary>
    /// Takes a lock reference in every case, then reports whether a lock object exists. Each call,
    /// whatever it returns, therefore needs one matching RemoveLockRef to keep AtexitDepth
    /// balanced.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool InitializeLock()
    {
        AddLockRef();
        return IsLockInitialized();
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static void RemoveLockRef()
    {
        // Same counting rule as ReleaseLockRef: ClearDomainLock runs on the transition to 0 only.
        AtexitDepth--;
        if (AtexitDepth == 0)
        {
            ClearDomainLock();
        }
        return;
    }

    /// <summary>
    /// Sets up the module exit list: 32 function-pointer slots allocated with AllocHGlobal, stored
    /// as an encoded begin pointer with the end pointer equal to it, which marks the list as empty.
    /// Returns 1 on success and 0 when InitializeLock reports no lock. AllocHGlobal throws
    /// OutOfMemoryException rather than returning null.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        int c = 0;
        if (InitializeLock())
        {
            // In a 64-bit process the size is 32 × 8 = 256 bytes. AllocHGlobal does not zero the
            // block, so slots past the end pointer hold arbitrary bytes.
            System.IntPtr e = System.Runtime.InteropServices.Marshal.AllocHGlobal(32 * sizeof(delegate*<void>));

            // The end pointer copies the already encoded value, so both begin and end must pass
            // through _decode_pointer before any slot is read or written.
            __onexitbegin_m = (delegate*<void>*)_encode_pointer(e.ToPointer());

            __onexitend_m = __onexitbegin_m;

            // __exit_list_size records the capacity in slots and must match the 32 used in the allocation.
            __exit_list_size = 32;
            c = 1;
        }
        return c;
    }

    /// <summary>
    /// Same layout as _initatexit_m, for the app-domain list fields. The result is 1 whether or not
    /// InitializeLock reports a lock; when it does not, the three list fields keep whatever they
    /// held before.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        if (InitializeLock())
        {
            System.IntPtr c = System.Runtime.InteropServices.Marshal.AllocHGlobal(32 * sizeof(delegate*<void>));
            // The pointer is stored encoded, like __onexitbegin_m above. Begin and end must both be decoded
            // before use.
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(c.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32;
        }
        return 1;
    }

    /// <summary>
    /// Returns the handle of the module that defines ThisModule, which is the module whose metadata
    /// ResolveMethod searches.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetModuleHandle()
    {
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// The parameter is typed as a function pointer but carries a method metadata token, and the
    /// cast to int keeps its low 32 bits. The token is resolved in this module, and
    /// GetFunctionPointer gives the entry address of the method's native code, which is returned as
    /// a callable pointer. A token that does not name a method here makes ResolveMethodHandle
    /// throw.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethod(delegate*<void*> methodToken)
    {
        System.ModuleHandle e = GetModuleHandle();
        System.RuntimeMethodHandle h = e.ResolveMethodHandle((int)methodToken);
        System.IntPtr c = h.GetFunctionPointer();
        return (delegate*<void*>)c.ToPointer();
    }

    /// <summary>
    /// Forwards to C strchr. The result points at the first byte equal to _Ch converted to char, or
    /// is null when no such byte occurs before the terminator. Searching for 0 returns a pointer to
    /// the terminator itself.
    /// </summary>
    internal static unsafe sbyte* strchr(sbyte* _Str, int _Ch)
    {
        return NativeStrchr(_Str, _Ch);
    }

    /// <summary>
    /// Construction sets up nothing and hands back c. The matching DestroyConvert is empty as well.
    /// </summary>
    internal static unsafe CConvert* ConstructConvert(CConvert* c)
    {
        return c;
    }

    internal static unsafe void DestroyConvert(CConvert* c)
    {
    }

    /// <summary>
    /// Returns ParseUInt's status unchanged. The meaning of pResult and iHex is defined by ParseUInt.
    /// </summary>
    internal static unsafe int StringToUInt(CConvert* c, sbyte* pString, uint* pResult, int iHex)
    {
        return ParseUInt(c, pString, pResult, iHex);
    }

    /// <summary>
    /// Uppercases ASCII letters only, by subtracting 32. Example: 'q' (113) becomes 'Q' (81).
    /// Digits, 'A' to 'Z', and bytes above 127 (negative as sbyte) come back unchanged. e is not
    /// used.
    /// </summary>
    internal static unsafe sbyte ToUpper(CConvert* e, sbyte c)
    {
        if (c >= 'a' && c <= 'z')
        {
            c = (sbyte)(c - 32);
        }
        return c;
    }

    /// <summary>
    /// Parses exactly six octets from pMAC into pOctets, so pOctets must hold at least 6 bytes. Any
    /// other count from ParseOctets becomes error 32, and exactly 6 becomes 0.
    /// </summary>
    internal static unsafe int ParseMac(CConvert* c, sbyte* pMAC, byte* pOctets)
    {
        int e = ParseOctets(c, pMAC, pOctets, 6, 1, 0);
        if (e != 6)
        {
            e = 32;
        }
        else
        {
            e = 0;
        }
        return e;
    }

    /// <summary>
    /// Calls the ANSI CreateDirectoryA, so lpPathName is read as a NUL-terminated byte string in
    /// the current code page. The Win32 result comes back unchanged: non-zero on success, or 0 on
    /// failure, with the reason available from GetLastError.
    /// </summary>
    internal static unsafe int CreateDirectory(sbyte* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes)
    {
        return CreateDirectoryA(lpPathName, lpSecurityAttributes);
    }

    /// <summary>
    /// Destroying a file object releases nothing here, so DeleteFileObject's only effect is the
    /// optional free.
    /// </summary>
    internal static unsafe void DestroyFile(SynolorFile* c)
    {
    }

    /// <summary>
    /// The file object itself is passed to OpenPath as the name argument, so the object must begin with
    /// its NUL-terminated path.
    /// </summary>
    internal static unsafe int OpenByType(SynolorFile* c, ushort wFileType)
    {
        return OpenPath(c, wFileType, (sbyte*)c);
    }

    /// <summary>
    /// As in OpenByType, the start of the file object is used as the path. Both outcomes give a
    /// non-zero result: success passes CreateDirectoryA's non-zero value through, and failure
    /// becomes 38150. Callers therefore tell them apart by comparing with 38150, not by testing for
    /// zero.
    /// </summary>
    internal static unsafe int CreateFolder(SynolorFile* c)
    {
        int e = CreateDirectory((sbyte*)c, null);
        if (e == 0)
        {
            e = 38150;
        }
        return e;
    }

    /// <summary>
    /// Returns -1 for every object and changes no state.
    /// </summary>
    internal static unsafe int ReadStub(SynolorFile* c)
    {
        return -1;
    }

    /// <summary>
    /// Returns -1 for every object, like ReadStub, and writes nothing.
    /// </summary>
    internal static unsafe int WriteStub(SynolorFile* c)
    {
        return -1;
    }

    /// <summary>
    /// Returns -1 and leaves *pdwFilesize unwritten, so callers must check the result before
    /// reading the size.
    /// </summary>
    internal static unsafe int GetSizeStub(SynolorFile* c, uint* pdwFilesize)
    {
        return -1;
    }

    /// <summary>
    /// DestroyFile runs first, then bit 1 of e frees the object with delete. Because DestroyFile is
    /// empty, calling this without bit 1 leaves the object exactly as it was. The returned pointer
    /// is c either way.
    /// </summary>
    internal static unsafe void* DeleteFileObject(SynolorFile* c, uint e)
    {
        DestroyFile(c);
        if ((e & 1U) != 0U)
        {
            delete(c);
        }
        return c;
    }

    /// <summary>
    /// DestroySnmp releases the owned SnmpHandle and the value table. Bit 1 of e then frees the
    /// CCobraSNMP memory itself, after which c must not be used.
    /// </summary>
    internal static unsafe void* DeleteSnmpObject(CCobraSNMP* c, uint e)
    {
        DestroySnmp(c);
        if ((e & 1U) != 0U)
        {
            delete(c);
        }
        return c;
    }

    /// <summary>
    /// Assignment that returns the destination without reading e or changing *c.
    /// </summary>
    internal static unsafe SnmpSyntax* AssignSyntax(SnmpSyntax* c, SnmpSyntax* e)
    {
        return c;
    }

    /// <summary>
    /// Returns the fixed syntax code 66, whatever the object holds. GetGauge32Syntax returns the
    /// same 66, so this code alone does not tell the two types apart.
    /// </summary>
    internal static unsafe uint GetUInt32Syntax(SnmpUInt32* c)
    {
        return 66;
    }

    /// <summary>
    /// Returns the fixed code 67, independent of the object's contents.
    /// </summary>
    internal static unsafe uint GetTimeTicksSyntax(TimeTicks* c)
    {
        return 67;
    }

    /// <summary>
    /// Returns the fixed code 65, which differs from the 66 of the SnmpUInt32 getter.
    /// </summary>
    internal static unsafe uint GetCounter32Syntax(Counter32* c)
    {
        return 65;
    }

    /// <summary>
    /// Counter32 is torn down through the SnmpUInt32 teardown by a pointer cast, which requires
    /// Counter32 to begin with the SnmpUInt32 layout.
    /// </summary>
    internal static unsafe void DestroyCounter32(Counter32* c)
    {
        DestroySnmpUInt32((SnmpUInt32*)c);
        return;
    }

    /// <summary>
    /// Returns 66, the same value as GetUInt32Syntax.
    /// </summary>
    internal static unsafe uint GetGauge32Syntax(Gauge32* c)
    {
        return 66;
    }

    /// <summary>
    /// Returns the fixed code 70 for every Counter64.
    /// </summary>
    internal static unsafe uint GetCounter64Syntax(Counter64* c)
    {
        return 70;
    }

    /// <summary>
    /// Reports every Counter64 as valid; no field is read.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsCounter64Valid(Counter64* c)
    {
        return true;
    }

    /// <summary>
    /// Returns the fixed code 68 for every OpaqueStr.
    /// </summary>
    internal static unsafe uint GetOpaqueSyntax(OpaqueStr* c)
    {
        return 68;
    }

    /// <summary>
    /// Forwards to OctetStrAssign through a pointer cast, so OpaqueStr must begin with the OctetStr
    /// layout. The returned SnmpSyntax pointer is whatever OctetStrAssign returns.
    /// </summary>
    internal static unsafe SnmpSyntax* AssignOpaque(OpaqueStr* c, SnmpSyntax* val)
    {
        return OctetStrAssign((OctetStr*)c, val);
    }

    /// <summary>
    /// Teardown goes through OctetStrDestroy with the same cast as AssignOpaque.
    /// </summary>
    internal static unsafe void DestroyOpaque(OpaqueStr* c)
    {
        OctetStrDestroy((OctetStr*)c);
        return;
    }

    /// <summary>
    /// A plain Address reports syntax 0 and, through IsAddressValid, is never valid. IpAddress and
    /// UdpAddress supply their own codes and types below.
    /// </summary>
    internal static unsafe uint GetAddressSyntax(Address* c)
    {
        return 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsAddressValid(Address* c)
    {
        return false;
    }

    /// <summary>
    /// Returns type_ip without reading the address.
    /// </summary>
    internal static unsafe Address.addr_type GetIpAddressType(IpAddress* c)
    {
        return Address.addr_type.type_ip;
    }

    /// <summary>
    /// Returns the fixed code 64 for every IpAddress.
    /// </summary>
    internal static unsafe uint GetIpAddressSyntax(IpAddress* c)
    {
        return 64;
    }

    /// <summary>
    /// Returns 4, a different code from the 64 used for IpAddress.
    /// </summary>
    internal static unsafe uint GetUdpAddressSyntax(UdpAddress* c)
    {
        return 4;
    }

    /// <summary>
    /// Returns type_udp without reading the address.
    /// </summary>
    internal static unsafe Address.addr_type GetUdpAddressType(UdpAddress* c)
    {
        return Address.addr_type.type_udp;
    }

    /// <summary>
    /// GenAddress teardown releases nothing here.
    /// </summary>
    internal static unsafe void DestroyGenAddress(GenAddress* c)
    {
    }

    /// <summary>
    /// Every GenAddress reports valid, whatever it holds.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsGenAddressValid(GenAddress* c)
    {
        return true;
    }

    /// <summary>
    /// Same pattern as the other Delete helpers: DestroyVb always runs, bit 1 of e frees the
    /// memory, and c is returned.
    /// </summary>
    internal static unsafe void* DeleteVb(Vb* c, uint e)
    {
        DestroyVb(c);
        if ((e & 1U) != 0U)
        {
            delete(c);
        }
        return c;
    }

    /// <summary>
    /// The uint is cast to int in an unchecked context, so values above int.MaxValue wrap to
    /// negative numbers. Example: 4294967295 is stored as -1.
    /// </summary>
    internal static unsafe void SetHandleRetries(SnmpHandle* c, uint iRetries)
    {
        c->retries = (int)iRetries;
        return;
    }

    internal static unsafe int SetValue(SnmpHandle* c, sbyte* pcaOid, int iType, sbyte* pcaValue)
    {
        // SetHandleSyntax must run before SetHandleOid and QueueHandleValue, because each of these steps acts on the same handle
        // state.
        int e = SetHandleSyntax(c, iType);
        if (e != 0)
        {
            return e;
        }

        // If this step fails, the syntax already set by SetHandleSyntax stays on the handle; no
        // earlier step is undone.
        e = SetHandleOid(c, pcaOid);
        if (e != 0)
        {
            return e;
        }

        // This value is passed to QueueHandleValue here and in AddSetValue for the set path. Get paths pass
        // 129, AddValue passes 1 and the integer adders pass 2, so keep each value with its
        // matching operation.
        // Size 0 is passed here. Only the get and Add overloads with buffers pass a real iSize.
        e = QueueHandleValue(c, pcaValue, 130, 0);
        if (e != 0)
        {
            return e;
        }

        // SendHandleSet sends the prepared request. The Add* variants stop before this step so that several
        // values can be queued.
        e = SendHandleSet(c);
        return e;
    }

    /// <summary>
    /// Same steps as SetValue, but with 129 and iSize, and the request is finished by SendHandleGet. pcaValue
    /// must have room for iSize bytes.
    /// </summary>
    internal static unsafe int GetValue(SnmpHandle* c, sbyte* pcaOid, int iType, sbyte* pcaValue, int iSize)
    {
        int e = SetHandleSyntax(c, iType);
        if (e != 0)
        {
            return e;
        }

        e = SetHandleOid(c, pcaOid);
        if (e != 0)
        {
            return e;
        }

        e = QueueHandleValue(c, pcaValue, 129, iSize);
        if (e != 0)
        {
            return e;
        }

        e = SendHandleGet(c);
        return e;
    }

    /// <summary>
    /// Single-uint form of GetValue. The destination is piValue and the size passed is 0. It
    /// otherwise follows the buffer overload step for step and ends in SendHandleGet.
    /// </summary>
    internal static unsafe int GetValue(SnmpHandle* c, sbyte* pcaOid, int iType, uint* piValue)
    {
        int e = SetHandleSyntax(c, iType);
        if (e != 0)
        {
            return e;
        }

        e = SetHandleOid(c, pcaOid);
        if (e != 0)
        {
            return e;
        }

        e = QueueHandleValue(c, piValue, 129, 0);
        if (e != 0)
        {
            return e;
        }

        e = SendHandleGet(c);
        return e;
    }

    /// <summary>
    /// Queues a get for pcaOid into a buffer of iSize bytes and returns without sending. The
    /// request goes out only when SendHandleGet is later called on c.
    /// </summary>
    internal static unsafe int AddGetValue(SnmpHandle* c, sbyte* pcaOid, int iType, sbyte* pcaValue, int iSize)
    {
        int e = SetHandleSyntax(c, iType);
        if (e != 0)
        {
            return e;
        }

        e = SetHandleOid(c, pcaOid);
        if (e != 0)
        {
            return e;
        }

        e = QueueHandleValue(c, pcaValue, 129, iSize);
        return e;
    }

    /// <summary>
    /// uint form of AddGetValue: size 0, same 129 code, no send.
    /// </summary>
    internal static unsafe int AddGetValue(SnmpHandle* c, sbyte* pcaOid, int iType, uint* iValue)
    {
        int e = SetHandleSyntax(c, iType);
        if (e != 0)
        {
            return e;
        }

        e = SetHandleOid(c, pcaOid);
        if (e != 0)
        {
            return e;
        }

        e = QueueHandleValue(c, iValue, 129, 0);
        return e;
    }

    /// <summary>
    /// Queues with code 1 and the caller's iSize; nothing is sent here.
    /// </summary>
    internal static unsafe int AddValue(SnmpHandle* c, sbyte* pcaOid, int iType, sbyte* pcaValue, int iSize)
    {
        int e = SetHandleSyntax(c, iType);
        if (e != 0)
        {
            return e;
        }

        e = SetHandleOid(c, pcaOid);
        if (e != 0)
        {
            return e;
        }

        e = QueueHandleValue(c, pcaValue, 1, iSize);
        return e;
    }

    /// <summary>
    /// uint form of AddValue: code 1, size 0, no send.
    /// </summary>
    internal static unsafe int AddValue(SnmpHandle* c, sbyte* pcaOid, int iType, uint* iValue)
    {
        int e = SetHandleSyntax(c, iType);
        if (e != 0)
        {
            return e;
        }

        e = SetHandleOid(c, pcaOid);
        if (e != 0)
        {
            return e;
        }

        e = QueueHandleValue(c, iValue, 1, 0);
        return e;
    }

    /// <summary>
    /// Identical to SetValue up to and including QueueHandleValue with 130. SendHandleSet has to be
    /// called separately.
    /// </summary>
    internal static unsafe int AddSetValue(SnmpHandle* c, sbyte* pcaOid, int iType, sbyte* pcaValue)
    {
        int e = SetHandleSyntax(c, iType);
        if (e != 0)
        {
            return e;
        }

        e = SetHandleOid(c, pcaOid);
        if (e != 0)
        {
            return e;
        }

        e = QueueHandleValue(c, pcaValue, 130, 0);
        return e;
    }

    /// <summary>
    /// uint form of AddSetValue: code 130, size 0, no send.
    /// </summary>
    internal static unsafe int AddSetValue(SnmpHandle* c, sbyte* pcaOid, int iType, uint* iValue)
    {
        int e = SetHandleSyntax(c, iType);
        if (e != 0)
        {
            return e;
        }

        e = SetHandleOid(c, pcaOid);
        if (e != 0)
        {
            return e;
        }

        e = QueueHandleValue(c, iValue, 130, 0);
        return e;
    }

    /// <summary>
    /// Queues the text value with code 2 and size 0, without sending.
    /// </summary>
    internal static unsafe int AddIntegerValue(SnmpHandle* c, sbyte* pcaOid, int iType, sbyte* pcaValue)
    {
        int e = SetHandleSyntax(c, iType);
        if (e != 0)
        {
            return e;
        }

        e = SetHandleOid(c, pcaOid);
        if (e != 0)
        {
            return e;
        }

        e = QueueHandleValue(c, pcaValue, 2, 0);
        return e;
    }

    /// <summary>
    /// uint form of AddIntegerValue: code 2, size 0, no send.
    /// </summary>
    internal static unsafe int AddIntegerValue(SnmpHandle* c, sbyte* pcaOid, int iType, uint* iValue)
    {
        int e = SetHandleSyntax(c, iType);
        if (e != 0)
        {
            return e;
        }

        e = SetHandleOid(c, pcaOid);
        if (e != 0)
        {
            return e;
        }

        e = QueueHandleValue(c, iValue, 2, 0);
        return e;
    }

    /// <summary>
    /// Construction sets up nothing and returns c, and DestroySubFormat is empty.
    /// </summary>
    internal static unsafe CG_SubFormat* ConstructSubFormat(CG_SubFormat* c)
    {
        return c;
    }

    internal static unsafe void DestroySubFormat(CG_SubFormat* c)
    {
    }

    /// <summary>
    /// Builds a bit mask from a mode rate and a sub-format. An odd iModeRate selects the second
    /// variant: 257 is subtracted, bit 0x00100000 is set, and each rate bit is shifted left by one.
    /// Example: 1025 gives h = 1 and s = 768, so the result is 0x00100000 | 0x1000 = 0x00101000. An
    /// even 1024 gives only 0x1000. c is not used.
    /// </summary>
    internal static unsafe int ComputeSubFormat(CG_SubFormat* c, int iModeRate, int iSubFormat)
    {
        int e;
        int s;
        int h = iModeRate & 1;
        if (h != 0)
        {
            s = iModeRate - 257;
        }
        else
        {
            s = iModeRate;
        }

        if (h == 0)
        {
            e = 0;
        }
        else
        {
            e = 0x00100000;
        }

        // After the adjustment, rates other than 768, 1024, 1280 and 1536 add no rate bit. The
        // result then holds at most the 0x00100000 flag and the sub-format bits.
        switch (s)
        {
            case 768:
                e |= (0x00000800 << h);
                break;
            case 1024:
                e |= (0x00001000 << h);
                break;
            case 1280:
                e |= (0x00002000 << h);
                break;
            case 1536:
                e |= (0x00004000 << h);
                break;
        }

        // Only bits 16 to 18 of iSubFormat survive. Example: 0x00030000 combined with 0x00101000
        // gives 0x00131000, while 0x00080000 contributes nothing.
        e |= (iSubFormat & 0x00070000);
        return e;
    }

    /// <summary>
    /// Walks every channel index of every group reported by pSNMP and calls WriteValue on each. The result
    /// is the first failing WriteValue's error, which ends the walk, or 0.
    /// </summary>
    internal static unsafe int UpdateAllChannels(CG_SubFormat* c, CCobraSNMP* pSNMP)
    {
        uint e;
        uint h;
        int i = 0;

        // GetTxCount is called again on every pass, so a count that changes during the walk changes the
        // number of passes.
        for (e = 0; e < GetTxCount(pSNMP); e++)
        {
            // r is read once per group, so each group's channel count stays fixed for its inner
            // loop.
            uint r = GetTxChannelsPerBundle(pSNMP, e);
            for (h = 0; h < r; h++)
            {
                // The group index e and the channel index h are the last two arguments. With no
                // groups, or only empty ones, WriteValue never runs and i stays 0.
                i = WriteValue(pSNMP, 1, 0, e, h);
                if (i != 0)
                {
                    return i;
                }
            }
        }
        return i;
    }

    /// <summary>
    /// The first pointer-sized field of the object is the owned SnmpHandle. It is deleted together
    /// with its memory before DestroyValueTable tears down the rest of the object.
    /// </summary>
    internal static unsafe void DestroySnmp(CCobraSNMP* c)
    {
        SnmpHandle* e = c->handle;
        if (e != null)
        {
            DeleteSnmpHandle(e, 1U);
        }
        DestroyValueTable(c);
        return;
    }

    /// <summary>
    /// DestroySnmpHandle runs first, then bit 1 of e frees the handle with delete. DestroySnmp
    /// always passes 1.
    /// </summary>
    internal static unsafe void* DeleteSnmpHandle(SnmpHandle* c, uint e)
    {
        DestroySnmpHandle(c);
        if ((e & 1U) != 0U)
        {
            delete(c);
        }
        return c;
    }

    /// <summary>
    /// A null handle makes this a silent no-op. The int is cast to uint, so -1 arrives at
    /// SetHandleTimeout as 4294967295.
    /// </summary>
    internal static unsafe void SetTimeout(CCobraSNMP* c, int iTimeout)
    {
        if (c->handle != null)
        {
            SetHandleTimeout(c->handle, (uint)iTimeout);
        }
        return;
    }

    /// <summary>
    /// A null handle makes this a no-op. The int-to-uint cast here and the uint-to-int cast in
    /// SetHandleRetries cancel out. Example: -1 becomes 4294967295 here and -1 again in retries.
    /// </summary>
    internal static unsafe void SetRetries(CCobraSNMP* c, int iRetries)
    {
        if (c->handle != null)
        {
            SetHandleRetries(c->handle, (uint)iRetries);
        }
        return;
    }

    /// <summary>
    /// Ignored when no handle exists. Otherwise pcaCommunity is passed through unchanged.
    /// </summary>
    internal static unsafe void SetReadCommunity(CCobraSNMP* c, sbyte* pcaCommunity)
    {
        if (c->handle != null)
        {
            SetHandleReadCommunity(c->handle, pcaCommunity);
        }
        return;
    }

    /// <summary>
    /// Same as SetReadCommunity, for the write community.
    /// </summary>
    internal static unsafe void SetWriteCommunity(CCobraSNMP* c, sbyte* pcaCommunity)
    {
        if (c->handle != null)
        {
            SetHandleWriteCommunity(c->handle, pcaCommunity);
        }
        return;
    }

    /// <summary>
    /// FixedAddressValueType keeps each of these static fields at one address, so a pointer taken
    /// to one stays valid. StartupProgress is zeroed by ResetStartupProgress.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static CrtImplementationDetails.Progress.State StartupProgress;
    /// <summary>
    /// Cleared by ResetUnloadRegistered.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static bool UnloadRegistered;
    /// <summary>
    /// Zeroed by ResetShutdownProgress.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static CrtImplementationDetails.Progress.State ShutdownProgress;
    /// <summary>
    /// Zeroed by ResetUnloadProgress.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static CrtImplementationDetails.Progress.State UnloadProgress;
    /// <summary>
    /// A 0/1 latch: DomainUnload sets it to 1 with Interlocked.Exchange, and ResetExitInProgress
    /// returns it to 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static int ExitInProgress;
    /// <summary>
    /// A non-zero value enables the exit path in DomainUnload; ResetExitHookArmed disarms it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static int ExitHookArmed;
    /// <summary>
    /// Zeroed by ResetExitProgress.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static CrtImplementationDetails.Progress.State ExitProgress;
    /// <summary>
    /// Slot capacity of the app-domain exit list. It is 0 until _initatexit_app_domain sets it to
    /// 32.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static ulong __exit_list_size_app_domain = default(ulong);
    /// <summary>
    /// Encoded pointer to the first slot of the app-domain exit list, written by
    /// _initatexit_app_domain.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// Encoded end pointer. It equals the begin pointer right after initialization, meaning the
    /// list has no entries.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Reference count for the domain lock: AddLockRef increments it, ReleaseLockRef and
    /// RemoveLockRef decrement it, and reaching 0 clears the lock.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static int AtexitDepth;
    /// <summary>
    /// Raw GCHandle value read by GetDomainHandle, where null means no handle. SetDomainLock and
    /// AddLockRef set it to null.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType()]
    internal static unsafe void* DomainHandle;


    /// <summary>
    /// Has no DllImport. MethodImplOptions.Unmanaged marks its body as native code, and PreserveSig
    /// passes the return value through without HRESULT translation.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* _getFiberPtrId();


    /// <summary>
    /// Imported from msvcrt with the cdecl convention. The argument is marshaled as a 32-bit signed
    /// integer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void _amsg_exit([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int p0);


    /// <summary>
    /// Native body declared the same way as _getFiberPtrId; it takes and returns nothing.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void __security_init_cookie();


    /// <summary>
    /// Suspends the calling thread for p0 milliseconds; 0 gives up the rest of the current time
    /// slice.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void Sleep([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint p0);


    /// <summary>
    /// Initialize calls this with the message read from the language-support cell and the caught
    /// exception, or null.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcm90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void ThrowModuleLoadException(string p0, System.Exception p1);

    /// <summary>
    /// Message-only overload of the load-failure throw.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcm90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void ThrowModuleLoadException(string p0);



    /// <summary>
    /// Takes neither a message nor an exception.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcm90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void ThrowModuleLoadFailure();



    /// <summary>
    /// Cleanup passes the original load failure first and the cleanup failure, or null, second.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcm90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void ThrowNestedModuleLoadException(System.Exception p0, System.Exception p1);


    /// <summary>
    /// Receives the DomainUnload handler built in InitializeUninitializer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcm90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void RegisterModuleUninitializer(System.EventHandler p0);

    /// <summary>
    /// Runs C runtime termination and then returns to the caller. UninitializeDefaultDomain calls
    /// it only when NativeRuntimeStarted is set.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void _cexit();

    /// <summary>
    /// C++ terminate imported from msvcrt.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void terminate();

    /// <summary>
    /// Takes the facet whose reference is released and returns a facet pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcp90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe std.locale.facet* FacetDecref(std.locale.facet* p0);

    /// <summary>
    /// Two-pointer construction: p0 is the storage to construct and p1 the source object.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcp90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe std.StreamBase* StreamBaseConstruct(std.StreamBase* p0, std.StreamBase* p1);

    /// <summary>
    /// Tears down the stream base at p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcp90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void StreamBaseDestroy(std.StreamBase* p0);

    /// <summary>
    /// Returns a byte-string pointer for the stream base at p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcp90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe sbyte* StreamBaseText(std.StreamBase* p0);

    /// <summary>
    /// Bound to C malloc through EntryPoint; p0 is the byte count. Memory from it must go back
    /// through delete or FreeNative, which are both bound to free.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", EntryPoint = "malloc", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* @new(ulong p0);

    /// <summary>
    /// delete is bound to C free, and every Delete helper in this class calls it when bit 1 of its
    /// flag is set. free accepts a null pointer and does nothing with it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", EntryPoint = "free", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void delete(void* p0);



    /// <summary>
    /// A second managed name for C free, interchangeable with delete.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", EntryPoint = "free", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void FreeNative(void* p0);



    /// <summary>
    /// Acquires the msvcp90 lock selected by p0; _Fac_tidy_m passes 0. Every acquire needs a
    /// LockitRelease with the same index on the same thread.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcp90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void LockitAcquire(int p0);

    /// <summary>
    /// Releases the lock that LockitAcquire took for the same index.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcp90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void LockitRelease(int p0);

    /// <summary>
    /// p0 is the destination and p1 the exception copied from.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcp90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe std.exception* ExceptionCopy(std.exception* p0, std.exception* p1);

    /// <summary>
    /// Tears down the exception object at p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcp90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void ExceptionDestroy(std.exception* p0);

    /// <summary>
    /// C abort ends the process abnormally and does not return; _AtModuleExit_m calls it when
    /// registration fails.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void abort();

    /// <summary>
    /// Returns the encoded form of p0. The exit-list fields store such values, which
    /// _decode_pointer turns back into usable pointers.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* _encode_pointer(void* p0);

    /// <summary>
    /// Reverses _encode_pointer. The begin and end pointers of both exit lists need this step
    /// before use.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* _decode_pointer(void* p0);

    /// <summary>
    /// Returns the encoded form of null, which need not equal a zero pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* _encoded_null();

    /// <summary>
    /// Exception filter taking the platform exception pointers; the int result follows the filter
    /// convention.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);


    /// <summary>
    /// Default-construction overload: only the storage is given.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcp90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe std.StreamBase* StreamBaseConstruct(std.StreamBase* p0);

    /// <summary>
    /// Overload that constructs from a NUL-terminated byte string in p1.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcp90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe std.StreamBase* StreamBaseConstruct(std.StreamBase* p0, sbyte* p1);

    /// <summary>
    /// Assignment from p1 into p0, returning a NativeValue64 pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcp90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe std.NativeValue64* NativeValue64Assign(std.NativeValue64* p0, std.NativeValue64* p1);

    /// <summary>
    /// Takes no arguments and returns an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static int __CxxQueryExceptionSize();

    /// <summary>
    /// Takes an exception-record pointer and returns an int flag.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int __CxxDetectRethrow(void* p0);

    /// <summary>
    /// Takes an exception object pointer and an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    /// <summary>
    /// Four-argument filter returning an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    /// <summary>
    /// C atoi parses optional whitespace, a sign and leading decimal digits, and returns 0 when
    /// there are none.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int atoi(sbyte* p0);

    /// <summary>
    /// Takes two exception-related pointers and returns an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    /// <summary>
    /// C strcpy copies p1 including its terminator into p0 and returns p0. p0 must be large enough,
    /// because no length is checked.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe sbyte* strcpy(sbyte* p0, sbyte* p1);

    /// <summary>
    /// Returns the number of bytes before the terminator as a size_t, marshaled here as ulong.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe ulong strlen(sbyte* p0);

    /// <summary>
    /// Returns the message text of the exception at p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcp90", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe sbyte* ExceptionWhat(std.exception* p0);

    /// <summary>
    /// The EntryPoint binds this managed name to C strchr, which leaves the name strchr free for
    /// the wrapper method above.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", EntryPoint = "strchr", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe sbyte* NativeStrchr(sbyte* p0, int p1);

    /// <summary>
    /// C strcat appends p1 to p0 and returns p0. p0 must have room for both strings and one
    /// terminator.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe sbyte* strcat(sbyte* p0, sbyte* p1);

    /// <summary>
    /// Returns 0 when the stream closes successfully.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int fclose(_iobuf* p0);

    /// <summary>
    /// p1 is a 32-bit offset and p2 the origin. Returns 0 on success.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int fseek(_iobuf* p0, int p1, int p2);

    /// <summary>
    /// Returns the position, or -1 on error. C long is 32 bits on Windows, which matches the int
    /// return type here.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int ftell(_iobuf* p0);

    /// <summary>
    /// Returns the number of whole items written, which is less than p2 on error.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe ulong fwrite(void* p0, ulong p1, ulong p2, _iobuf* p3);

    /// <summary>
    /// A non-zero result means the stream's error indicator is set.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int ferror(_iobuf* p0);

    /// <summary>
    /// Closes a search handle returned by FindFirstFileA.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int FindClose(void* p0);

    /// <summary>
    /// Returns the calling thread's last Win32 error code. Because these imports set SetLastError =
    /// true, Marshal.GetLastWin32Error also gives the value saved after the latest such call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static uint GetLastError();

    /// <summary>
    /// Returns a search handle, which must be closed with FindClose, and fills p1 with the first
    /// match.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* FindFirstFileA(sbyte* p0, _WIN32_FIND_DATAA* p1);


    /// <summary>
    /// Used by the CreateDirectory wrapper above, which passes null security attributes from
    /// CreateFolder.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int CreateDirectoryA(sbyte* p0, _SECURITY_ATTRIBUTES* p1);

    /// <summary>
    /// Returns the number of whole items read, which is less than p2 at end of file or on error.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe ulong fread(void* p0, ulong p1, ulong p2, _iobuf* p3);

    /// <summary>
    /// Fills p2 bytes at p0 with the low byte of p1 and returns p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* memset(void* p0, int p1, ulong p2);

    /// <summary>
    /// Returns null when the file cannot be opened.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe _iobuf* fopen(sbyte* p0, sbyte* p1);

    /// <summary>
    /// Returns 0 when the file was deleted.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int @remove(sbyte* p0);

    /// <summary>
    /// Returns 0 on success.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int fflush(_iobuf* p0);

    /// <summary>
    /// Moves to the start of the stream and clears its error indicator.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void rewind(_iobuf* p0);

    /// <summary>
    /// Returns 0 when p0 was renamed to p1.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int rename(sbyte* p0, sbyte* p1);


    /// <summary>
    /// Fills the structure at p0 with the current local date and time.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void GetLocalTime(_SYSTEMTIME* p0);

    /// <summary>
    /// p0 is the storage for the PDU being constructed.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe Pdu* PduConstruct(Pdu* p0);

    /// <summary>
    /// Tears down the PDU at p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void PduDestroy(Pdu* p0);

    /// <summary>
    /// Copies p1 into p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe Pdu* PduAssign(Pdu* p0, Pdu* p1);

    /// <summary>
    /// Adds the variable binding p1 to the PDU p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe Pdu* PduAddVb(Pdu* p0, Vb* p1);

    /// <summary>
    /// p2 selects which binding of p0 is copied into p1.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int PduGetVb(Pdu* p0, Vb* p1, int p2);

    /// <summary>
    /// C atol; on Windows C long is 32 bits, which matches the int return.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int atol(sbyte* p0);

    /// <summary>
    /// Copy construction from p1 into the storage at p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe Counter32* Counter32Copy(Counter32* p0, Counter32* p1);

    /// <summary>
    /// Assigns any SnmpSyntax value to the Counter32 at p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SnmpSyntax* Counter32Assign(Counter32* p0, SnmpSyntax* p1);

    /// <summary>
    /// Copy construction of a UDP address.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe UdpAddress* UdpAddressConstruct(UdpAddress* p0, UdpAddress* p1);

    /// <summary>
    /// Default construction of a UDP address.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe UdpAddress* UdpAddressConstruct(UdpAddress* p0);

    /// <summary>
    /// Assigns a UDP address from text.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe UdpAddress* UdpAddressAssign(UdpAddress* p0, sbyte* p1);

    /// <summary>
    /// Assigns any SnmpSyntax value to the UDP address.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SnmpSyntax* UdpAddressAssign(UdpAddress* p0, SnmpSyntax* p1);

    /// <summary>
    /// Sets the port number on the UDP address at p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void UdpAddressSetPort(UdpAddress* p0, ushort p1);

    /// <summary>
    /// Returns the port as an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int UdpAddressGetPort(UdpAddress* p0);


    /// <summary>
    /// The bool result is marshaled as one byte.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public extern static unsafe bool UdpAddressSetValue(UdpAddress* p0, uint p1);


    /// <summary>
    /// Parses the text at p1 into p0 and returns a one-byte bool.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public extern static unsafe bool UdpAddressParse(UdpAddress* p0, sbyte* p1);

    /// <summary>
    /// Tears down the UDP address at p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void UdpAddressDestroy(UdpAddress* p0);

    /// <summary>
    /// Copy construction of an IP address.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe IpAddress* IpAddressConstruct(IpAddress* p0, IpAddress* p1);

    /// <summary>
    /// Constructs an IP address from text.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe IpAddress* IpAddressConstruct(IpAddress* p0, sbyte* p1);

    /// <summary>
    /// Assigns any SnmpSyntax value to the IP address.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SnmpSyntax* IpAddressAssign(IpAddress* p0, SnmpSyntax* p1);

    /// <summary>
    /// Returns the length as an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int IpAddressLength(IpAddress* p0);


    /// <summary>
    /// Returns the address value as a uint.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe uint IpAddressValue(IpAddress* p0);


    /// <summary>
    /// Sets the value from p1 and returns a one-byte bool.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public extern static unsafe bool IpAddressSetValue(IpAddress* p0, uint p1);

    /// <summary>
    /// Takes only the address.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void IpAddressFormat(IpAddress* p0);

    /// <summary>
    /// Parses the text at p1 and returns a one-byte bool.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public extern static unsafe bool IpAddressParse(IpAddress* p0, sbyte* p1);


    /// <summary>
    /// Tears down the IP address at p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void IpAddressDestroy(IpAddress* p0);

    /// <summary>
    /// Tears down the base address at p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void AddressDestroy(Address* p0);

    /// <summary>
    /// Copy construction of a generic address.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe GenAddress* GenAddressConstruct(GenAddress* p0, GenAddress* p1);

    /// <summary>
    /// Default construction of a generic address.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe GenAddress* GenAddressConstruct(GenAddress* p0);

    /// <summary>
    /// Assigns any SnmpSyntax value to the generic address.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SnmpSyntax* GenAddressAssign(GenAddress* p0, SnmpSyntax* p1);

    /// <summary>
    /// p2 gives the address type used when parsing the text in p1.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public extern static unsafe bool GenAddressParse(GenAddress* p0, sbyte* p1, Address.addr_type p2);

    /// <summary>
    /// Copy construction of an octet string.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe OctetStr* OctetStrConstruct(OctetStr* p0, OctetStr* p1);

    /// <summary>
    /// Constructs from p2 raw bytes at p1.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe OctetStr* OctetStrConstruct(OctetStr* p0, byte* p1, uint p2);

    /// <summary>
    /// Constructs from a NUL-terminated string.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe OctetStr* OctetStrConstruct(OctetStr* p0, sbyte* p1);

    /// <summary>
    /// Default construction of an octet string.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe OctetStr* OctetStrConstruct(OctetStr* p0);

    /// <summary>
    /// Tears down the octet string at p0; DestroyOpaque also reaches it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void OctetStrDestroy(OctetStr* p0);

    /// <summary>
    /// Assigns any SnmpSyntax value; AssignOpaque forwards here.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SnmpSyntax* OctetStrAssign(OctetStr* p0, SnmpSyntax* p1);

    /// <summary>
    /// Assigns from another octet string.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe OctetStr* OctetStrAssign(OctetStr* p0, OctetStr* p1);

    /// <summary>
    /// Assigns from a NUL-terminated string.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe OctetStr* OctetStrAssign(OctetStr* p0, sbyte* p1);


    /// <summary>
    /// Returns the length as an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int OctetStrLength(OctetStr* p0);

    /// <summary>
    /// Returns a byte-string pointer for the octet string.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe sbyte* OctetStrText(OctetStr* p0);

    /// <summary>
    /// Takes only the octet string.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void OctetStrFormat(OctetStr* p0);


    /// <summary>
    /// Imported from msvcrt and returns an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static int _purecall();

    /// <summary>
    /// Builds an OID from the text at p1; p2 is a one-byte bool.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe Oid* OidConstruct(Oid* p0, sbyte* p1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p2);

    /// <summary>
    /// Default construction of an OID.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe Oid* OidConstruct(Oid* p0);

    /// <summary>
    /// Tears down the OID at p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void OidDestroy(Oid* p0);

    /// <summary>
    /// p1 receives an int status, p2 is a 16-bit value and p3 a one-byte bool.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe Snmp* SnmpConstruct(Snmp* p0, int* p1, ushort p2, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p3);

    /// <summary>
    /// Tears down the Snmp object at p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void SnmpDestroy(Snmp* p0);

    /// <summary>
    /// Takes no arguments and returns nothing.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void SocketStartup();

    /// <summary>
    /// Takes no arguments, like SocketStartup.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static void SocketCleanup();

    /// <summary>
    /// Sends the PDU p1 to the target p2 through p0 and returns an int status.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int SnmpGet(Snmp* p0, Pdu* p1, SnmpTarget* p2);

    /// <summary>
    /// Same shape as SnmpGet, for a set request.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int SnmpSet(Snmp* p0, Pdu* p1, SnmpTarget* p2);

    /// <summary>
    /// Copy construction of a Gauge32.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe Gauge32* Gauge32Copy(Gauge32* p0, Gauge32* p1);

    /// <summary>
    /// Copy construction of a Counter64.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe Counter64* Counter64Construct(Counter64* p0, Counter64* p1);

    /// <summary>
    /// Default construction of a Counter64.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe Counter64* Counter64Construct(Counter64* p0);

    /// <summary>
    /// Returns a byte-string pointer for the Counter64.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe sbyte* Counter64Text(Counter64* p0);


    /// <summary>
    /// Assigns any SnmpSyntax value to the Counter64.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SnmpSyntax* Counter64Assign(Counter64* p0, SnmpSyntax* p1);


    /// <summary>
    /// Returns the length as an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int Counter64Length(Counter64* p0);

    /// <summary>
    /// Copy construction of a TimeTicks.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe TimeTicks* TimeTicksCopy(TimeTicks* p0, TimeTicks* p1);

    /// <summary>
    /// Returns a byte-string pointer for the TimeTicks.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe sbyte* TimeTicksText(TimeTicks* p0);

    /// <summary>
    /// Assigns any SnmpSyntax value to the TimeTicks.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SnmpSyntax* TimeTicksAssign(TimeTicks* p0, SnmpSyntax* p1);

    /// <summary>
    /// Copy construction of a target.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe CTarget* TargetConstruct(CTarget* p0, CTarget* p1);

    /// <summary>
    /// Constructs a target from the address at p1.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe CTarget* TargetConstruct(CTarget* p0, Address* p1);

    /// <summary>
    /// Tears down the target at p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void TargetDestroy(CTarget* p0);

    /// <summary>
    /// Constructs from the int p1.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SnmpInt32* SnmpInt32Construct(SnmpInt32* p0, int p1);


    /// <summary>
    /// Copy construction of an SnmpUInt32.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SnmpUInt32* SnmpUInt32Construct(SnmpUInt32* p0, SnmpUInt32* p1);


    /// <summary>
    /// Constructs from the uint p1.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SnmpUInt32* SnmpUInt32Construct(SnmpUInt32* p0, uint p1);


    /// <summary>
    /// Default construction of an SnmpUInt32.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SnmpUInt32* SnmpUInt32Construct(SnmpUInt32* p0);

    /// <summary>
    /// Assigns any SnmpSyntax value to the SnmpUInt32.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SnmpSyntax* SnmpUInt32Assign(SnmpUInt32* p0, SnmpSyntax* p1);

    /// <summary>
    /// Returns a byte-string pointer for the SnmpUInt32.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe sbyte* SnmpUInt32Text(SnmpUInt32* p0);


    /// <summary>
    /// Returns the length as an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int SnmpUInt32Length(SnmpUInt32* p0);

    /// <summary>
    /// Copy construction of a variable binding.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe Vb* VbConstruct(Vb* p0, Vb* p1);

    /// <summary>
    /// Writes bytes to p1 and a length to p2, and returns an int status.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int VbGetValue(Vb* p0, byte* p1, uint* p2);

    /// <summary>
    /// Writes an int to p1 and returns an int status.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int VbGetValue(Vb* p0, int* p1);

    /// <summary>
    /// Returns the binding's syntax code as a uint.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe uint VbGetSyntax(Vb* p0);

    /// <summary>
    /// Returns a byte-string pointer for the binding.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe sbyte* VbText(Vb* p0);

    /// <summary>
    /// Tears down the binding at p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void VbDestroy(Vb* p0);

    /// <summary>
    /// Default construction of an SnmpTarget.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe SnmpTarget* SnmpTargetConstruct(SnmpTarget* p0);

    /// <summary>
    /// Sets the address p1 on the target p0 and returns an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int SnmpTargetSetAddress(SnmpTarget* p0, Address* p1);

    /// <summary>
    /// Tears down the SnmpTarget at p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("snmp_pp", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void SnmpTargetDestroy(SnmpTarget* p0);

    /// <summary>
    /// C memcpy copies p2 bytes from p1 to p0 and returns p0. The two ranges must not overlap.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe void* memcpy(void* p0, void* p1, ulong p2);

    /// <summary>
    /// C strcmp returns a negative, zero or positive int according to byte order.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int strcmp(sbyte* p0, sbyte* p1);


    /// <summary>
    /// Cancels the multimedia timer event identified by p0 and returns a status code.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("winmm", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static uint timeKillEvent(uint p0);


    /// <summary>
    /// C memcmp compares p2 bytes and returns a negative, zero or positive int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public extern static unsafe int memcmp(void* p0, void* p1, ulong p2);
}
