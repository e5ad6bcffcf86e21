// The program's tests share its static state (Program._dataSettingsOverview, the chart worker): run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
