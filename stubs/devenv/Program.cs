// Stand-in for the IDE that File > New Project starts: it reports what it was asked to do.
using System;

namespace DevEnv
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            Console.WriteLine("devenv stand-in: " + args.Length + " argument(s)" + (args.Length > 0 ? ": " + string.Join(" ", args) : ""));
            // The editor's File > New Project starts the IDE without arguments so that the user
            // creates the project there.
            if (args.Length == 0 || string.Join(" ", args).IndexOf("NewProject", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                Console.WriteLine("devenv stand-in: asked to create a new project; no IDE is installed, so nothing is created.");
            }
            return 0;
        }
    }
}
