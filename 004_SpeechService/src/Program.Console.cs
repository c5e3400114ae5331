using System;

namespace SpeechService
{
    partial class Program
    {
        /// <summary>
        /// Console mode, T key: tests the speech engine and prints the result.
        /// </summary>
        public void DoTest()
        {
            Console.WriteLine("Test: {0}", this.SpeechEngine.Test());
        }
    }
}
