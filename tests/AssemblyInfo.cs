using Xunit;

// The game keeps its state in statics, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
