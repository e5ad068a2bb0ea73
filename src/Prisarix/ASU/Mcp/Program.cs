/*
 * Runs the shared relay for AsuRelay.Product with the launch arguments and returns its exit code.
 */
using Prisarix.ASU.Mcp;
using Prisarix.CAE.Mcp.Relay;

return await RelayProgram.RunAsync(AsuRelay.Product, args);
