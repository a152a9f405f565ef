/*
 * Handler for a console command, given its arguments as a string array.
 */
namespace Soldera.Console
{
    public delegate void SolderaConsoleCommandDelegate(string[] args);
}
