// Stand-in for Adobe Illustrator's scripting object (the COM object behind the ProgIDs that
// Norledor's MainForm maps), for machines with no Illustrator and no COM. It runs the script
// text it is given in the Jint interpreter, against the small object model in Illustrator.js.
// The open document is the JSON file named by the environment variable ILLUSTRATOR_DOCUMENT
// when the object is made; unset, or no such file, means no document is open.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Jint;
using Jint.Runtime;

namespace Illustrator
{
    [ProgId("Illustrator.Application.CS5")]
    public class ApplicationCS5
    {
        private readonly Engine _engine = new Engine();

        public ApplicationCS5()
        {
            _engine.SetValue("readText", new Func<string, string>(File.ReadAllText));
            _engine.SetValue("writeText", new Action<string, string>(File.WriteAllText));
            _engine.SetValue("exists", new Func<string, bool>(File.Exists));
            using (var reader = new StreamReader(
                typeof(ApplicationCS5).Assembly.GetManifestResourceStream("Illustrator.js")))
            {
                _engine.Execute(reader.ReadToEnd());
            }
            string document = Environment.GetEnvironmentVariable("ILLUSTRATOR_DOCUMENT");
            if (File.Exists(document))
            {
                _engine.Invoke("openDocument", document, Path.GetFileName(document));
            }
        }

        /// <summary>
        /// Runs the script and returns its completion value as JavaScript's String() gives it; a
        /// script error throws.
        /// </summary>
        public string DoJavaScript(string javaScriptCode, object arguments, int executionMode)
        {
            return TypeConverter.ToString(_engine.Evaluate(javaScriptCode));
        }
    }

    [ProgId("Illustrator.Application.CS4")]
    public class ApplicationCS4 : ApplicationCS5
    {
    }

    [ProgId("Illustrator.Application.4")]
    public class Application4 : ApplicationCS5
    {
    }
}
