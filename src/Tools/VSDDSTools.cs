/*
 * Offers two helpers for the source control environment: running the adl_co command on a file, and
 * testing whether the ADL_WS environment variable is set to a non-empty value.
 */
using System;
using System.Diagnostics;

namespace com.quavanex.alsavel.codegen.Infra.Tools
{
    /// <summary>
    /// A tool class for the source control environment.
    /// </summary>
    public class VSDDSTools
    {
        static public bool
        CheckoutFile (String iFilename)
        {
            using (Process process = new Process())
            {
                process.StartInfo.FileName = "adl_co";
                // The name is put in double quotes unless it already starts with one, so a path
                // with spaces stays one argument; a null name is passed as is.
                process.StartInfo.Arguments = (iFilename != null && !iFilename.StartsWith("\""))
                    ? "\"" + iFilename + "\""
                    : iFilename;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
            
                try
                {
                    if (!process.Start())
                        return false;
                }
                catch
                {
                    return false;
                }
            
                // The command gets 20000 ms; on timeout it is killed and the result is false, and
                // only an exit code of 0 counts as success.
                if (!process.WaitForExit(20000))
                {
                    process.Kill();
                    return false;
                }
            
                return (process.ExitCode == 0);
            }
        }
        
        public static bool IsUnderAdeleProfile ()
        {
            String workspace = Environment.GetEnvironmentVariable("ADL_WS");
            if (null == workspace || workspace == "")
                return false;
            else
                return true;
        }
    }
}
