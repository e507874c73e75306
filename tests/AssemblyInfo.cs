using Xunit;

// The stand-in engine, the Entitas contexts and the game's singletons are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
