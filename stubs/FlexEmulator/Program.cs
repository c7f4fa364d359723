// A stand-in for the Flex terminal emulator: serves the sessions of sessions.txt until Ctrl+C or SIGTERM.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace FlexEmulator
{
    public static class Program
    {
        public static void Main(String[] args)
        {
            String dataFile = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "sessions.txt");
            Emulator emulator = Emulator.Start(dataFile);
            Console.WriteLine("Flex terminal emulator stand-in: serving the sessions of " + dataFile + ", map " + Emulator.MapPath);

            ManualResetEventSlim stopped = new ManualResetEventSlim();
            Action<PosixSignalContext> stop = context => { context.Cancel = true; stopped.Set(); };
            using (PosixSignalRegistration.Create(PosixSignal.SIGINT, stop))
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, stop))
            {
                stopped.Wait();
            }
            emulator.Stop();
        }
    }
}
