using System;
using System.Runtime.ExceptionServices;
using System.Security.Principal;

namespace NLCliElevator
{
    static class EntryPoint
    {
        static readonly string ArgPrefix = "nlclientid:";

        [STAThread]
        [HandleProcessCorruptedStateExceptions]
        public static int Main(string[] args)
        {
            // check if process has Admin rights
            bool isElevated = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            // Every failed check returns 1 before any client or window is created.
            if (!isElevated)
                return 1;

            if (args.Length != 1)
                return 1;

            // find clientId argument
            int idxPfx = args[0].IndexOf(ArgPrefix);
            if(idxPfx < 0)
                return 1;

            // extract the client id
            string clientId = args[0].Substring(idxPfx + ArgPrefix.Length);
            // The id is everything after the prefix, so "nlclientid:ab" gives "ab"; one character
            // or less is rejected.
            if (clientId.Length <= 1)
                return 1;

            // create the client and start the app
            MainVM.Create(clientId);
            App.Main();

            return App.ExitCode;
        }
    }
}
