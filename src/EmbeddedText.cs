/*
 * Reads a resource embedded in this assembly as UTF-8 text and returns all of it. The name must
 * match the manifest resource name exactly.
 */
using System.IO;
using System.Reflection;
using System.Text;

namespace MellaLix.Infrastructure
{
    public static class EmbeddedText
    {
        public static string Read(string name)
        {
            using (var stream = typeof(EmbeddedText).Assembly.GetManifestResourceStream(name))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
