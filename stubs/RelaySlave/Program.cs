// Stand-in for the protection relay: starts a Modbus TCP slave (ModbusSlave) on 127.0.0.1 that
// serves the registers of a register image file.
// Usage: mono RelaySlave.exe <port> <register image>
//   e.g. mono stubs/RelaySlave/bin/Debug/RelaySlave.exe 5020 Dalnonia.SICom.Infrastructure.Data.Equipment/Data/SIAF.registers
using System;
using System.Threading;

namespace RelaySlave
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: RelaySlave.exe <port> <register image>");
                return 2;
            }

            var image = RegisterImage.Load(args[1]);
            using (var slave = new ModbusSlave(image, int.Parse(args[0])))
            {
                slave.Log = Console.Out;
                slave.Start();
                Console.WriteLine("Relay stand-in: {0} registers from {1}, Modbus TCP on 127.0.0.1:{2}", image.Count, args[1], slave.Port);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
