// Stand-in for BepInEx (BepInEx.Logging.ManualLogSource): writes each line to the console.
using System;

namespace BepInEx.Logging
{
    public sealed class ManualLogSource
    {
        private readonly string _source;

        public ManualLogSource(string source)
        {
            _source = source;
        }

        public void LogInfo(object data)
        {
            Console.WriteLine($"[Info   :{_source}] {data}");
        }
    }
}
