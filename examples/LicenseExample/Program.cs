using System;
using Mivatix.Lic;

namespace LicenseExample
{
    /// <summary>
    /// Usage: LicenseExample.exe LICENCE_FILE TRIAL_KEY
    /// Prints the hardware ID and the library version, loads the licence file and the trial key,
    /// and asks for the section control module.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("Usage: LicenseExample.exe LICENCE_FILE TRIAL_KEY");
                return 2;
            }
            var manager = new LicenseManager { Active = true };
            Console.WriteLine("Hardware ID: " + manager.GetHardwareId());
            Console.WriteLine("Version: " + manager.Version);
            try
            {
                manager.LoadLicenseFile(args[0], args[1]);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            Console.WriteLine("Licence file: " + manager.LicenseFileError);
            Console.WriteLine("Trial key: " + manager.TrialKeyError);
            Console.WriteLine("SectionControl: " + manager.HasActivation(CategoryId.Modules, ModuleId.SectionControl));
            return manager.Valid ? 0 : 1;
        }
    }
}
