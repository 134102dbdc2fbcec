/*
 * Calls detecta.cpu then detecta.inv in that order, then prints detecta's cpuid, detectado and
 * porta values.
 */
using System;

namespace Velvemex
{
    class Program
    {
        static void Main()
        {
            detecta.cpu();
            detecta.inv();
            Console.WriteLine("cpuid: " + detecta.cpuid);
            Console.WriteLine("detectado: " + detecta.detectado);
            Console.WriteLine("porta: " + detecta.porta);
        }
    }
}
