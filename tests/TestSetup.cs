using Xunit;

// The game keeps its choices in statics, as the engine's scripts do, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
