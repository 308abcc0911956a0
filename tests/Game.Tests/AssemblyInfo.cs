// The game keeps its state in statics, as the engine's scripts do: one game at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
