using Xunit;

// Assembly-CSharp's contexts (AssemblyContext, SettingsContext, the engine stand-in's Resources) are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
