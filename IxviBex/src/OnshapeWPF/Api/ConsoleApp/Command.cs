/*
 * Holds one console command's name, options, help text, examples, argument-count limits and the
 * asynchronous delegate that performs it.
 */
using OnshapeWPF.Api.Client;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OnshapeWPF.Api.ConsoleApp
{
    class Command
    {
        public string Name { get; set; }
        public List<CommandOption> Options { get; set; }
        public string Description { get; set; }
        public List<string> Examples { get; set; }
        /// <summary>
        /// A worker receives the shared context, the parsed options keyed by name with their
        /// values, and the remaining positional values.
        /// </summary>
        public delegate Task DoWork(CommandExecutionContext context, Dictionary<string, List<string>> options, List<string> values);
        public DoWork Worker { get; set; }

        public int MinArgs { get; set; }
        public int MaxArgs { get; set; }
    }
}
