// Windows Forms under Mono keeps one message loop; tests that pump it must not run side by side.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
