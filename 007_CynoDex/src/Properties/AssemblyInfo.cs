using System.Runtime.CompilerServices;

// The suite's tests reach the internal dump, reassembly and import members.
[assembly: InternalsVisibleTo("Suite.Tests")]
