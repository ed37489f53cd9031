using System.Runtime.CompilerServices;

// The tests put back the client that was current after trying another one.
[assembly: InternalsVisibleTo("ZenlaNia.Tests")]
