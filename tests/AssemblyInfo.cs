using Xunit;

// The game is built on singletons and statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
