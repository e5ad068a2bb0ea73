/*
 * Picks the product from the arguments and runs its relay, or prints usage and exits.
 */
using System;
using Prisarix.CAE.Mcp;
using Prisarix.CAE.Mcp.Relay;

var product = RelayArguments.ProductOf([.. args]);
if (product == null)
{
  await Console.Error.WriteLineAsync("The relay serves the product named after --product, such as --product OPS.");
  // A nonzero exit code tells the caller that no relay ran.
  return 2;
}
return await RelayProgram.RunAsync(CommonRelay.For(product), args);
