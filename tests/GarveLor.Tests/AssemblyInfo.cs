using Xunit;

// The app keeps its state in statics (Application.Current, CostantiApp), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
