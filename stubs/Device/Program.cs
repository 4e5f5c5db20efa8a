// The start: boots the app as Android would, then reads one host event a line from standard input.
using System;

namespace Stubs.Device
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            using (var phone = Phone.Boot(args, Console.Out))
            {
                Console.Out.Flush();
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (!phone.Run(line))
                        break;
                    Console.Out.Flush();
                }
            }
            return 0;
        }
    }
}
