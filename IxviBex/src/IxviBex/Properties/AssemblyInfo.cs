using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("IxviBex.Tests")]
