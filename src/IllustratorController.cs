/*
 * Wraps a late-bound COM automation object created from a ProgID and runs script text inside it,
 * returning the script's result as a string. A static helper reads the major file version of the
 * first running process with the looked-up name, or returns -1 when none runs, so a caller can
 * pick a ProgID before constructing.
 */
using System;
using System.Diagnostics;

namespace Norledor
{
    public class IllustratorController : IDisposable
    {
        protected object _instance;

        public IllustratorController(string progId)
        {
            _instance = Microsoft.VisualBasic.Interaction.CreateObject(progId);
        }

        /// <summary>
        /// Passes the code, the args array (null allowed) and the integer 1 as the three arguments
        /// of the object's DoJavaScript method; with no instance the empty string comes back.
        /// </summary>
        public string DoJavaScript(string javaScriptCode, object[] args)
        {
            string returnObj = string.Empty;
            try
            {
                if (_instance != null)
                {
                    // A failure is written to the console and thrown on to the caller.
                    returnObj = (string)LateBinding.InvokeMethod(_instance, "DoJavaScript", 
                        new object[] { javaScriptCode, args, 1 });
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
            return returnObj;
        }

        ~IllustratorController()
        {
            _instance = null;
            this.Dispose();
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public static int GetIllustratorVersion()
        {
            Process[] ps = Process.GetProcessesByName("Illustrator");
            if (ps.Length > 0)
            {
                return ps[0].MainModule.FileVersionInfo.FileMajorPart;
            }
            return -1;
        }
    }
}
