// The tests share the loaded settings and the stand-in devices' fixed addresses.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
