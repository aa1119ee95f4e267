using System;
using System.IO;
using com.quavanex.alsavel.codegen.Infra.Interfaces;
using com.quavanex.alsavel.codegen.Infra.Interfaces.ComponentModel;
using com.quavanex.alsavel.codegen.Infra.Tools;

namespace com.quavanex.alsavel.codegen.Infra.Example
{
    /// <summary>
    /// Reads a model XML file, writes it back as the library lays it out, and prints it.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] iArgs)
        {
            try
            {
                string path = iArgs[0];

                // In a source-control workspace the file must be checked out before it is written.
                if (VSDDSTools.IsUnderAdeleProfile() && !VSDDSTools.CheckoutFile(path))
                {
                    VSDMessaging.ShowErrorMessage("Could not check out " + path + ".");
                    return 1;
                }

                VSDModelObject model = VSDModelObjectPersistence.Deserialize(File.ReadAllText(path));
                string text = VSDModelObjectPersistence.Serialize(model);
                File.WriteAllText(path, text);
                Console.Write(text);
                return 0;
            }
            catch (Exception ex)
            {
                VSDMessaging.ShowFailureMessage(ex);
                return 1;
            }
        }
    }
}
