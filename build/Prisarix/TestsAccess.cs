// The tests reach the internal classes that the program's entry points hand their work to.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Prisarix.Tests")]
