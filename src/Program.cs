/*
 * Runs Xsd.Waliduj on each file name given on the command line and prints any non-null message it
 * returns.
 */
using System;

namespace Wellalor
{
    public class Program
    {
        public static void Main(string[] args)
        {
            foreach (var fileName in args)
            {
                var message = Xsd.Waliduj(fileName);
                if (message != null)
                {
                    Console.WriteLine(message);
                }
            }
        }
    }
}
