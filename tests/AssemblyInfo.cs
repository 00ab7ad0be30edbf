// The forms and the one board stand-in are shared: run the tests one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
