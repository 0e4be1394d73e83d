using Xunit;

// The program keeps its state in statics (the sensor list, the main window's settings), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
