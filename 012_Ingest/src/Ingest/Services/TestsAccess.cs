// The services' internal classes (directory watchers, file provider, work flow) are tested
// directly by the test assembly.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SyvoRix.Tests")]
